/*
 * Holds the HTTPS host used for secure login and builds the login URI from it once, on first read,
 * then keeps returning that same instance.
 */
using System;

namespace LibNiconico.NiconicoApi.Internal
{
    /// <summary>
    /// ニコ生secue関連の定数
    /// </summary>
    internal static class NicoSecureConstant
    {
        internal const string HOSTNAME = "secure.nicovideo.jp";

        /// <summary>
        /// ログインURL
        /// </summary>
        private static Uri login_url;
        /// <summary>
		/// ログインURLのgetアクセサ
		/// </summary>
		/// <value>ログインURL</value>
		internal static Uri LOGIN_URL
        {
			get
            {
                // The ?? stores the new URI in login_url on the first call, so later reads skip
                // UriBuilder; the result is the root of HOSTNAME over HTTPS on the default port.
                return login_url ??
                    (login_url = new UriBuilder(Uri.UriSchemeHttps, HOSTNAME).Uri);
			}
		}
    }
}
