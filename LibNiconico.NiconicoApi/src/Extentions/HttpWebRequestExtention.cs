/*
 * Turns HttpWebRequest's Begin/End response and request-stream calls into awaitable tasks and maps
 * their failures onto NicoApiException. An HTTP error status does not count as a failure: its
 * response is returned like a success, so callers can read the status and body.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace LibNiconico.NiconicoApi.Extentions
{
    /// <summary>
    /// HttpWebRequest拡張メソッド
    /// </summary>
    public static class HttpWebRequestExtention
    {
        /// 

        /// 非同期に応答を受け取る
        /// 
        /// webリクエスト
        /// WebResponse
        public static async Task<HttpWebResponse> GetResponseAsync(this HttpWebRequest req)
        {
            try
            {
                // FromAsync wraps the Begin/End pair in a Task, and ConfigureAwait(false) lets the
                // rest of the method run on any thread instead of the caller's context.
                return (HttpWebResponse)await Task.Factory.FromAsync<WebResponse>(req.BeginGetResponse, req.EndGetResponse, null).ConfigureAwait(false);
            }
            catch (TaskCanceledException ex)
            {
                // Cancellation is passed on as a TaskCanceledException rather than turned into a
                // connect-failed exception.
                throw ex;
            }
            catch (Exception ex)
            {
                // The awaited failure may arrive as the WebException itself or wrapped in another
                // exception, so both are checked.
                var webException = ex as WebException ?? ex.InnerException as WebException;
                if (webException != null)
                {
                    // ProtocolError means the server answered with an error status such as 404, so
                    // its response becomes the result.
                    if (webException.Status == WebExceptionStatus.ProtocolError)
                    {
                        return (HttpWebResponse)webException.Response;
                    }
                }
                // Every other failure, such as a failed name lookup or a timeout, becomes a
                // connect-failed NicoApiException that carries the original exception.
                throw LibNiconico.NiconicoApi.Exceptions.NicoApiException.CreateConnectFailedException(ex);
            }
        }

        /// 

        /// 非同期にリクエストストリームを開く
        /// 
        /// webリクエスト
        /// リクエストストリーム
        public static async Task<Stream> GetRequestStreamAsync(this HttpWebRequest req)
        {
            try
            {
                return await Task.Factory.FromAsync<Stream>(req.BeginGetRequestStream, req.EndGetRequestStream, null).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw LibNiconico.NiconicoApi.Exceptions.NicoApiException.CreateLoadFailedException(ex);
            }
        }
    }
}
