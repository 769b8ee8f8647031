/*
 * Base for the API helper classes: it keeps the login state and default connection settings given
 * at construction and builds a new HTTP client from them on each call. The two factories differ
 * only in whether Auth is passed along.
 */
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal
{
    /// 

    /// ニコニコAPIヘルパークラスのベースクラス
    /// NiconicoAuthの所得と標準の通信クライアントの作成を行う
    /// 
    public abstract class NicoApiHelperBase
    {
        /// 

        /// コンストラクタ
        /// 
        /// ログイン状態
        /// デフォルトのHTTP通信作成情報
        internal NicoApiHelperBase(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo defaultCreateInfo)
        {
            this.Auth = auth;
            this.DefaultCreateInfo = defaultCreateInfo;
        }

        /// 

        /// 認証情報
        /// 
        internal NiconicoAuth Auth { get; private set; }

        /// 

        /// HTTP通信クライアントの作成情報
        /// 
        internal NiconicoApiInfoGetCreateInfo DefaultCreateInfo { get; private set; }

        /// 

        /// ログインしない状態でAPIにアクセスするためのHTTP通信クライアント
        /// 
        /// HTTP通信クライアント
        internal INiconicoHttpClient CreateNotLoginApiHttpClient()
        {
            // Auth is not passed, so requests from this client carry no login.
            return NiconicoHttpClient.CreateNiconicoApi(DefaultCreateInfo);
        }

        /// 

        /// ほとんどの場合でログインしている状態でAPIにアクセスするためのHTTP通信クライアント
        /// 
        /// HTTP通信クライアント
        internal INiconicoHttpClient CreateMostLoginApiHttpClient()
        {
            // Passes Auth with the same settings; each call returns a new client, so requests do
            // not share one.
            return NiconicoHttpClient.CreateNiconicoApi(Auth, DefaultCreateInfo);
        }

    }
}
