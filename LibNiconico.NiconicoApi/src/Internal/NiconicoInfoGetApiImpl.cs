/*
 * Wraps an injected HTTP client bound to one base address. Each request method turns a
 * path-and-query object into an absolute Uri with CreateFrom, then hands it to the client, using
 * ConfigureAwait(false). The cookie methods read from or write to the client's cookie container,
 * scoped to TargetUrl. Disposing this object also disposes the client.
 */
using System;
using System.Threading.Tasks;

using LibNiconico.NiconicoApi.Internal.Http;

using System.Net;
using System.IO;

namespace LibNiconico.NiconicoApi.Internal
{
    internal class NiconicoInfoGetApiImpl : IDisposable
    {
        /// <summary>
        /// Every request and cookie operation goes through this client, and Dispose releases it.
        /// </summary>
        INiconicoHttpClient api = null;

        /// <summary>
        /// Requests take only the scheme, host and port from this address. It is also the scope
        /// used for reading and setting cookies.
        /// </summary>
        internal Uri TargetUrl
        {
            get;
            private set;
        }

        internal void AddHeader(string name, string value)
        {
            api.AddHeader(name, value);
        }

        /// <summary>
        /// <see cref="TargetUrl"/>の共通ドメインに<see cref="Cookie"/>を登録する
        /// </summary>
        /// <param name="cookies">登録するCookie</param>
        internal void SetCookies(CookieCollection cookies)
        {
            api.SetCookies(TargetUrl, cookies);
        }

        /// <summary>
        /// Returns null when there is no container or it holds no cookies. Otherwise it filters to
        /// cookies that apply to TargetUrl and looks one up by name, giving null if none matches.
        /// </summary>
        protected System.Net.Cookie GetCookie(string name)
        {
            var cookie = api.CookieContainer;
            if(cookie != null && cookie.Count >= 1)
            {
                var cookies = cookie.GetCookies(TargetUrl);
                return cookies[name];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gives the client's whole container, with no filtering by TargetUrl or name.
        /// </summary>
        internal CookieContainer GetCookie()
        {
            return api.CookieContainer;
        }

        internal NiconicoInfoGetApiImpl(Uri url, INiconicoHttpClient api)
        {
            this.TargetUrl = url;
            this.api = api;

        }

        internal async Task<NiconicoHttpResponse<string>> GetStringAsync(NicoUrlAble urlAble)
        {
            return await api.GetStringAsync(CreateFrom(urlAble)).ConfigureAwait(false);
        }

        internal async Task<NiconicoHttpResponse<Stream>> GetStreamAsync(NicoUrlAble urlAble)
        {
            return await api.GetStreamAsync(CreateFrom(urlAble)).ConfigureAwait(false);
        }

        internal async Task<NiconicoHttpResponse<string>> PostStringAsync(NicoPostAble postAble)
        {
            // The post methods use postAble twice: once to build the URL, and once as the request
            // passed to the client.
            return await api.PostStringAsync(CreateFrom(postAble), postAble).ConfigureAwait(false);
        }

        internal async Task<NiconicoHttpResponse<Stream>> PostStreamAsyunc(NicoPostAble postAble)
        {
            return await api.PostStreamAsync(CreateFrom(postAble), postAble).ConfigureAwait(false);
        }

        internal async Task<NiconicoHttpResponse<CookieContainer>> GetCookieAsync(NicoUrlAble urlAble)
        {
            return await api.GetCookieAsync(CreateFrom(urlAble)).ConfigureAwait(false);
        }

        internal async Task PostTaskAsync(NicoPostAble postAble)
        {
            // Awaits the post only for completion; any response is discarded.
            await api.PostAsync(CreateFrom(postAble), postAble).ConfigureAwait(false);
        }

        internal async Task<NiconicoHttpResponse<CookieContainer>> PostCookieAsync(NicoPostAble postAble)
        {
            return await api.PostCookieAsync(CreateFrom(postAble), postAble).ConfigureAwait(false);
        }

        /// <summary>
        /// Any path or query in TargetUrl is dropped; only the request object supplies them.
        /// </summary>
        private Uri CreateFrom(NicoUrlAble urlAble)
        {
            var uriBuilder = new UriBuilder(TargetUrl.Scheme, TargetUrl.Host, TargetUrl.Port);
            var path = urlAble.AsPath();
            var query = urlAble.AsQuery();
            // An empty path or query keeps the builder's default, so an empty path targets the
            // root and an empty query adds none.
            if (path != "")
            {
                uriBuilder.Path = urlAble.AsPath();
            }
            if (query != "")
            {
                uriBuilder.Query = urlAble.AsQuery();
            }

            return uriBuilder.Uri;
        }

        public void Dispose()
        {
            // Do not use the client elsewhere after disposing this object.
            api.Dispose();
        }
    }
}
