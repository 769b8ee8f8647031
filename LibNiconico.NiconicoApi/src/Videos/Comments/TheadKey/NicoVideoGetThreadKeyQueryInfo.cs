/*
 * Builds the request for a thread key, sending the thread ID and the language ID as query
 * parameters.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Comments.TheadKey
{
	public sealed class NicoVideoGetThreadKeyQueryInfo : NicoUrlAble
	{
		/// <summary>
		/// 動画サーバ から通知されたスレッドIDを取得または設定します。
		/// </summary>
		public string Thread { get; set; }

		/// <summary>
		/// 動画サーバ から通知された言語IDを取得または設定します。
		/// </summary>
		public string LanguageId { get; set; }

		internal override string AsPath()
		{
			return "api/getthreadkey";
		}

		/// <summary>
		/// Both values are added even when they are null; how they are encoded is left to
		/// QueryStrings.
		/// </summary>
		internal override string AsQuery()
		{
			QueryStrings query = new QueryStrings();
			query.Add("thread", this.Thread);
			query.Add("langage_id", this.LanguageId);
			return query.ToString();
		}
	}
}
