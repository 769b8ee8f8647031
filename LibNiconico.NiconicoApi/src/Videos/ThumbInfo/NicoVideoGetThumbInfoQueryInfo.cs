/*
 * Describes a getthumbinfo request for one video: the video ID is appended to a fixed path and the
 * query part stays empty.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Videos.ThumbInfo
{
    /// <summary>
    /// /api/getthumbinfo/{videoId} の動画情報取得リクエスト情報を提供します。
    /// </summary>
    public sealed class NicoVideoGetThumbInfoQueryInfo : NicoUrlAble
    {
        /// <summary>
        /// 動画IDを取得または設定します。
        /// </summary>
        public string VideoId { get; set; }

        /// <summary>
        /// <see cref="LibNiconico.NiconicoApi.Videos.ThumbInfo.NicoVideoGetThumbInfoQueryInfo"/> クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="videoId"></param>
        public NicoVideoGetThumbInfoQueryInfo(string videoId)
        {
            VideoId = videoId;
        }

        internal override string AsPath()
        {
            // VideoId "sm9" yields "api/getthumbinfo/sm9"; the ID is concatenated unescaped, and a
            // null ID yields "api/getthumbinfo/".
            return "api/getthumbinfo/" + VideoId;
        }

        internal override string AsQuery()
        {
            return "";
        }
    }
}
