/*
 * Holds one community's id, description and numeric level, built only through Parse, which reads
 * the level from free text by taking its first run of digits and falls back to 0 when there is
 * none.
 */
using System.Text.RegularExpressions;
namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    public class NicoLiveBroadcastableCommunityInfo
    {
        private NicoLiveBroadcastableCommunityInfo(string communityId, string description, int communityLevel)
        {
            CommunityId = communityId;
            Description = description;
            CommunityLevel = communityLevel;
        }
        public string CommunityId { get; private set; }
        public string Description { get; private set; }
        public int CommunityLevel { get; private set; }

        internal static NicoLiveBroadcastableCommunityInfo Parse(string communityId, string description,
                                                                   string levelText)
        {
            int level = 0;
            // For example, "comlv12 x" yields 12, while text without digits, or digits too large
            // for int (TryParse then gives 0), leaves the level at 0.
            Match levelMatch = Regex.Match(levelText, "[0-9]+");
            if (levelMatch.Success)
            {
                int.TryParse(levelMatch.Value, out level);
            }
            return new NicoLiveBroadcastableCommunityInfo(communityId, description, level);
        }
    }
}
