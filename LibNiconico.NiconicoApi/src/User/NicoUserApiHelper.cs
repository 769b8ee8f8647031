/*
 * Fetches a user's information through the thumbnail API. The public overload wraps the user ID in
 * a query object and delegates to the internal overload. That overload builds an HTML info getter
 * for the video site URL, using an HTTP client from the base class, sends the query and parses the
 * response content into a response object.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.User.Thumb;
using LibNiconico.NiconicoApi.Utils;
using System;
using System.Threading.Tasks;

namespace LibNiconico.NiconicoApi.User
{
    /// <summary>
    /// ニコニコユーザAPIのAPIヘルパ。
    /// </summary>
    public class NicoUserApiHelper : NicoApiHelperBase
    {
        /// <summary>
        /// Holds no state of its own; authentication and default creation info go straight to the
        /// base class.
        /// </summary>
        internal NicoUserApiHelper(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo defaultCreateInfo)
            : base(auth, defaultCreateInfo)
        {
            // Do noting.
        }

        /// <summary>
        /// サムネAPIでユーザの情報を取得する。
        /// </summary>
        /// 
        /// <param name="userId">
        /// 動画取得対象のユーザID。
        /// </param>
        /// 
        /// <returns>
        /// ユーザ情報取得レスポンスのラッパー情報。
        /// </returns>
        public async Task<NicoVideoGetThumbUserResponse> GetThumbUserAsync(string userId)
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            return await this.GetThumbUserAsync(
                new NicoVideoGetThumbUserQueryInfo(userId)).ConfigureAwait(false);
        }

        /// <summary>
        /// サムネAPIでユーザの情報を取得する。
        /// </summary>
        /// 
        /// <param name="queryInfo">
        /// ユーザ情報取得リクエストに必要なクエリ情報のラッパー情報。
        /// </param>
        /// 
        /// <returns>
        /// ユーザ情報取得レスポンスのラッパー情報。
        /// </returns>
        internal async Task<NicoVideoGetThumbUserResponse> GetThumbUserAsync(NicoVideoGetThumbUserQueryInfo queryInfo)
        {
            // A new getter is created for each call and disposed when the block exits, including
            // when the request or the parsing throws.
            using (var helper = new NiconicoInfoGetApiHtmlImpl(Videos.Constant.NicoVideoConstant.NICOVIDEO_URL, this.CreateMostLoginApiHttpClient()))
            {
                var response = await helper.GetAsync(queryInfo).ConfigureAwait(false);
                // Parsing runs inside the using block so the response is read before the getter is
                // disposed.
                return NicoVideoGetThumbUserResponse.Parse(response.Content);
            }
        }
    }
}
