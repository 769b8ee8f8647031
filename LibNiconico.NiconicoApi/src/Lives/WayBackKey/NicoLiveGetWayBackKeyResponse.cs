/*
 * Pulls the waybackkey value out of a parsed query-string response.
 */
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Lives.WayBackKey
{
    /// <summary>
    ///     WayBackKeyのレスポンスを表すクラスです。
    /// </summary>
    public sealed class NicoLiveGetWayBackKeyResponse
    {
        public string WayBackKey;

        private NicoLiveGetWayBackKeyResponse(QueryStrings queryStrings) {
            WayBackKey = "";
        }

        public static NicoLiveGetWayBackKeyResponse Parse(QueryStrings queryStrings) {
            // The constructor ignores its argument and sets an empty key; here the waybackkey
            // entry replaces it, or an empty string when the indexer yields null.
            return new NicoLiveGetWayBackKeyResponse(queryStrings) {
                WayBackKey = queryStrings["waybackkey"] ?? ""
            };
        }
    }
}
