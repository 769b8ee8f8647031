/*
 * Turns the cookie container filled by a watch-page request into a response whose History holds
 * the nicolivehistory cookie; instances come only from Parse.
 */
using System.Net;

namespace LibNiconico.NiconicoApi.Lives.WatchPage
{
    public sealed class NicoLiveWatchPageResponse
    {
        /// <summary>
        /// ローカルであなた専用の黒歴史などが記録されているCookieの入れ物。
        /// そこから黒歴史追跡用のIDが記録されているCookieを抜き出す。
        /// </summary>
        public NicoLiveHistory History
        {
            get;
            internal set;
        }

        private NicoLiveWatchPageResponse(CookieContainer cookieContainer)
        {
            // The container is read once here, so cookies added to it later do not show up in
            // History.
            this.History = NicoLiveHistory.Parse(cookieContainer);
        }

        internal static NicoLiveWatchPageResponse Parse(CookieContainer cookieContainer)
        {
            return new NicoLiveWatchPageResponse(cookieContainer);
        }
    }
}
