/*
 * Fetches a page through the base class as a stream, by GET or by POST, and parses the body as
 * loosely formed HTML into an XDocument with SgmlReader. Both request paths share one parse step,
 * and ConvertContent pairs the parsed document with the response it came from.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Sgml;

namespace LibNiconico.NiconicoApi.Internal
{
    internal class NiconicoInfoGetApiHtmlImpl : NiconicoInfoGetApiImpl
    {
        internal NiconicoInfoGetApiHtmlImpl(Uri url, INiconicoHttpClient api) : base(url, api) { }

        // NicoUrlAbleパターン
        internal async Task<NiconicoHttpResponse<XDocument>> GetAsync(NicoUrlAble urlAble)
        {
            var stream = await GetStreamAsync(urlAble).ConfigureAwait(false);
            return NiconicoHttpResponse.ConvertContent(parse(stream.Content), stream);
        }

        // Postパターン
        internal async Task<NiconicoHttpResponse<XDocument>> PostAsync(NicoPostAble postAble)
        {
            var stream = await PostStreamAsyunc(postAble).ConfigureAwait(false);
            return NiconicoHttpResponse.ConvertContent(parse(stream.Content), stream);
        }

        private static XDocument parse(Stream stream)
        {
            // With IgnoreDtd the page is parsed without loading a DTD, and ToLower case folding
            // lowercases element and attribute names, so later queries on the XDocument must use
            // lowercase names.
            using (var sgmlReader = new SgmlReader { InputStream = new StreamReader(stream), DocType = "html", CaseFolding = CaseFolding.ToLower, IgnoreDtd = true })
            {
                // XDocument.Load reads the whole input before returning, so the document is
                // complete when the reader is disposed.
                return XDocument.Load(sgmlReader);
            }
        }
    }
}
