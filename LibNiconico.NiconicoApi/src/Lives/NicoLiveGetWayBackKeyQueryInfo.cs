/*
 * Describes the request for a waybackkey: the path is api/getwaybackkey, and the query carries
 * thread, lang and locale.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Lives.Constant;

namespace LibNiconico.NiconicoApi.Lives
{
    /// <summary>
    ///     WayBackKeyを取得するためのクエリのクラスです。
    /// </summary>
    internal sealed class NicoLiveGetWayBackKeyQueryInfo : NicoUrlAble
    {
        internal string Thread { get; set; }
        internal string Lang { get; set; }
        internal string Locale { get; set; }

        /// <summary>
        /// Defaults lang to ja-jp and locale to GLOBAL.
        /// </summary>
        internal NicoLiveGetWayBackKeyQueryInfo(string thread)
            : this(thread, "ja-jp", "GLOBAL") {}

        internal NicoLiveGetWayBackKeyQueryInfo(string thread, string lang, string locale) {
            Thread = thread;
            Lang = lang;
            Locale = locale;
        }

        internal override string AsPath() {
            return "api/getwaybackkey";
        }

        internal override string AsQuery() {
            // Values are inserted as they are, without escaping; thread 1000 with the defaults
            // gives thread=1000&lang=ja-jp&locale=GLOBAL.
            return string.Format("thread={0}&lang={1}&locale={2}", Thread, Lang, Locale);
        }
    }
}
