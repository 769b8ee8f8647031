/*
 * Extends the base chat comment with date_usec, the posting time in microseconds, for comments
 * read from the XML socket.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API コメサバ投稿コメント用抽象クラス
	/// </summary>
	public abstract class NicoXmlSocketChatComment : NicoChatCommentBase
    {
		#region プロパティ

		/// <summary>
		/// マイクロ秒単位の投稿日時
		/// </summary>
		public long DateUsec { get; private set; }

		#endregion

		#region 内部メソッド

		protected static void Parse(NicoXmlSocketChatComment comment, XElement message)
        {
            // The base Parse runs first, so the shared fields are set before the one this class
            // adds.
            NicoChatCommentBase.Parse(comment, message);
            // DateUsec has a private setter, so this Parse is the only place that sets it.
            comment.DateUsec = message.GetAttributeAsLong("date_usec");
		}

		#endregion
	}
}
