/*
 * Wraps an HttpWebResponse so that response details such as ResponseUri can travel with parsed
 * content. The generic subclass adds a typed Content, and ConvertContent pairs new content with an
 * existing response without touching the HTTP data.
 */
using System;
using System.Net;

namespace LibNiconico.NiconicoApi.Internal.Http
{
    /// 

    /// ニコニコ動画HTTPレスポンスデータ
    /// 
    internal class NiconicoHttpResponse
    {
        private HttpWebResponse response;

        /// 

        /// コンストラクタ
        /// 
        /// 
        internal NiconicoHttpResponse(HttpWebResponse response)
        {
            this.response = response;
        }

        /// <summary>
        /// Both wrappers hold the same HttpWebResponse object as the source, so they report the
        /// same ResponseUri.
        /// </summary>
        internal NiconicoHttpResponse(NiconicoHttpResponse response)
            : this(response.response)
        {

        }

        /// 

        /// レスポンスデータを示すURI
        /// 
        internal Uri ResponseUri
        {
            get
            {
                // ResponseUri is the address that actually answered, which differs from the
                // request URL after a redirect.
                return response.ResponseUri;
            }
        }

        internal static NiconicoHttpResponse<T> ConvertContent<T>(T content, NiconicoHttpResponse response)
        {
            return new NiconicoHttpResponse<T>(content, response);
        }
    }

    class NiconicoHttpResponse<T> : NiconicoHttpResponse
    {
        internal NiconicoHttpResponse(T content, NiconicoHttpResponse response) : 
            base(response)
        {
            this.Content = content;
        }
        
        internal NiconicoHttpResponse(T content, HttpWebResponse response) : 
            base(response)
        {
            this.Content = content;
        }

        /// 

        /// コンテンツデータ
        /// 
        internal T Content { get; private set; }
    }
}
