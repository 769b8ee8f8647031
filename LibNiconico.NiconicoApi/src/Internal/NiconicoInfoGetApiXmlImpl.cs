/*
 * Sends a GET, or a URL-encoded POST, through an inherited stream method and loads the body into
 * an XDocument. Both paths pass that method as a delegate, along with their request object, to one
 * generic helper. The helper disposes the stream after loading. It wraps any failure in
 * NicoApiException, whether it comes from the request or from parsing the XML.
 */
using System;
using System.Xml.Linq;
using System.Threading.Tasks;
using System.IO;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Internal.Http;

namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API情報GET処理を担うクラスのXML実装
	/// </summary>
	internal class NiconicoInfoGetApiXmlImpl : NiconicoInfoGetApiImpl
	{
		#region コンストラクタ

		/// <summary>
		/// XML用コンストラクタ
		/// </summary>
		/// <param name="url">ベースURL</param>
		/// <param name="api">HTTP通信クライアント</param>
		internal NiconicoInfoGetApiXmlImpl(Uri url, INiconicoHttpClient api)
			: base(url, api)
		{
			return;
		}

		#endregion

		#region 内部メソッド

		/// <summary>
		/// GET実行
		/// </summary>
		/// <param name="urlAble">URL</param>
		/// <returns>得られたXML</returns>
		internal async Task<NiconicoHttpResponse<XDocument>> GetAsync(NicoUrlAble urlAble)
		{
			// The method group GetStreamAsync becomes the Func delegate, so T is inferred as
			// NicoUrlAble.
			return await getStreamAsyncInternal(this.GetStreamAsync, urlAble).ConfigureAwait(false);
		}

        /// <summary>
        /// POST実行
        /// </summary>
        /// <param name="postAble">POST情報</param>
        /// <returns>得られたXML</returns>
        internal async Task<NiconicoHttpResponse<XDocument>> PostAsync(NicoUrlEncodedPostAble postAble)
        {
            // Here T is inferred as NicoUrlEncodedPostAble from the argument, and the stream comes
            // from PostStreamAsyunc.
            return await getStreamAsyncInternal(this.PostStreamAsyunc, postAble).ConfigureAwait(false);
        }

		#endregion

        #region 内部メソッド

        /// <summary>
        /// ストリーム情報取得処理
        /// </summary>
        /// <param name="streamGetFunc">ストリーム情報取得時のデリゲート関数</param>
        /// <param name="urlAble">URL取得情報</param>
        /// <returns>取得情報を解析したXMLドキュメント</returns>
        private async Task<NiconicoHttpResponse<XDocument>> getStreamAsyncInternal<T>(Func<T, Task<NiconicoHttpResponse<Stream>>> streamGetFunc, T urlAble)
        {
            try
            {
                var result = await streamGetFunc(urlAble).ConfigureAwait(false);
                // The using block disposes the stream once XDocument.Load has read it all; the
                // returned response carries the XDocument instead of the stream.
                using (var stream = result.Content)
                {
                    return NiconicoHttpResponse.ConvertContent<XDocument>(XDocument.Load(stream), result);
                }
            }
            catch (Exception exc)
            {
                // Any exception is rethrown as NicoApiException with the same message and the
                // original as its inner exception. This covers a failed request and malformed XML,
                // and a NicoApiException raised inside gets wrapped again.
                throw new NicoApiException(exc.Message, exc);
            }
        }

        #endregion
    }
}
