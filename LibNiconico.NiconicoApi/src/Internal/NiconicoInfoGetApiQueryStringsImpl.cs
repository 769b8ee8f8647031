/*
 * Sends a GET, or a URL-encoded POST, through the inherited text methods. It parses the body as
 * query-string pairs and returns a response built from the parsed QueryStrings and the original
 * response. Both methods await with ConfigureAwait(false), so their continuations do not resume on
 * the caller's synchronization context.
 */
using System;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal.Http;

namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API情報GET処理を担うクラスのクエリストリング実装
	/// </summary>
	internal class NiconicoInfoGetApiQueryStringsImpl : NiconicoInfoGetApiImpl
	{
		#region コンストラクタ

		/// <summary>
		/// クエリパラメータ用コンストラクタ
		/// </summary>
		/// <param name="url">ベースURL</param>
		/// <param name="client">HTTP通信クライアント</param>
		internal NiconicoInfoGetApiQueryStringsImpl(Uri url, INiconicoHttpClient client)
			: base(url, client)
		{
			return;
		}

		#endregion

		#region 内部メソッド

        /// <summary>
        /// GET処理実行
        /// </summary>
        /// <param name="urlAble">参照情報</param>
        /// <returns>解析済クエリストリング</returns>
		protected internal async Task<NiconicoHttpResponse<QueryStrings>> GetAsync(NicoUrlAble urlAble)
		{
			// The inherited GetStringAsync returns a response whose Content is the raw text body,
			// and that text is what QueryStrings.Parse reads.
			var content = await this.GetStringAsync(urlAble).ConfigureAwait(false);
			return NiconicoHttpResponse.ConvertContent<QueryStrings>(QueryStrings.Parse(content.Content), content);
        }

        /// <summary>
        /// POST処理実行
        /// </summary>
        /// <param name="postAble">ポスト情報</param>
        /// <returns>解析済クエリストリング</returns>
        protected internal async Task<NiconicoHttpResponse<QueryStrings>> PostAsync(NicoUrlEncodedPostAble postAble)
        {
            // This is the same conversion as in GetAsync; only the request is sent through
            // PostStringAsync with the URL-encoded form.
            var content = await this.PostStringAsync(postAble).ConfigureAwait(false);
            return NiconicoHttpResponse.ConvertContent<QueryStrings>(QueryStrings.Parse(content.Content), content);
        }

		#endregion
	}
}
