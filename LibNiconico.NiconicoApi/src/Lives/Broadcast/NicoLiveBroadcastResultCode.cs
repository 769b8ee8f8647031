namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// 放送予約の結果を表します。
    /// </summary>
    public enum NicoLiveBroadcastResultCode
    {
        /// <summary>
        /// 放送予約に成功しました。
        /// </summary>
        Succeed,

        /// <summary>
        /// キューに予約されました。
        /// </summary>
        Queueing,

        /// <summary>
        /// キューに登録されました。
        /// </summary>
        QueueStart,

        /// <summary>
        /// 既に別の放送を予約しているため放送予約に失敗しました。
        /// 予約できる放送は必ず1個のみです。
        /// </summary>
        ReservedOtherBroadcast,

        /// <summary>
        /// 放送予約に失敗しました。
        /// </summary>
        CreateBroadcastFailed
    }

    /// <summary>
    /// 公開範囲を表します。
    /// </summary>
    public enum NicoLivePublicStatus
    {
        /// <summary>
        /// 一般
        /// </summary>
        All,

        /// <summary>
        /// コミュ限
        /// </summary>
        CommunityOnly
    }

    /// <summary>
    /// ジャンル | 大カテゴリ
    /// </summary>
    public enum PrimaryCategory
    {
        /// <summary>
        /// なし
        /// </summary>
        None,

        /// <summary>
        /// 一般
        /// </summary>
        General,

        /// <summary>
        /// 政治
        /// </summary>
        Politics,

        /// <summary>
        /// 動物
        /// </summary>
        Animal,

        /// <summary>
        /// 料理
        /// </summary>
        Cooking,

        /// <summary>
        /// やってみた
        /// </summary>
        TriedToPlay,

        /// <summary>
        /// 歌ってみた
        /// </summary>
        TriedToSing,

        /// <summary>
        /// 描いてみた
        /// </summary>
        TriedToDraw,

        /// <summary>
        /// 踊ってみた
        /// </summary>
        TriedDancing,

        /// <summary>
        /// 教養
        /// </summary>
        Course,

        /// <summary>
        /// ゲーム
        /// </summary>
        Game,

        /// <summary>
        /// 動画紹介
        /// </summary>
        VideoIntrodaction,

        /// <summary>
        /// This member has no explicit number, like the rest of this enum. Values follow
        /// declaration order, so inserting or reordering members shifts R18 and every later value,
        /// which breaks any stored or compared integer.
        /// </summary>
        R18
    }

    /// <summary>
    /// ジャンル | 小カテゴリ
    /// </summary>
    public enum SecondaryCategory
    {
        /// <summary>
        /// なし
        /// </summary>
        None,

        /// <summary>
        /// 外出配信
        /// </summary>
        OutFace,

        /// <summary>
        /// アサルト待機
        /// </summary>
        AssaultWait,

        /// <summary>
        /// クルーズ待機
        /// </summary>
        CruiseWait
    }
}
