/*
 * Holds one session cookie for the client and reports whether it is the user_session cookie. A
 * cookie can be set directly or taken from a container or collection, and from those only a cookie
 * named user_session is kept. IsLoggedIn checks a container for that cookie at NICOVIDEO_URL
 * without touching the stored cookie.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Videos.Constant;
using System.Net;

namespace LibNiconico.NiconicoApi.Utils
{
    ///<summary>
    /// ニコニコ動画からのパスワード認証を行います。
    ///</summary>
    internal sealed class NiconicoAuth
    {
        private const string userSessionName = "user_session";


        internal Cookie UserSession { get; private set; }
        
        internal NiconicoAuth()
        {
            // A new Cookie has an empty name, so IsSetAuth is false until a user_session cookie is
            // stored. Clear returns to this state.
            this.UserSession = new Cookie();
        }

        internal bool IsSetAuth
        {
            get
            {
                return IsEnableUserSession(UserSession);
            }
        }

        internal Cookie GetUserSession()
        {
            return GetUserSession(this.UserSession);
        }
        /// <summary>
        /// Only the cookies the container returns for NICOVIDEO_URL are considered.
        /// </summary>
        internal void SetUserSession(CookieContainer userSession)
        {
            SetCookie(userSession);
        }
        internal void SetUserSession(Cookie userSession)
        {
            SetCookie(userSession);
        }

        private static Cookie GetUserSession(Cookie cookie)
        {
            return cookie;
        }

        internal static bool IsEnableUserSession(Cookie value)
        {
            // Checks for null first, so a null cookie returns false instead of throwing when Name
            // is read.
            return GetUserSession(value) != null && value.Name == userSessionName;
        }

        internal static bool IsLoggedIn(CookieContainer cookieContainer)
        {
            CookieCollection cookieCollection = cookieContainer.GetCookies(NicoVideoConstant.NICOVIDEO_URL);
            return (cookieCollection[userSessionName] != null);
        }

        internal void Clear()
        {
            this.UserSession = new Cookie();
        }

        internal void SetCookie(CookieContainer cookieContainer)
        {
            SetCookie(cookieContainer.GetCookies(NicoVideoConstant.NICOVIDEO_URL));
        }
        internal void SetCookie(CookieCollection cookieCollection)
        {
            // Only the user_session cookie is kept; the other cookies in the collection are skipped.
            foreach (Cookie cookie in cookieCollection)
            {
                // When there are several user_session cookies, the last one wins. When there are
                // none, the stored session stays unchanged.
                if (IsEnableUserSession(cookie)) SetCookie(cookie);
            }
        }
        /// <summary>
        /// This stores any cookie without checking its name, so IsSetAuth can be false after this
        /// call.
        /// </summary>
        internal void SetCookie(Cookie cookie)
        {
            this.UserSession = cookie;
        }
    }
}
