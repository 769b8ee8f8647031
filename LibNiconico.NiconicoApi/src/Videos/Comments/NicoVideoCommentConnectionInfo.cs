using System;

using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
	#region NicoVideoCommentConnectionInfo Class
	/// <summary>
	/// ニコニコ動画のコメントサーバに対して、リアルタイム通信を行う為の基本情報を表します。このクラスは継承できません 
	/// </summary>
	public sealed class NicoVideoCommentConnectionInfo
	{
		/// <summary>
		/// <para>動画サーバのURLを取得または設定します。</para>
		/// <para>既定値は null です。</para>
		/// </summary>
		public Uri Ms { get; set; }

		/// <summary>
		/// <para>取得するスレッド番号を識別する文字列を取得または設定します。</para>
		/// <para>既定値は空の文字列です。</para>
		/// </summary>
		public string Thread { get; set; }

		/// <summary>
		/// <para>ユーザー番号を取得します。</para>
		/// <para>既定値は空の文字列です。</para>
		/// </summary>
		public string UserId { get; set; }

		/// <summary>
		/// <para>プレミアムユーザーかを取得します。</para>
		/// </summary>
		public int Premium { get; set; }

		/// <summary>
		/// 規定の初期値でインスタンスを初期化します。
		/// </summary>
		public NicoVideoCommentConnectionInfo()
		{
			// Ms starts as null, while Thread and UserId start as empty strings. Callers must
			// null-check Ms but can compare the strings directly.
			this.Ms = null;
			this.Thread = "";
			// Premium keeps its default of 0.
			this.UserId = "";
		}
	}
	#endregion

}
