/*
 * Request for a marquee, identified by video ID.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Marquee
{
    public sealed class NicoVideoGetMarqueeQueryInfo : NicoUrlAble
    {
        public string VideoId { get; set; }

        public NicoVideoGetMarqueeQueryInfo(string id)
        {
            this.VideoId = id;
        }

        internal override string AsPath()
        {
            return "api/getmarquee";
        }

        internal override string AsQuery()
        {
            // The query is the bare video ID, not a key=value pair, so the ID "x1" gives the query
            // string "x1".
            return this.VideoId;
        }
    }
}
