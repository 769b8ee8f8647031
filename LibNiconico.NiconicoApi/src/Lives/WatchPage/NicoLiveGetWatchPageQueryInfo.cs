/*
 * Describes the watch-page request for one broadcast: the broadcast ID becomes the path segment
 * after watch/ and no query string is sent, e.g. LiveId lv1 gives path watch/lv1.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Lives.WatchPage
{
    public sealed class NicoLiveGetWatchPageQueryInfo : NicoUrlAble
    {
        /// <param name="liveId">放送ID</param>
        public NicoLiveGetWatchPageQueryInfo(string liveId)
        {
            this.LiveId = liveId;
        }

        public string LiveId
        {
            get;
            set;
        }

        internal override string AsPath()
        {
            return "watch/" + LiveId;
        }

        internal override string AsQuery()
        {
            return "";
        }
    }
}
