using System;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API コメサバ投稿時の情報構造体
	/// </summary>
	public sealed class NicoSubmitChatInfo
	{
		#region 公開メンバ

		/// <summary>
		/// 投稿側チケット
		/// </summary>
		public string Ticket;

		/// <summary>
		/// 投稿側最終コメント番号
		/// </summary>
		public int LastCommentNo;

		/// <summary>
		/// 多分ロケール
		/// </summary>
		public string Locale;

		/// <summary>
		/// 多分言語
		/// </summary>
		public string Langage;

		/// <summary>
		/// スレッドの番号
		/// </summary>
		public string Thread;

		/// <summary>
		/// 最終ブロック番号
		/// </summary>
		public int LastBlockNo;

		/// <summary>
		/// 最終投稿キー
		/// </summary>
		public string LastPostKey;

        /// <summary>
        /// ユーザID
        /// </summary>
        public string UserId;

        /// <summary>
        /// 放送時間
        /// </summary>
        public TimeSpan LiveTime;

        /// <summary>
        /// プレミアかどうかを表す数値
        /// </summary>
        public int Premium;

        /// <summary>
        /// コメサバへのアクセスを開始した日時
        /// </summary>
        public DateTime OpenTime;

        /// <summary>
        /// コメサバへのアクセスを終了した日時
        /// </summary>
        public DateTime EndTime;

        /// <summary>
        /// 最小受信コメント日時
        /// </summary>
        public DateTime MinimumReceiveDateTime;

        /// <summary>
        /// 放送オーナーかどうかを判定するためのトークン
        /// </summary>
        public string OwnerToken;

        /// <summary>
        /// 最終受信時刻
        /// </summary>
        public DateTime LastReceiveLocalTime;
		#endregion

		#region コンストラクタ

		public NicoSubmitChatInfo()
		{
			// String fields start empty rather than null so they can be written out without null
			// checks.
			this.Thread = "";
			this.Ticket = "";
			this.Locale = "";
			this.Langage = "";
			this.LastCommentNo = this.LastBlockNo = 0;
            this.UserId = "";
            this.Premium = 0;
            this.LiveTime = new TimeSpan();
            // The minimum receive time starts at Epoch, so no comment is filtered out as too old
            // before a real value is set.
            this.MinimumReceiveDateTime = DateTimeExtention.Epoch;
            this.LastPostKey = "";
            this.OwnerToken = "";
            // Taken as local time at construction, so it marks when this object was made until it
            // is updated.
            this.LastReceiveLocalTime = DateTime.Now;
		}

		#endregion
	}
}
