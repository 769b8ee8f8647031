/*
 * Describes a wait-info request for one broadcast, whose id is fixed by the constructor because
 * its setter is private.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    class NicoLiveBroadcastWaitInfoQueryInfo : NicoUrlAble
    {
        internal string LiveId
        {
            get;
            private set;
        }
        internal NicoLiveBroadcastWaitInfoQueryInfo(string liveId)
        {
            LiveId = liveId;
        }
        /// <summary>
        /// GET api/getwaitinfo; the lv id goes in the v parameter.
        /// </summary>
        internal override string AsPath()
        {
            return "api/getwaitinfo";
        }

        internal override string AsQuery()
        {
            // The id is appended without URL encoding, and a null LiveId yields just "v=".
            return "v=" + LiveId;
        }
    }
}
