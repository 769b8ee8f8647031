/*
 * Holds the nicolivehistory cookie found in a cookie container for the live watch URL; the cookie
 * is null when the container lacks it, and ToString then returns an empty string.
 */
using LibNiconico.NiconicoApi.Lives.Constant;
using System.Net;

namespace LibNiconico.NiconicoApi.Lives.WatchPage
{
    public sealed class NicoLiveHistory
    {
        private Cookie history = null;
        internal const string KEY_NAME = "nicolivehistory";

        private NicoLiveHistory(Cookie cookie)
        {
            this.history = cookie;
        }

        /// <summary>
        /// ローカルであなた専用の黒歴史などが記録されているCookieを得る。
        /// </summary>
        public Cookie GetCookie()
        {
            return this.history;
        }

        internal static NicoLiveHistory Parse(CookieContainer cookieContainer)
        {
            var cookies = cookieContainer.GetCookies(NicoLiveConstant.WATCH_NICOLIVE_URL);
            // The CookieCollection name indexer returns null when no cookie has that name, so
            // history may be null.
            return new NicoLiveHistory(cookies[NicoLiveHistory.KEY_NAME]);
        }

        public override string ToString()
        {
            if (this.history == null)
            {
                return "";
            }
            return this.history.ToString();
        }
    }
}
