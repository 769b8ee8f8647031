/*
 * Fetches an API response through the base class as a stream, by GET or by URL-encoded POST, and
 * parses the body as JSON into a JObject. Both paths share one parse step, and ConvertContent
 * pairs the JObject with the response it came from.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Internal.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LibNiconico.NiconicoApi.Internal
{
    internal class NiconicoInfoGetApiJsonImpl : NiconicoInfoGetApiImpl
    {
        internal NiconicoInfoGetApiJsonImpl(Uri url, INiconicoHttpClient api) : base(url, api) { }

        // NicoUrlAbleパターン
        protected internal async Task<NiconicoHttpResponse<JObject>> GetAsync(NicoUrlAble urlAble)
        {
            var response = await GetStreamAsync(urlAble).ConfigureAwait(false);
            return NiconicoHttpResponse.ConvertContent(parse(response.Content), response);
        }

        // Postパターン
        protected internal async Task<NiconicoHttpResponse<JObject>> PostAsync(NicoUrlEncodedPostAble postAble)
        {
            var response = await PostStreamAsyunc(postAble).ConfigureAwait(false);
            return NiconicoHttpResponse.ConvertContent(parse(response.Content), response);
        }

        private static JObject parse(Stream jsonText)
        {
            // Disposing the StreamReader also closes the response stream once parsing is done.
            using (var sr = new StreamReader(jsonText))
            using (var reader = new JsonTextReader(sr))
            {
                // A malformed or empty body makes ReadFrom throw a JsonReaderException. A valid
                // top-level value that is not an object, such as an array, fails this cast with an
                // InvalidCastException.
                return (JObject)JToken.ReadFrom(reader);
            }
        }
    }
}
