/*
 * Reads the token and vote permission from the first stream child of a publish-status XML element,
 * falling back to an empty token and voting disallowed when no stream child exists.
 */
using LibNiconico.NiconicoApi.Extentions;
using System.Linq;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Lives.PublishStatus
{
    public sealed class NicoLivePublishStatus
    {
        internal NicoLivePublishStatus()
        {
            this.Token = "";
            this.AllowVote = false;
        }


        public string Token
        {
            get;
            internal set;
        }

        public bool AllowVote
        {
            get;
            internal set;
        }

        internal static NicoLivePublishStatus Parse(XElement element)
        {
            // Select is lazy, so this projection runs when Count and First enumerate it; with one
            // stream element it is built twice, and only the first element's values are kept.
            var streamElms = element.Elements("stream").Select((e) =>
            {
                return new NicoLivePublishStatus()
                {
                    AllowVote = e.GetElementAsBool("allow_vote"),
                    Token = e.GetElementAsString("token")
                };
            });

            NicoLivePublishStatus status = new NicoLivePublishStatus();
            if (streamElms.Count() > 0)
            {
                status = streamElms.First();
            }
            return status;
        }
    }
}
