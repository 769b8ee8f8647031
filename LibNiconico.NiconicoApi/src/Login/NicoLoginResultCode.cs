using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Login
{
    /// <summary>
    /// ログインの結果を表します。
    /// </summary>
    enum NicoLoginResultCode
    {
        /// <summary>
        /// ログインに成功しました。
        /// </summary>
        Succeed,

        /// <summary>
        /// ログインに失敗しました。
        /// </summary>
        Failed
    }
}
