using System.Collections.Generic;

namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API コメサバコメント投稿要求抽象クラス
	/// </summary>
	public abstract class NicoSubmitChatCommentBase
	{
		/// <summary>
		/// 初期値
		/// </summary>
		internal const int INITIAL_VPOS = 0;

		/// <summary>
		/// 初期値
		/// </summary>
		internal const int INITIAL_PREMIUM = 0;
		
		/// <summary>
		/// 初期値
		/// </summary>
		internal const string INITIAL_BODY = "";

		#region プロパティ

		/// <summary>
		/// コメントメール取得用プロパティ
		/// </summary>
		public ICollection<string> Mails { get; private set; }

		/// <summary>
		/// コメント本文取得用プロパティ
		/// </summary>
		public string Body { get; set; }

		#endregion

		#region コンストラクタ

		public NicoSubmitChatCommentBase()
        {
			// Starts with an empty, never null list so mail commands can be added right away; the
			// setter is private, so callers change its contents but not the list itself.
			Mails = new List<string>();
			// Body starts empty rather than null.
			Body = INITIAL_BODY;
		}

		#endregion
	}
}
