/*
 * Describes the editstream request, which sends no query, and turns its XML reply into the
 * communities available for broadcasting. Parse keeps each option element whose value holds a
 * community id and whose class holds a level, and builds one community info from each; Succeed
 * reports whether any were kept.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Lives.Broadcast;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    internal class NicoLiveBroadcastableInfoGetRequestQueryInfo : NicoUrlAble
    {
        internal override string AsPath()
        {
            return "editstream";
        }

        internal override string AsQuery()
        {
            return "";
        }
    }

    public class NicoLiveBroadcastableInfoGetResponse
    {
        private List<NicoLiveBroadcastableCommunityInfo> broadcastableCommunityInfos;

        private NicoLiveBroadcastableInfoGetResponse()
        {
            broadcastableCommunityInfos = new List<NicoLiveBroadcastableCommunityInfo>();
        }

        public IEnumerable<NicoLiveBroadcastableCommunityInfo> BroadcastableCommunityInfos
        {
            get { return broadcastableCommunityInfos; }
        }

        /// <summary>
        /// Count() walks the list; an empty or unmatched page therefore reads as failure.
        /// </summary>
        public bool Succeed { get { return BroadcastableCommunityInfos.Count() > 0; } }

        internal static NicoLiveBroadcastableInfoGetResponse Parse(XDocument document)
        {
            NicoLiveBroadcastableInfoGetResponse result = new NicoLiveBroadcastableInfoGetResponse();

            // Both patterns may match anywhere in the attribute, so "co123" passes even with text
            // around it.
            Regex communityRegex = new Regex(".*co[0-9]+.*");
            Regex comlvRegex = new Regex(".*comlv[0-9]+.*");

            // Because && short-circuits, each attribute is checked for null before its cast and
            // regex test, so an option lacking either attribute is skipped instead of throwing.
            // The raw class text is passed on so the community Parse can extract the level digits.
            result.broadcastableCommunityInfos.AddRange(
                document.Descendants("option")
                .Where(communityInfo =>
                    communityInfo.Attribute("value") != null && communityRegex.IsMatch((string)communityInfo.Attribute("value")) &&
                    communityInfo.Attribute("class") != null && comlvRegex.IsMatch((string)communityInfo.Attribute("class")) &&
                    communityInfo.Value != null
                    )
                .Select(communityInfo => NicoLiveBroadcastableCommunityInfo.Parse(
                            (string)communityInfo.Attribute("value"), communityInfo.Value, (string)communityInfo.Attribute("class")
                    ))
                );

            return result;
        }
    }

    public class NicoLiveBroadcastableLiveInfo
    {
        public string LiveId { get; private set; }

        internal NicoLiveBroadcastableLiveInfo(string liveId)
        {
            LiveId = liveId;
        }
    }
}
