/*
 * Turns the JSON reply of the mylist add call into a NicoMylistAddResult. It picks success,
 * failure or undefined from the status field and, on failure, keeps the server's error
 * description.
 */
using Newtonsoft.Json.Linq;

namespace LibNiconico.NiconicoApi.Mylist
{
	/// <summary>
	/// マイリスト登録のクエリのレスポンスを格納するクラス
	/// </summary>
	public sealed class NicoMylistAddExecuteResponse
	{
		/// <summary>
		/// 処理結果を取得または内部設定します
		/// </summary>
		public NicoMylistAddResult Result { get; internal set; }
		
		internal NicoMylistAddExecuteResponse(JObject document)
		{
			// A null document leaves Result null rather than setting an Undefined result.
			if (document == null)
			{
				return;
			}
			Result = FromCode(document);
		}

		internal static NicoMylistAddExecuteResponse Parse(JObject document)
		{
			return new NicoMylistAddExecuteResponse(document);
		}

		internal static NicoMylistAddResult FromCode(JObject code)
		{
			// A missing status casts to null and falls to the default branch.
			switch ((string) code["status"])
			{
				case "ok":
					return new NicoMylistAddResult(true,
						NicoMylistAddResultCode.Succeed,
						"マイリストに登録されました");
				case "fail":
					return new NicoMylistAddResult(false,
						NicoMylistAddResultCode.Fail,
						(string)code["error"]["description"]);
				default:
					return new NicoMylistAddResult(false,
						NicoMylistAddResultCode.Undefined,
						"結果コードが設定されていません");
			}
		}
	}
}
