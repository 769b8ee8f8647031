/*
 * Describes a request for one video's external thumbnail page: the path is built from the video ID
 * and no query string is added.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Videos.Thumb
{
    /// <summary>
    /// GET : http://ext.nicovideo.jp/thumb/{videoId}
    /// </summary>
    public sealed class NicoVideoGetThumbQueryInfo : NicoUrlAble
    {
        /// <summary>
        /// 動画IDを取得または設定します。
        /// </summary>
        public string VideoId { get; set; }

        /// <summary>
        /// <see cref="LibNiconico.NiconicoApi.Videos.Thumb.NicoVideoGetThumbQueryInfo"/> クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="videoId">動画ID</param>
        public NicoVideoGetThumbQueryInfo(string videoId)
        {
            VideoId = videoId;
        }

        internal override string AsPath()
        {
            // The ID is concatenated with no check or escaping, so VideoId "sm9" gives "thumb/sm9"
            // and a null VideoId gives "thumb/".
            return "thumb/" + VideoId;
        }

        internal override string AsQuery()
        {
            return "";
        }

    }
}
