/*
 * Extracts the thread key from a key-value response.
 */
using System.Linq;

using LibNiconico.NiconicoApi.Videos.Comments;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Comments.TheadKey
{
	/// <summary>
	/// ニコニコ動画 スレッドキー取得API のレスポンスを含むクラスを表します。
	/// </summary>
	public sealed class NicoVideoGetThreadKeyResponse
	{
		private NicoVideoGetThreadKeyResponse(QueryStrings query)
		{
			
		}

		public string ThreadKey { get; internal set; }
	
		/// <summary>
		/// Uses the first "thread_key" entry and falls back to an empty string, so this parser
		/// never returns a null ThreadKey.
		/// </summary>
		static internal NicoVideoGetThreadKeyResponse Pearse(QueryStrings querys)
		{

			return new NicoVideoGetThreadKeyResponse(querys) { ThreadKey = querys.Where(query => query.Key == "thread_key").Select(query => query.Value).FirstOrDefault() ?? "" };
		}
	}
}
