using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Mylist
{
    /// <summary>
    /// マイリストに動画登録した際の結果を表します。
    /// </summary>
    public enum NicoMylistAddResultCode
    {
        /// <summary>
        /// 未設定
        /// </summary>
        None,

        /// <summary>
        /// 成功
        /// </summary>
        Succeed,

        /// <summary>
        /// 失敗
        /// </summary>
        Fail,

        /// <summary>
        /// 取り消し
        /// </summary>
        Canceld,

        /// <summary>
        /// 未定義
        /// </summary>
        Undefined
    }
}
