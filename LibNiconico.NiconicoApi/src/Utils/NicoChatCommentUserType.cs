namespace LibNiconico.NiconicoApi.Utils
{
    /// <summary>
    /// NicoChatComment で利用可能なユーザー種別
    /// </summary>
    public enum NicoChatCommentUserType
    {
        /// <summary>
        /// 未設定
        /// </summary>
        None,

        /// <summary>
        /// 一般会員
        /// </summary>
        General,

        /// <summary>
        /// プレミアム会員
        /// </summary>
        Premium,

        /// <summary>
        /// アラート
        /// </summary>
        Alert,

        /// <summary>
        /// 生主
        /// </summary>
        Owner,

        /// <summary>
        /// マネージャー
        /// </summary>
        Manager,

        /// <summary>
        /// 未定義
        /// </summary>
        Undefined
    }
}
