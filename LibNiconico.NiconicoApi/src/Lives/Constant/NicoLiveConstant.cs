/*
 * Holds the live site's host names, the live id pattern and http base URIs that are built from
 * those hosts on first read.
 */
using System;

namespace LibNiconico.NiconicoApi.Lives.Constant
{
    internal static class NicoLiveConstant
    {
        internal const string HOSTNAME = "live.nicovideo.jp";
        internal const string OW_HOSTNAME = "ow.live.nicovideo.jp";
        internal const string WATCH_HOSTNAME = "live.nicovideo.jp";

        /// <summary>
        /// Regular-expression pattern for ids such as lv12345; it has no anchors.
        /// </summary>
        internal const string LIVE_ID_FORMAT = "lv[0-9]+";

        private static Uri watch_nicolive_url;

        internal static Uri WATCH_NICOLIVE_URL {
            get {
                // Built on first read and then cached. HOSTNAME and WATCH_HOSTNAME hold the same
                // value, so this and NICOLIVE_URL are equal URIs that are cached separately.
                return watch_nicolive_url ?? (watch_nicolive_url = new UriBuilder("http", WATCH_HOSTNAME).Uri);
            }
        }

        private static Uri ow_nicolive_url;

        internal static Uri OW_NICOLIVE_URL {
            get {
                return ow_nicolive_url ?? (ow_nicolive_url = new UriBuilder("http", OW_HOSTNAME).Uri);
            }
        }

        private static Uri nicolive_url;

        internal static Uri NICOLIVE_URL {
            get {
                return nicolive_url ?? (nicolive_url = new UriBuilder("http", HOSTNAME).Uri);
            }
        }
    }
}
