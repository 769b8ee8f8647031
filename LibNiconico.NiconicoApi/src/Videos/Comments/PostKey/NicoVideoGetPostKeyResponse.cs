/*
 * Reads the post key from a parsed key-value response.
 */
using System.Linq;

using LibNiconico.NiconicoApi.Videos.Comments;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Comments.PostKey
{
	/// <summary>
	/// ニコニコ動画 POSTキー取得APIのレスポンスを含むクラスを表します。
	/// </summary>
	public sealed class NicoVideoGetPostkeyResponse
	{
		private NicoVideoGetPostkeyResponse(QueryStrings querys)
		{

		}
		public string PostKey { get; internal set; }

		/// <summary>
		/// ニコニコ動画 POSTキー取得APIのレスポンスを解析して NicoVideoGetPostkeyResponse クラスのインスタンスを返します。
		/// </summary>
		static public NicoVideoGetPostkeyResponse Parse(QueryStrings querys)
		{
			// Takes the first entry whose key is exactly "postkey" and ignores any later
			// duplicate. If no key matches, the result is an empty string instead of null.
			return new NicoVideoGetPostkeyResponse(querys) { PostKey = querys.Where(query => query.Key == "postkey").Select(query => query.Value).FirstOrDefault() ?? "" };
		}
	}
}
