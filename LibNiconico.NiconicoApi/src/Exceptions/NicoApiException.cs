/*
 * Gives the API one sealed exception type whose static factories pair a preset Japanese message
 * with, for HTTP, connection, response-loading and XML-parse failures, the exception that caused
 * them.
 */
using System;

namespace LibNiconico.NiconicoApi.Exceptions
{
    //APIで投げられる例外
    public sealed class NicoApiException : Exception
    {
        /// <summary>
        /// Holds only a message; the not-logged-in and already-logged-in factories use this form
        /// because they have no underlying cause.
        /// </summary>
        public NicoApiException(string message)
            : base(message)
        {

        }
        /// <summary>
        /// Keeps the causing exception as InnerException so the original error stays reachable.
        /// </summary>
        public NicoApiException(string message, Exception internalException)
            : base(message, internalException)
        {
        }

        //未ログイン
        public static NicoApiException CreateNotLoginException()
        {
            return new NicoApiException("認証情報が設定されていないのにAPIを利用しようとしました");
        }

        //Http関連の例外
        public static NicoApiException CreateHttpException(Exception e)
        {
            return new NicoApiException("Http通信中に何らかの障害が発生したか、もしくはサーバー接続に失敗しました", e);
        }

        //サーバーへの接続に失敗した
        public static NicoApiException CreateConnectFailedException(Exception e)
        {
            return new NicoApiException("サーバーへの接続に失敗しました", e);
        }

        //レスポンスの読み込みに失敗した
        public static NicoApiException CreateLoadFailedException(Exception e)
        {
            return new NicoApiException("レスポンスの読み込みに失敗しました", e);
        }

        //既にログインしているのに再度ログインしようとした
        public static NicoApiException CreateLoggedException()
        {
            return new NicoApiException("すでにニコニコにログインしています");
        }

        //XMLの要素パースの失敗
        public static NicoApiException CreateXmlParseException(string name, Exception internalException)
        {
            // The element name fills the {0} placeholder, so the message names the element that
            // failed.
            return new NicoApiException(String.Format("要素:{0}の取得に失敗しました", name), internalException);
        }
    }
}
