/*
 * Maps the numeric user type attached to a chat comment onto an enum through the static Craete
 * factory. It keeps the raw number so that GetBaseUserType can return it.
 */
namespace LibNiconico.NiconicoApi.Utils
{
    public class NicoChatCommentUser
	{
        private int baseUserType;

        internal NicoChatCommentUser(NicoChatCommentUserType userType, int baseUserType)
		{
            this.UserType = userType;
            this.baseUserType = baseUserType;
        }

        public NicoChatCommentUserType UserType { get; private set; }

        /// <summary>
        /// 基のユーザータイプを取得します。
        /// </summary>
        public int GetBaseUserType()
        {
            return this.baseUserType;
        }

        internal static NicoChatCommentUser Craete(int baseUserType)
        {
            // Only 0–3 and 6 have enum members. Every other value, including 4, 5 and negatives,
            // becomes Undefined. For example, 4 gives Undefined, and GetBaseUserType still returns
            // 4.
            switch (baseUserType)
            {
                case 0:
                    return new NicoChatCommentUser(NicoChatCommentUserType.General, baseUserType);
                case 1:
                    return new NicoChatCommentUser(NicoChatCommentUserType.Premium, baseUserType);
                case 2:
                    return new NicoChatCommentUser(NicoChatCommentUserType.Alert, baseUserType);
                case 3:
                    return new NicoChatCommentUser(NicoChatCommentUserType.Owner, baseUserType);
                case 6:
                    return new NicoChatCommentUser(NicoChatCommentUserType.Manager, baseUserType);
                default:
                    return new NicoChatCommentUser(NicoChatCommentUserType.Undefined, baseUserType);
            }
        }
    }
}
