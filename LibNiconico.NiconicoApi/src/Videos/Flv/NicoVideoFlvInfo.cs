/*
 * Converts a getflv key-value response into the server Uri, the thread ID and the video URL.
 */
using System;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Flv
{
    public sealed class NicoVideoFlvInfo
    {
        private NicoVideoFlvInfo()
        {

        }

        public Uri Ms { get; private set; }
        public string ThreadId { get; private set; }
        public Uri Url { get; private set; }
        static internal NicoVideoFlvInfo Parse(QueryStrings query)
        {
            NicoVideoFlvInfo result = new NicoVideoFlvInfo();
            string ms = query["ms"];
            // A null "ms" value gives a null Ms. A value that is not an absolute URI makes the Uri
            // constructor throw UriFormatException, and Parse does not catch it.
            result.Ms = ms != null ? new Uri(ms) : null;
            string url = query["url"];
            result.Url = url != null ? new Uri(url) : null;
            result.ThreadId = query["thread_id"] ?? "";
            return result;
        }
    }
}
