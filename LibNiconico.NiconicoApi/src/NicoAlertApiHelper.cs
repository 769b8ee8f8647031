/*
 * Wraps the live-broadcast alert web API. Each public method builds a query object and hands it to
 * an internal overload, which opens a fresh XML requester, sends the query and parses the XML
 * reply into a response type. The only shared state is the auth field, which a successful login
 * replaces. GetAlertStatusAsync reads its ticket, so LoginAsync must succeed before calling it,
 * while the info and stream-info calls never consult auth.
 */
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Alert;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Lives.Constant;

namespace LibNiconico.NiconicoApi
{
    /// <summary>
    /// 「ニコ生アラート」に関するAPIを扱うヘルパークラスです
    /// </summary>
    public class NicoAlertApiHelper
    {
        /// <summary>
        /// ニコ生アラートに関する認証情報を保持しているオブジェクト
        /// </summary>
        private NiconicoAlertAuth auth;

        /// <summary>
        /// <see cref="NicoAlertApiHelper"/>を初期化します
        /// </summary>
        public NicoAlertApiHelper()
        {
            // Starts with an auth object built from an empty string, so auth is non-null and
            // IsSetAuth can be read before any login.
            this.auth = new NiconicoAlertAuth("");
        }

        /// <summary>
        /// このオブジェクトにニコ生アラートに関する認証情報がセットされているかどうかを取得します
        /// </summary>
        public bool IsSetAuth
        {
            get
            {
                return this.auth.IsSetAuth;
            }
        }

        /// <summary>
        /// ニコニコ生放送アラートへのログインを試行します
        /// </summary>
        /// <param name="mail">ニコニコにログインするためのメールアドレス</param>
        /// <param name="password">ニコニコにログインするためのパスワード</param>
        /// <returns>ログイン結果を含んだ非同期タスク</returns>
        public async Task<NicoAlertApiLoginResponse> LoginAsync(string mail,string password)
        {
            // ConfigureAwait(false) lets the continuation resume off the caller's synchronization
            // context, as every await in this class does.
            return await LoginAsync(new NicoAlertApiLoginQueryInfo(mail, password)).ConfigureAwait(false);
        }

        /// <summary>
        /// ニコニコ生放送アラートへのログインを試行します
        /// </summary>
        internal async Task<NicoAlertApiLoginResponse> LoginAsync(NicoAlertApiLoginQueryInfo queryInfo)
        {
            NicoAlertApiLoginResponse response;
            // A new requester and alert HTTP client are created per call and disposed by the using
            // block. The reply is parsed inside the block, so its content is read before disposal.
            using (var requester = new NiconicoInfoGetApiXmlImpl(NicoSecureConstant.LOGIN_URL, NiconicoHttpClient.CreateNiconicoAlertApi()))
            {
                NiconicoHttpResponse<System.Xml.Linq.XDocument> resp = await requester.PostAsync(queryInfo).ConfigureAwait(false);
                response = NicoAlertApiLoginResponse.Parse(resp.Content);

                // Only a successful login replaces auth. A failed attempt keeps whatever ticket
                // was stored before, so IsSetAuth may still be true afterwards.
                if(response.Succeed)
                {
                    auth = response.Auth;
                }
            }
            return response;
        }

        /// <summary>
        /// ニコニコ生放送アラートの状態を取得します
        /// </summary>
        /// <returns>ニコニコ生放送アラートの状態を含んだ非同期タスク</returns>
        public async Task<NicoAlertStatusResponse> GetAlertStatusAsync()
        {
            // This guard runs before any request is built; without a stored login it throws the
            // not-logged-in exception instead of sending the request.
            if (!auth.IsSetAuth)
                throw NicoApiException.CreateNotLoginException();

            return await GetAlertStatusAsync(new NicoAlertStatusQueryInfo(auth.Ticket)).ConfigureAwait(false);
        }

        /// <summary>
        /// ニコニコ生放送アラートの状態を取得します
        /// </summary>
        /// <returns>ニコニコ生放送アラートの状態を含んだ非同期タスク</returns>
        internal async Task<NicoAlertStatusResponse> GetAlertStatusAsync(NicoAlertStatusQueryInfo queryInfo)
        {
            // This internal overload does no auth check, so callers supplying their own query info
            // skip the login guard of the public method.
            using (var requester = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, NiconicoHttpClient.CreateNiconicoAlertApi()))
            {
                NiconicoHttpResponse<System.Xml.Linq.XDocument> resp = await requester.PostAsync(queryInfo).ConfigureAwait(false);
                return NicoAlertStatusResponse.Parse(resp.Content);
            }
        }

        /// <summary>
        /// ニコニコ生放送アラートの状態を取得します
        /// </summary>
        /// <returns>ニコニコ生放送アラートに記録されている状態を含んだ非同期タスク</returns>
        public async Task<NicoAlertInfoResponse> GetAlertInfoAsync()
        {
            return await GetAlertInfoAsync(new NicoAlertInfoQueryInfo()).ConfigureAwait(false);
        }

        /// <summary>
        /// <see cref="NicoAlertInfoQueryInfo"/>を基にしてニコニコ生放送アラートの状態を取得します
        /// </summary>
        internal async Task<NicoAlertInfoResponse> GetAlertInfoAsync(NicoAlertInfoQueryInfo queryInfo)
        {
            using (var requester = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, NiconicoHttpClient.CreateNiconicoAlertApi()))
            {
                // Unlike the login and status calls, this one sends a GET and takes nothing from
                // auth.
                NiconicoHttpResponse<System.Xml.Linq.XDocument> resp = await requester.GetAsync(queryInfo).ConfigureAwait(false);
                return NicoAlertInfoResponse.Parse(resp.Content);
            }
        }

        /// <summary>
        /// MyLive Alertから生放送の情報を取得します
        /// </summary>
        public async Task<NicoAlertStreamInfoResponse> GetStreamInfoAsync(string id)
        {
            // The id goes as is into the query object, and the reply is parsed into the
            // stream-info response by the overload below.
            return await GetStreamInfoAsync(new NicoAlertStreamInfoQueryInfo(id)).ConfigureAwait(false);
        }
        /// <summary>
        /// MyLive Alertから生放送の情報を取得します
        /// </summary>
        internal async Task<NicoAlertStreamInfoResponse> GetStreamInfoAsync(NicoAlertStreamInfoQueryInfo queryInfo)
        {
            using (var requester = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, NiconicoHttpClient.CreateNiconicoAlertApi()))
            {
                NiconicoHttpResponse<System.Xml.Linq.XDocument> resp = await requester.GetAsync(queryInfo).ConfigureAwait(false);
                return NicoAlertStreamInfoResponse.Parse(resp.Content);
            }
        }
    }
}
