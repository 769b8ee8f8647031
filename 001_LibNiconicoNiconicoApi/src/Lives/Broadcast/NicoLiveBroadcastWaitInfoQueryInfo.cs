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
        /// Plain GET with no query string; the lv id goes in the path.
        /// </summary>
        internal override string AsPath()
        {
            return "api/waitinfo/" + LiveId;
        }

        internal override string AsQuery()
        {
            return "";
        }
    }
}
