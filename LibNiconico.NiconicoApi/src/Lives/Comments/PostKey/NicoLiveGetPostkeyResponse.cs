/*
 * Turns a parsed query-string response into a post key.
 */
using System.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Lives.Comments.PostKey
{
    /// <summary>
    ///     ニコ生の投稿キーのレスポンスを表すクラスです。
    /// </summary>
    public sealed class NicoLiveGetPostkeyResponse
    {
        private NicoLiveGetPostkeyResponse(QueryStrings querys) {}

        public string PostKey { get; internal set; }

        internal static NicoLiveGetPostkeyResponse Parse(QueryStrings querys) {
            // Takes the value of the first pair whose key is exactly postkey; if there is none, or
            // its value is null, PostKey becomes an empty string.
            return new NicoLiveGetPostkeyResponse(querys) {
                PostKey = querys.Where(query => query.Key == "postkey").Select(query => query.Value).FirstOrDefault() ?? ""
            };
        }
    }
}
