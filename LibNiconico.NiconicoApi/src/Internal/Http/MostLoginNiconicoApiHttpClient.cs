/*
 * HTTP client for API calls that need a login. Create refuses to build one without a NiconicoAuth
 * that has credentials set, and BeforeRequest then adds that login's session cookie to the cookie
 * container for each request URL.
 */
using System;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal.Http
{
    /// 

    /// ほぼログインしないと使えないAPIを扱うクラス
    /// 
    internal sealed class MostLoginNiconicoApiHttpClient : NiconicoApiHttpClient
    {
        /// 

        /// 認証情報
        /// 
        private NiconicoAuth auth;

        /// 

        /// 作成プロシージャ
        /// 
        private MostLoginNiconicoApiHttpClient()
            : base()
        {
        }

        /// 

        /// リクエスト前処理
        /// URLからUserSessionがセットされた認証済みクッキーを自動追加する
        /// リクエスト時のみ適用
        /// 
        protected override void BeforeRequest(Uri url)
        {
            // This runs before each request, so the cookie is added for every URL the client
            // calls, not only the first.
            CookieContainer.Add(url, auth.UserSession);
        }


        /// 

        /// インスタンス化
        /// 
        /// 認証情報
        /// 作成情報
        /// HTTP通信クライアント
        internal static MostLoginNiconicoApiHttpClient Create(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo createInfo)
        {
            // A null auth and an auth without credentials are both rejected with a not-logged-in
            // NicoApiException.
            if (auth == null || !auth.IsSetAuth)
            {
                throw NicoApiException.CreateNotLoginException();
            }

            return new MostLoginNiconicoApiHttpClient()
            {
                auth = auth
            };
        }
    }
}
