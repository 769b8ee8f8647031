/*
 * Wraps the response to a comment post through Parse. The constructor ignores the document, so
 * instances carry no data.
 */
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Videos.Comments.Message
{
    public sealed class NicoVideoMessageSubmitResponse
    {
        private NicoVideoMessageSubmitResponse(XDocument res)
        {
        }
        internal static NicoVideoMessageSubmitResponse Parse(XDocument res)
        {
            return new NicoVideoMessageSubmitResponse(res);
        }
    }
}
