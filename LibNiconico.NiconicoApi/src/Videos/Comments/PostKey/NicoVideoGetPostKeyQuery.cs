/*
 * Describes the request for a comment post key. The path is fixed, and the query carries the
 * thread, block number and yugi values. Yugi defaults to an empty string when the two-argument
 * constructor is used.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Comments.PostKey
{
	sealed internal class NicoVideoGetPostKeyQuery : NicoUrlAble
	{
		/// <summary>
		/// スレッド番号を取得または設定します。
		/// </summary>
		internal string Thread { get; set; }
		/// <summary>
		/// ブロック番号を取得または設定します。
		/// </summary>
		internal string BlockNo { get; set; }
		/// <summary>
		/// yugiを取得または設定します。
		/// </summary>
		internal string Yugi { get; set; }

		internal override string AsPath()
		{
			return "api/getpostkey";
		}
		/// <summary>
		/// 初期化値を指定して、インスタンスを初期化します。
		/// </summary>
		/// <param name="thread">スレッド番号</param>
		/// <param name="blockNo">ブロック番号</param>
		internal NicoVideoGetPostKeyQuery(string thread, string blockNo)
			: this(thread, blockNo, "")
		{

		}
		/// <summary>
		/// 初期化値を指定して、インスタンスを初期化します。
		/// </summary>
		/// <param name="thread">スレッド番号</param>
		/// <param name="blockNo">ブロック番号</param>
		/// <param name="yugi">yugi</param>
		internal NicoVideoGetPostKeyQuery(string thread, string blockNo, string yugi)
		{
			this.Thread = thread;
			this.BlockNo = blockNo;
			this.Yugi = yugi;
		}

		/// <summary>
		/// All three keys are added every time, in the order thread, block_no, yugi, and an empty
		/// Yugi is still added. How empty or null values are encoded is left to
		/// QueryStrings.ToString.
		/// </summary>
		internal override string AsQuery()
		{
			QueryStrings query = new QueryStrings();
			query.Add("thread", this.Thread);
			query.Add("block_no", this.BlockNo);
			query.Add("yugi", this.Yugi);
			return query.ToString();
		}
	}
}
