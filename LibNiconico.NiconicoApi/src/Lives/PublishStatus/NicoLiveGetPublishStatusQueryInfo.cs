/*
 * Describes the publish-status request for one broadcast: path api/getpublishstatus with the
 * broadcast ID sent as the v query parameter, e.g. LiveId lv1 gives query v=lv1.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Lives.PublishStatus
{
    internal sealed class NicoLiveGetPublishStatusQueryInfo : NicoUrlAble
    {
        internal NicoLiveGetPublishStatusQueryInfo(string liveId)
        {
            this.LiveId = liveId;
        }

        internal string LiveId
        {
            get;
            set;
        }

        internal override string AsPath()
        {
            return "api/getpublishstatus";
        }

        internal override string AsQuery()
        {
            // LiveId is appended as it stands; a null LiveId yields just "v=".
            return "v=" + this.LiveId;
        }
    }
}
