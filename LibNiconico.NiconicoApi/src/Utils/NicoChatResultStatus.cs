/*
 * Converts the integer status returned for a chat post into an enum through Create and keeps the
 * raw integer. It also exposes Succeed for the common success check.
 */
namespace LibNiconico.NiconicoApi.Utils
{
    public class NicoChatResultStatus
	{
        private int baseCode;

        internal NicoChatResultStatus(NicoChatResultStatusCode code, int baseCode)
		{
            this.Code = code;
            this.baseCode = baseCode;
        }

        public NicoChatResultStatusCode Code { get; private set; }


        /// <summary>
        /// 成功したか判断するためのコードです。
        /// </summary>
        public bool Succeed
        {
            get
            {
                // True only when the code is 0. Undefined and every failure kind give false.
                return NicoChatResultStatusCode.Succeed == this.Code;
            }
        }

        /// <summary>
        /// 基のステータスコードを取得します。
        /// </summary>
        public int GetBaseCode()
        {
            return this.baseCode;
        }

        internal static NicoChatResultStatus Create(int baseCode)
        {
            switch (baseCode)
            {
                case 0:
                    return new NicoChatResultStatus(NicoChatResultStatusCode.Succeed, baseCode);
                case 1:
                    return new NicoChatResultStatus(NicoChatResultStatusCode.Failed, baseCode);
                case 2:
                    return new NicoChatResultStatus(NicoChatResultStatusCode.ThreadError, baseCode);
                case 3:
                    return new NicoChatResultStatus(NicoChatResultStatusCode.TicketError, baseCode);
                // Both 4 and 8 map to PostKeyError, and GetBaseCode is the only way to tell them
                // apart.
                case 4:
                case 8:
                    return new NicoChatResultStatus(NicoChatResultStatusCode.PostKeyError, baseCode);
                case 5:
                    return new NicoChatResultStatus(NicoChatResultStatusCode.Locked, baseCode);
                // 6, 7, 9 and above, and negatives all become Undefined.
                default:
                    return new NicoChatResultStatus(NicoChatResultStatusCode.Undefined, baseCode);
            }
        }
    }
}
