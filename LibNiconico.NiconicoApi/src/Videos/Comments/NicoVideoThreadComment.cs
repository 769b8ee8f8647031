/*
 * Turns a thread element received from the comment server into a video thread comment. It creates
 * an empty instance and lets the shared base parser fill it.
 */
using System.Xml.Linq;

using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
	/// <summary>
	/// <para>ニコニコ動画 動画コメントサーバから送信されたスレッド情報を含んだコメントを表します。</para>
	/// </summary>
	public sealed class NicoVideoThreadComment : NicoThreadCommentBase
	{
		/// <summary>
		/// Internal, so outside code gets instances only through Parse.
		/// </summary>
		internal NicoVideoThreadComment()
		{

		}

		/// <summary>
		/// <para>コメントサーバから受信したXElement形式のコメント情報をNicoVideoThreadCommentのインスタンスへ変換します。</para> 
		/// </summary>
		/// <param name="message">XElement形式のコメント情報。</param>
		/// <returns>引数のXElement形式のコメント情報が変換されたNicoVideoThreadCommentのインスタンスを返します。</returns>
		public static new NicoVideoThreadComment Parse(XElement message)
		{
			NicoVideoThreadComment resultComment = new NicoVideoThreadComment();
			NicoThreadCommentBase.Parse(resultComment, message);

			return resultComment;
		}
	}
}
