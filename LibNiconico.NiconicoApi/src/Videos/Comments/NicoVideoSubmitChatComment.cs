using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
	/// <summary>
	/// <para>ニコニコ動画のコメントサーバ において、コメントを送信する際に必要となるコメント情報を表します。</para>
	/// </summary>
	public sealed class NicoVideoSubmitChatComment : NicoSubmitChatCommentBase
	{

	}
}
