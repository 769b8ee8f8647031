namespace LibNiconico.NiconicoApi.Utils
{
    /// <summary>
    /// 自分が送信したコメントの結果
    /// </summary>
    public enum NicoChatResultStatusCode
    {
        /// <summary>
        /// 未設定
        /// </summary>
        None,

        /// <summary>
        /// 配信に成功
        /// </summary>
        Succeed,

        /// <summary>
        /// 配信に失敗
        /// </summary>
        Failed,

        /// <summary>
        /// thread間違い
        /// </summary>
        ThreadError,

        /// <summary>
        /// チケット間違い
        /// </summary>
        TicketError,

        /// <summary>
        /// PostKey間違い
        /// </summary>
        PostKeyError,

        /// <summary>
        /// ロックされています
        /// </summary>
        Locked,

        /// <summary>
        /// 未定義
        /// </summary>
        Undefined
    }
}
