/*
 * Builds and sends HTTP GET and POST requests through HttpWebRequest for the Niconico API layer
 * and returns response content as a stream, a string or the cookie container. Every request goes
 * through requestAsync, which runs the BeforeRequest hook, stamps the process-wide user agent,
 * attaches the instance's shared CookieContainer and copies the stored Headers list onto the
 * request. Because the cookie container is shared, cookies set by one response are sent on later
 * requests to matching URIs. Failures reach callers as NicoApiException. Static factory methods
 * choose a subclass depending on whether authentication data is supplied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal.Http
{
    /// <summary>
    /// Instances come only from subclasses, because the constructor is protected, and the static
    /// factories at the bottom hand them out as INiconicoHttpClient.
    /// </summary>
    internal class NiconicoHttpClient : INiconicoHttpClient, IDisposable
    {
        /// <summary>
        /// Static, so one value is shared by every instance in the process; until SetUserAgent is
        /// called it is built from "Unknown".
        /// </summary>
        private static string user_agent = createUserAgent("Unknown");

        /// <summary>
        /// Both collections start empty, so the first request carries no cookies or extra headers
        /// unless a subclass or caller adds them.
        /// </summary>
        protected NiconicoHttpClient()
        {
            CookieContainer = new CookieContainer();
            Headers = new List<KeyValuePair<string, string>>();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:検証済み引数の Null チェック",
            Justification = "<保留中>")]
        private static async Task<Stream> getRequestStreamAsync(HttpWebRequest request)
        {
            return await request.GetRequestStreamAsync().ConfigureAwait(false);
        }

        private static async Task<HttpWebResponse> getResponseAsync(HttpWebRequest request)
        {
            return (HttpWebResponse)await request.GetResponseAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Shared pipeline for GET and POST: func receives a fully prepared request, sets whatever
        /// is method-specific, and returns its response. Any exception thrown during preparation or
        /// inside func, including a restricted header rejected by req.Headers.Add, is rethrown as
        /// NicoApiException with the original as inner exception.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:結果を無視します。メソッドまたはコンストラクターが新しいオブジェクトを作成する場合、そのオブジェクトを使用する必要があります。")]
        [SuppressMessage("Microsoft.Naming", "CA1720:識別子に型名が含まれています")]
        private async Task<HttpWebResponse> requestAsync(Uri url, Func<HttpWebRequest, Task<WebResponse>> func)
        {
            try
            {
                // The hook runs before the request is created and before the headers are copied,
                // so cookies or headers a subclass adds here already apply to this request.
                BeforeRequest(url);
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.UserAgent = NiconicoHttpClient.user_agent;
                // The instance's container is assigned, not a copy, so cookies from this response
                // are stored in it and sent on later requests.
                req.CookieContainer = CookieContainer;
                foreach (var header in Headers)
                {
                    req.Headers.Add(header.Key, header.Value);
                }
                // The cast assumes an HTTP response, which holds because WebRequest.Create was
                // given the URL and the result was cast to HttpWebRequest.
                return (HttpWebResponse)await func(req).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new NiconicoApi.Exceptions.NicoApiException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 子クラスで要求のヘッダーにCookieを含めたい場合などはこれをOverrideします
        /// </summary>
        /// <param name="url"></param>
        protected virtual void BeforeRequest(Uri url)
        {
        }

        /// <summary>
        /// Cookieは勝手に持ちまわる
        /// Headerを追加するには<see cref="AddHeader">AddHeader</see>メソッドを使用してください
        /// </summary>
        public CookieContainer CookieContainer
        {
            get;
            protected set;
        }

        /// <summary>
        /// ヘッダーを制御する場合はこれをいじってください
        /// しかしdetailedにcontent-typeを設定すると例外が出るなどするので、注意してください。
        /// </summary>
        public ICollection<KeyValuePair<string, string>> Headers
        {
            get ;
            protected set ;
        }

        /// <summary>
        /// ヘッダーを追加する
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddHeader(string name, string value)
        {
            // Entries are stored here and copied onto each request. Duplicate names are kept as
            // separate entries.
            Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>
        /// The method and content type must be set, and the body written, before the response is
        /// requested. Once GetResponseAsync has started, the request can no longer be changed.
        /// </summary>
        private async Task<HttpWebResponse> postAsync(Uri uri, NicoPostAble content)
        {
            return await requestAsync(uri,
                async (HttpWebRequest req) =>
                {
                    req.Method = "POST";
                    req.ContentType = content.ContentType;
                    var buffer = content.AsPostData();

                    // The request stream is disposed before asking for the response, which
                    // completes the body upload.
                    using (var stream = await getRequestStreamAsync(req).ConfigureAwait(false))
                    {
                        await stream.WriteAsync(buffer, 0, buffer.Length).ConfigureAwait(false);
                        await stream.FlushAsync().ConfigureAwait(false);
                    }

                    return await getResponseAsync(req).ConfigureAwait(false);
                }
            ).ConfigureAwait(false);
        }

        /// <summary>
        /// The returned wrapper holds the open response stream; reading it and releasing it are
        /// left to the caller.
        /// </summary>
        public async Task<NiconicoHttpResponse<Stream>> GetStreamAsync(Uri uri)
        {
            try
            {
                var response = await getAsync(uri).ConfigureAwait(false);

                return new NiconicoHttpResponse<Stream>(response.GetResponseStream(), response);
            }
            catch (NiconicoApi.Exceptions.NicoApiException ex)
            {
                // Exceptions that requestAsync has already wrapped pass through unchanged, so they
                // are not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                // Other failures, such as those from GetResponseStream, are converted through
                // CreateHttpException.
                throw NiconicoApi.Exceptions.NicoApiException.CreateHttpException(ex);
            }
        }

        /// <summary>
        /// サーバーにデータを送る　ファイルのアップロードとかも送るでしょう、たぶん
        /// データも送るとき用
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public async Task PostAsync(Uri uri, NicoPostAble content)
        {
            // The body is not read; the response is disposed to release its connection.
            using (await postAsync(uri, content).ConfigureAwait(false))
            {
            }
        }

        /// <summary>
        /// The body is read to its end as text and then handed with the response to ConvertContent.
        /// </summary>
        public async Task<NiconicoHttpResponse<string>> GetStringAsync(Uri uri)
        {
            var response = await GetStreamAsync(uri).ConfigureAwait(false);

            var contents = await ReadStream(response.Content).ConfigureAwait(false);
            return NiconicoHttpResponse.ConvertContent(contents, response);
        }

        /// <summary>
        /// Cookieを露出する
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public async Task<NiconicoHttpResponse<CookieContainer>> GetCookieAsync(Uri uri)
        {
            // The request is made so that cookies set by the server land in the shared container.
            // The container itself is returned, so later changes to it affect this client.
            var response = await getAsync(uri).ConfigureAwait(false);
            return new NiconicoHttpResponse<CookieContainer>(CookieContainer, response);
        }

        /// <summary>
        /// Cookieを露出する
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public async Task<NiconicoHttpResponse<CookieContainer>> PostCookieAsync(Uri uri, NicoPostAble content)
        {
            // As with GetCookieAsync, the returned container is the live one that the POST
            // response's cookies were just stored into.
            var response = await postAsync(uri, content).ConfigureAwait(false);
            return new NiconicoHttpResponse<CookieContainer>(CookieContainer, response);
        }

        /// <summary>
        /// サーバーにデータを送り、文字列として受け取る
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public async Task<NiconicoHttpResponse<string>> PostStringAsync(Uri uri, NicoPostAble content)
        {
            // The string version reuses the stream version, so its error handling applies here
            // too.
            var response = await PostStreamAsync(uri, content).ConfigureAwait(false);

            var contents = await ReadStream(response.Content).ConfigureAwait(false);
            return NiconicoHttpResponse.ConvertContent(contents, response);
        }

        /// <summary>
        /// サーバーにデータを送り、Streamを受け取る 
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public async Task<NiconicoHttpResponse<Stream>> PostStreamAsync(Uri uri, NicoPostAble content)
        {
            try
            {
                var response = await postAsync(uri, content).ConfigureAwait(false);
                return new NiconicoHttpResponse<Stream>(response.GetResponseStream(), response);
            }
            catch(LibNiconico.NiconicoApi.Exceptions.NicoApiException ex)
            {
                // Unlike GetStreamAsync, an already wrapped NicoApiException is wrapped again in a
                // new one carrying the same message.
                throw new NicoApiException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw LibNiconico.NiconicoApi.Exceptions.NicoApiException.CreateHttpException(ex);
            }
        }

        /// <summary>
        /// わざわざ書きたくないんだよね
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private async Task<string> ReadStream(Stream stream)
        {
            try
            {
                // A StreamReader built on a bare stream decodes as UTF-8 unless the data starts
                // with a byte order mark that names another encoding.
                var sr = new StreamReader(stream);
                return await sr.ReadToEndAsync().ConfigureAwait(false);
            }
            catch (LibNiconico.NiconicoApi.Exceptions.NicoApiException ex)
            {
                throw new NicoApiException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw LibNiconico.NiconicoApi.Exceptions.NicoApiException.CreateHttpException(ex);
            }
        }

        /// <summary>
        /// 返事だけ欲しいの
        /// </summary>
        /// <param name="uri"></param>
        private async Task<HttpWebResponse> getAsync(Uri uri)
        {
            // No method is set, so HttpWebRequest sends its default GET.
            return await requestAsync(uri, async req => await getResponseAsync(req).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public void SetCookie(Uri uri,Cookie cookie)
        {
            // The cookie is stored against uri and sent on later requests whose address matches
            // its domain and path.
            CookieContainer.Add(uri, cookie);
        }

        public void SetCookies(Uri uri, CookieCollection cookies)
        {
            CookieContainer.Add(uri, cookies);
        }

        public void Dispose()
        {
        }

        #region static methods

        /// <summary>
        /// With no arguments, a default NiconicoApiInfoGetCreateInfo is supplied and the
        /// unauthenticated client is built.
        /// </summary>
        internal static INiconicoHttpClient CreateNiconicoApi()
        {
            return CreateNiconicoApi(new NiconicoApiInfoGetCreateInfo());
        }

        internal static INiconicoHttpClient CreateNiconicoApi(NiconicoApiInfoGetCreateInfo createInfo)
        {
            return NiconicoApiHttpClient.Create(createInfo);
        }

        /// <summary>
        /// Overloads that take NiconicoAuth build the login-capable client; the overload without
        /// createInfo supplies a default one.
        /// </summary>
        internal static INiconicoHttpClient CreateNiconicoApi(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo createInfo)
        {
            return MostLoginNiconicoApiHttpClient.Create(auth, createInfo);
        }

        internal static INiconicoHttpClient CreateNiconicoApi(NiconicoAuth auth)
        {
            return MostLoginNiconicoApiHttpClient.Create(auth, new NiconicoApiInfoGetCreateInfo());
        }

        internal static INiconicoHttpClient CreateNiconicoAlertApi()
        {
            return NiconicoAlertApiHttpClient.Create();
        }

        /// <summary>
        /// UserAgentによってニコニコの動作は変わりますからUserAgene Settingしてください(ごみ) 
        /// </summary>
        /// <param name="applicationName"></param>
        /// アプリ名
        internal static void SetUserAgent(string applicationName)
        {
            // Requests that start after this call use the new value; requests already sent keep
            // the old one.
            NiconicoHttpClient.user_agent = NiconicoHttpClient.createUserAgent(applicationName);
        }

        private static string createUserAgent(string applicationName)
        {
            // A null or empty name throws before anything is stored, so the existing user agent
            // remains in effect.
            if (string.IsNullOrEmpty(applicationName))
            {
                throw new System.ArgumentNullException();
            }
            return applicationName + "(LibNiconico/NiconicoApiHelper(1.0.0.0))";
        }

        #endregion
    }
}
