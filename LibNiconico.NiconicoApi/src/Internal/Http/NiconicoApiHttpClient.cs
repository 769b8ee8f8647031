/*
 * Create returns a new instance typed as INiconicoHttpClient; the protected constructor lets
 * subclasses build on the type while other code obtains instances only through Create.
 */
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal.Http
{
    /// <summary>
    /// ログインなしで使えるニコニコAPIを扱うクラス
    /// </summary>
    internal class NiconicoApiHttpClient : NiconicoHttpClient
    {
        /// <summary>
        /// 作成プロシージャ
        /// </summary>
        protected NiconicoApiHttpClient()
            : base()
        {
        }

        /// <summary>
        /// インスタンス化
        /// </summary>
        /// <param name="createInfo">作成情報</param>
        /// <returns>HTTP通信クライアント</returns>
        internal static INiconicoHttpClient Create(NiconicoApiInfoGetCreateInfo createInfo)
        {
            return new NiconicoApiHttpClient();
        }
    }
}
