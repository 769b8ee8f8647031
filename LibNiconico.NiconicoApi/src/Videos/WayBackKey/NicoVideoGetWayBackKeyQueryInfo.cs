/*
 * Builds the relative path and the query string for a request to the getwaybackkey API for one
 * comment thread. The one-argument constructor chains to the two-argument one with a language ID
 * of 0. The NicoUrlAble overrides then return a fixed path and a query built from the two
 * properties.
 */
namespace LibNiconico.NiconicoApi.Videos.WayBackKey {
    using System;
    using LibNiconico.NiconicoApi.Extentions;
    using LibNiconico.NiconicoApi.Internal;
    /// <summary>
    /// <see cref="NicoUrlAble"/>の、WayBackKeyAPI実装。
    /// </summary>
    sealed class NicoVideoGetWayBackKeyQueryInfo : NicoUrlAble {
        /// <summary>
        /// スレッドID。
        /// </summary>
        internal string Thread { get; set; }

        /// <summary>
        /// 言語ID。
        /// </summary>
        /// <remarks>普通使うことはないと思う。</remarks>
        internal Int32 LangageId { get; set; }

        /// <summary>
        /// <see cref="NicoUrlAble"/>の、WayBackKeyAPIクエリクラスを初期化します。
        /// </summary>
        /// <param name="thread">スレッドID</param>
        internal NicoVideoGetWayBackKeyQueryInfo(string thread) : this(thread, 0) { }

        /// <summary>
        /// <see cref="NicoUrlAble"/>の、WayBackKeyAPIクエリクラスを初期化します。
        /// </summary>
        /// <param name="thread">スレッドID</param>
        /// <param name="langageId">言語Id</param>
        internal NicoVideoGetWayBackKeyQueryInfo(string thread, Int32 langageId) {
            this.Thread = thread;
            this.LangageId = langageId;
        }

        /// <summary>
        /// The path is relative, has no leading slash, and is the same for every instance; only the
        /// query differs.
        /// </summary>
        internal override String AsPath() { return "api/getwaybackkey"; }

        internal override String AsQuery() {
            var query = new QueryStrings();
            query.Add("thread", this.Thread);
            // The language ID is always sent, even at its default. For example, a query built with
            // the one-argument constructor for thread "123" carries language_id "0".
            query.Add("language_id", this.LangageId.ToString());
            return query.ToString();
        }
    }
}
