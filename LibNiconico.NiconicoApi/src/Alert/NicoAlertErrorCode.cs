using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
    /// <summary>
    /// アラートAPI アカウントエラーコードを提供します。
    /// </summary>
    public enum NicoAlertErrorCode
    {
        /// <summary>
        /// エラー無し
        /// </summary>
        None,

        /// <summary>
        /// 入力されたメールアドレスもしくはパスワードでログインできません。
        /// </summary>
        InvalidMailOrPassword,

        /// <summary>
        /// 使用できないユーザー情報です。
        /// </summary>
        IncorrectAccountData,

        /// <summary>
        /// ニコニコ動画のサービスを利用する権限がありません。
        /// </summary>
        NotPermitted,

        /// <summary>
        /// 未定義
        /// </summary>
        Undefined
    }
}
