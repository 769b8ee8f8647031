/*
 * Adds nothing to NiconicoHttpClient: the constructor is private, so Create is the only way to
 * obtain one, and it hands the instance out as INiconicoHttpClient.
 */
namespace LibNiconico.NiconicoApi.Internal.Http
{
    /// <summary>
    /// ニコニコアラートAPIを扱うクラス
    /// </summary>
    internal sealed class NiconicoAlertApiHttpClient : NiconicoHttpClient
    {
        /// <summary>
        /// 作成プロシージャ
        /// </summary>
        private NiconicoAlertApiHttpClient()
            : base()
        {
        }

        /// <summary>
        /// インスタンス化
        /// </summary>
        /// <returns>HTTP通信クライアント</returns>
        internal static INiconicoHttpClient Create()
        {
            return new NiconicoAlertApiHttpClient();
        }
    }
}
