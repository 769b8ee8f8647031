/*
 * Wraps publish-status XML in a response object; instances come only from Parse, which reads the
 * document root once, and PublishStatus is never left null.
 */
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Lives.PublishStatus
{
    public sealed class NicoLiveGetPublishStatusResponse
    {
        public NicoLivePublishStatus PublishStatus
        {
            get;
            internal set;
        }

        private NicoLiveGetPublishStatusResponse(XDocument doc)
        {
            // If Parse yields null, the fallback is a status with an empty token and voting
            // disallowed.
            this.PublishStatus = NicoLivePublishStatus.Parse(doc.Root) ?? new NicoLivePublishStatus();
        }

        internal static NicoLiveGetPublishStatusResponse Parse(XDocument doc)
        {
            return new NicoLiveGetPublishStatusResponse(doc);
        }
    }
}
