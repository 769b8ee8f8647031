/*
 * Entry point that creates one shared authentication object and one shared creation-info object,
 * then gives both to five per-area API helpers: video, live, user, mylist and broadcast. Logging
 * in posts the credentials to the login URL. On success it stores the returned user session in the
 * shared auth, so every helper uses it afterwards. The session can also be read, set or cleared
 * directly. A separate static settings class passes a user-agent application name on to the HTTP
 * client.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Lives;
using LibNiconico.NiconicoApi.Lives.Broadcast;
using LibNiconico.NiconicoApi.Login;
using LibNiconico.NiconicoApi.Mylist;
using LibNiconico.NiconicoApi.User;
using LibNiconico.NiconicoApi.Utils;
using LibNiconico.NiconicoApi.Videos;

namespace LibNiconico.NiconicoApi
{
    /// <summary>
    /// 各APIへの入口
    /// </summary>
    /// <example>
    /// var api = new NicoApiHelper();
    /// var login = await api.LoginAsync(mailaddress, password);
    /// </example>
    public sealed class NicoApiHelper
    {
        /// <summary>
        /// Auth and DefaultCreateInfo are assigned first because each helper constructor below
        /// receives these same two values, so a later login or SetUserSession is seen through every
        /// helper.
        /// </summary>
        public NicoApiHelper()
        {
            Auth = new NiconicoAuth();
            DefaultCreateInfo = new NiconicoApiInfoGetCreateInfo();

            VideoApi = new Videos.NicoVideoApiHelper(Auth, DefaultCreateInfo);
            LiveApi = new Lives.NicoLiveApiHelper(Auth, DefaultCreateInfo);
            UserApi = new User.NicoUserApiHelper(Auth, DefaultCreateInfo);
            MylistApi = new Mylist.NicoMylistApiHelper(Auth, DefaultCreateInfo);
            BroadcastApi = new Lives.Broadcast.NicoLiveBroadcastApiHelper(Auth, DefaultCreateInfo);
        }

        public async Task<NicoLoginResponse> LoginAsync(string mail, string password)
        {
            // Wraps the credentials in a query object and calls the internal overload.
            // ConfigureAwait(false) keeps the continuation off the caller's synchronization
            // context.
            return await LoginAsync(new NicoLoginQueryInfo(mail, password)).ConfigureAwait(false);
        }

        internal async Task<NicoLoginResponse> LoginAsync(NicoLoginQueryInfo queryInfo)
        {
            // The HTTP wrapper is disposed when the using block ends, which is after the response
            // content has been parsed.
            using (var http = new NiconicoInfoGetApiCookieImpl(NicoSecureConstant.LOGIN_URL, NiconicoHttpClient.CreateNiconicoApi()))
            {
                var result = await http.PostCookieAsync(queryInfo).ConfigureAwait(false);
                var res = NicoLoginResponse.Parse(result.Content);
                
                // Only a successful login replaces the stored session. On failure the previous
                // auth stays as it was, and the parsed response is still returned so the caller
                // can inspect it.
                if (res.Succeed)
                {
                    Auth.SetUserSession(res.Auth.UserSession);
                }
                return res;
            }
        }

        public Cookie GetUserSession()
        {
            return Auth.GetUserSession();
        }
        public void SetUserSession(Cookie userSession)
        {
            Auth.SetUserSession(userSession);
        }
        public bool IsSetAuth
        {
            get { return Auth.IsSetAuth; }
        }
        public void ClearAuth()
        {
            Auth.Clear();
        }

        internal NiconicoAuth Auth { get; private set; }
        internal NiconicoApiInfoGetCreateInfo DefaultCreateInfo { get; private set; }


        #region APIを公開
        public NicoVideoApiHelper VideoApi { get; private set; }

        public NicoLiveApiHelper LiveApi { get; private set; }

        public NicoUserApiHelper UserApi { get; private set; }

        public NicoMylistApiHelper MylistApi { get; private set; }

        public NicoLiveBroadcastApiHelper BroadcastApi { get; private set; }

        #endregion
    }

    /// <summary>
    /// Static settings holder. SetUserAgent is not tied to any NicoApiHelper instance and only
    /// forwards the name to NiconicoHttpClient.
    /// </summary>
    public class NicoApiHelperSettings
    {
        /// <summary>
        /// UserAgent文字列を設定します。
        /// アプリケーションがブロックされてる場合など、stabタグ内部の文字列を変えると通ったりします。
        /// </summary>
        /// <param name="applicationName">何にも表示されないUserAgent文字列内に出現させる、アプリケーション名等</param>
        public static void SetUserAgent(string applicationName)
        {
            NiconicoHttpClient.SetUserAgent(applicationName);
        }

    }
}
