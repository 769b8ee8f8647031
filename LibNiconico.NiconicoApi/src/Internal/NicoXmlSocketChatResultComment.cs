/*
 * XML-socket layer for chat result messages; it adds no fields, and its Parse simply forwards to
 * the base parse.
 */
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API コメサバ結果コメント抽象クラス
	/// </summary>
	public abstract class NicoXmlSocketChatResultComment : NicoChatResultComment
	{
		#region 内部メソッド

		protected static void Parse(NicoXmlSocketChatResultComment comment, XElement message)
		{
            NicoChatResultComment.Parse(comment, message);
		}

		#endregion
	}
}
