namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API コメサバコメント投稿要求抽象クラス
	/// </summary>
	public abstract class NicoXmlSocketSubmitChatComment : NicoSubmitChatCommentBase
	{
		#region プロパティ

		/// <summary>
		/// vpos取得用プロパティ
		/// </summary>
		internal int Vpos { get; set; }

		#endregion
	}
}
