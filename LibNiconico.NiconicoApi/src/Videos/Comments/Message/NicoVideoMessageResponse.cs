/*
 * Wraps a message server response through the public Parse factory. The constructor reads nothing
 * from the document, so instances carry no data.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Comments.Message
{
    public sealed class NicoVideoMessageResponse
    {
        private NicoVideoMessageResponse(XDocument document)
        {
        }

        public static NicoVideoMessageResponse Parse(XDocument document)
        {
            return new NicoVideoMessageResponse(document);
        }
    }
}
