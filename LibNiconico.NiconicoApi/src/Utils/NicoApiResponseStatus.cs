/*
 * Pairs a response status enum with the raw status string it came from, and picks a Japanese
 * description from the enum value in the constructor.
 */
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Utils
{
    public class NicoApiResponseStatus
	{
        /// <summary>
        /// The raw string is stored unchanged and only returned by GetBaseCode. It does not affect
        /// Code or Description.
        /// </summary>
        private string baseCode;

        public NicoApiResponseStatusCode Code { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// 基のステータスコードを取得します。
        /// </summary>
        public string GetBaseCode()
        {
            return this.baseCode;
        }

        internal NicoApiResponseStatus(NicoApiResponseStatusCode code, string baseCode)
		{
            this.Code = code;
            this.baseCode = baseCode;

            switch (code)
            {
                case NicoApiResponseStatusCode.None:
                    Description = "設定されていません";
                    break;
                case NicoApiResponseStatusCode.OK:
                    Description = "成功しました";
                    break;
                case NicoApiResponseStatusCode.Fail:
                    Description = "失敗しました";
                    break;
                case NicoApiResponseStatusCode.Undefined:
                    Description = "定義されていない結果コードです";
                    break;
                // Any other enum value leaves Description null, because no branch assigns it.
                default:
                    break;
            }
        }
    }
}
