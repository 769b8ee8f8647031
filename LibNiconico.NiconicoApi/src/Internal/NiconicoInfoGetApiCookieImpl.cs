/*
 * Wraps the base class's cookie requests so that a GET or a URL-encoded POST yields the resulting
 * CookieContainer inside a NiconicoHttpResponse.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Internal.Http;

namespace LibNiconico.NiconicoApi.Internal
{
    internal class NiconicoInfoGetApiCookieImpl : NiconicoInfoGetApiImpl
    {
        internal NiconicoInfoGetApiCookieImpl(Uri url, INiconicoHttpClient api) : base(url, api) { }

        internal async Task<NiconicoHttpResponse<CookieContainer>> GetAsync(NicoUrlAble urlAble)
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            return await GetCookieAsync(urlAble).ConfigureAwait(false);
        }

        internal async Task<NiconicoHttpResponse<CookieContainer>> PostAsync(NicoUrlEncodedPostAble postAble)
        {
            return await PostCookieAsync(postAble).ConfigureAwait(false);
        }
    }
}
