/*
 * Describes a request for a user's thumbnail info. The path is "thumb_user/" followed by the user
 * ID, and the query string is always empty.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.User.Thumb
{
    public sealed class NicoVideoGetThumbUserQueryInfo : NicoUrlAble
    {
        public NicoVideoGetThumbUserQueryInfo(string userId)
        {
            this.UserId = userId;
        }

        public string UserId { get; set; }



        internal override string AsPath()
        {
            return string.Format("thumb_user/{0}", this.UserId);
        }

        internal override string AsQuery()
        {
            return "";
        }
    }
}
