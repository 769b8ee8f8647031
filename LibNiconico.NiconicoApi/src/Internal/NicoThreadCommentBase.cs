/*
 * Base for the thread messages that the comment server returns. It holds the result code, thread,
 * latest comment number, ticket, revision and server time. Subclasses get a static Parse that
 * fills these from the attributes of an XML element.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API コメサバ結果コメント抽象クラス
	/// </summary>
	public abstract class NicoThreadCommentBase
	{
		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		protected NicoThreadCommentBase()
		{
			// These defaults give every property a non-null, zero-like value before Parse runs;
			// ServerTime starts as DateTime.MinValue.
			this.ResultCode = 0;
			this.Thread = "";
			this.LastRes = 0;
			this.Ticket = "";
			this.Revision = 0;
			this.ServerTime = default(System.DateTime);
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 結果
		/// </summary>
		public int ResultCode { get; set; }

		/// <summary>
		/// スレッド
		/// </summary>
		public string Thread { get; set; }

		/// <summary>
		/// 最新コメント番号
		/// </summary>
		public int LastRes { get; set; }

		/// <summary>
		/// チケット
		/// </summary>
		public string Ticket { get; set; }

		/// <summary>
		/// リビジョン番号
		/// </summary>
		public int Revision { get; set; }

		/// <summary>
		/// サーバー日時
		/// </summary>
		public System.DateTime ServerTime { get; set; }

		#endregion

		#region 内部メソッド

		/// <summary>
		/// Subclasses pass in an instance they have already created; this only overwrites the six
		/// properties and returns nothing.
		/// </summary>
		protected static void Parse(NicoThreadCommentBase threadComment, XElement message)
		{
			threadComment.ResultCode = message.GetAttributeAsInt("resultcode");
			threadComment.Thread = message.GetAttributeAsString("thread");
			threadComment.LastRes = message.GetAttributeAsInt("last_res");
			threadComment.Ticket = message.GetAttributeAsString("ticket");
			threadComment.Revision = message.GetAttributeAsInt("revision");
			// server_time is read as a long and turned into a DateTime by FromUnixTime, so the
			// attribute is treated as a Unix timestamp.
			threadComment.ServerTime = message.GetAttributeAsLong("server_time").FromUnixTime();
		}

		#endregion
	}
}
