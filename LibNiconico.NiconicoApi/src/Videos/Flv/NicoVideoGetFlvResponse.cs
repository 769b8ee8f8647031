/*
 * Wraps the getflv response; all field extraction is done by NicoVideoFlvInfo.Parse.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Flv
{
    /// <summary>
    /// ニコニコ動画api/getflv/動画番号から戻されるレスポンスを含むクラスを表します。
    /// </summary>
    public sealed class NicoVideoGetFlvResponse
    {
        private NicoVideoGetFlvResponse(QueryStrings query)
        {

        }

        /// <summary>
        /// 取得したFlv情報を取得します。
        /// </summary>
        public NicoVideoFlvInfo FlvInfo { get; private set; }

        /// <summary>
        /// Flv情報の解析。
        /// </summary>
        static internal NicoVideoGetFlvResponse Parse(QueryStrings query)
        {

            // The constructor does not read the query, so FlvInfo gets its value only from this
            // initializer. Any exception from NicoVideoFlvInfo.Parse, such as one caused by a
            // malformed ms value, passes on to the caller.
            return new NicoVideoGetFlvResponse(query)
            {
                FlvInfo = NicoVideoFlvInfo.Parse(query),
            };
        }
    }
}
