/*
 * Maps a raw alert API error code to a category and a fixed description text. The raw string stays
 * available through GetBaseCode.
 */
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertError
	{
		public NicoAlertErrorCode Code { get; private set; }

		private string baseCode;

		public string GetBaseCode()
		{
			return baseCode;
		}

		public string Description { get; private set; }

		private NicoAlertError(NicoAlertErrorCode code, string baseCode, string description)
		{
			Code = code;
			this.baseCode = baseCode;
			Description = description;
		}

		internal static NicoAlertError Parse(string baseCode)
		{
			// An empty code maps to None; the response base yields one when no error element
			// exists. Any code not listed maps to Undefined, and the raw string is still kept.
			switch (baseCode)
			{
				case "": return new NicoAlertError(NicoAlertErrorCode.None, baseCode, "設定されていません");
				case "1": return new NicoAlertError(NicoAlertErrorCode.InvalidMailOrPassword, baseCode, "メールアドレスまたはパスワードが間違っているため、ログインできません");
				case "incorrect_account_data": return new NicoAlertError(NicoAlertErrorCode.IncorrectAccountData, baseCode, "誤まったアカウントデータです");
				case "not_permitted": return new NicoAlertError(NicoAlertErrorCode.NotPermitted, baseCode, "許可されていないアクセスです");
				default: return new NicoAlertError(NicoAlertErrorCode.Undefined, baseCode, "未定義のエラーです");
			}
		}
	}
}
