/*
 * Declares the internal HTTP abstraction the API classes use. A request targets a Uri, and posts
 * also carry a NicoPostAble body. Replies come back wrapped in NiconicoHttpResponse as a Stream, a
 * string or a CookieContainer. The cookie container and header collection are exposed as instance
 * state.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.IO;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Internal.Http
{
    interface INiconicoHttpClient : IDisposable
    {
        CookieContainer CookieContainer { get; }

        ICollection<KeyValuePair<string, string>> Headers { get; }

        void AddHeader(string name, string value);

        void SetCookie(Uri uri, Cookie cookie);

        void SetCookies(Uri uri, CookieCollection cookies);

        Task<NiconicoHttpResponse<Stream>> GetStreamAsync(Uri uri);

        Task<NiconicoHttpResponse<string>> GetStringAsync(Uri uri);

        Task<NiconicoHttpResponse<CookieContainer>> GetCookieAsync(Uri uri);

        Task<NiconicoHttpResponse<CookieContainer>> PostCookieAsync(Uri uri, NicoPostAble content);

        /// <summary>
        /// Unlike the other request members, PostAsync gives the caller no response value, only
        /// completion.
        /// </summary>
        Task PostAsync(Uri uri, NicoPostAble content);

        Task<NiconicoHttpResponse<string>> PostStringAsync(Uri uri, NicoPostAble content);

        Task<NiconicoHttpResponse<Stream>> PostStreamAsync(Uri uri, NicoPostAble content);
    }
}
