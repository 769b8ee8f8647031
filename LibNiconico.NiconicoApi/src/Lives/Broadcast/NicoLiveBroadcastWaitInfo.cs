using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;


namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// GET : http://live.nicovideo.jp/api/getwaitinfo?v={0} の状態を表します。
    /// </summary>
    public enum NicoLiveBroadcastWaitInfoCurrentStatus
    {
        /// <summary>
        /// 無し
        /// </summary>
        None,

        /// <summary>
        /// オンエア中
        /// </summary>
        Onair,

        /// <summary>
        /// 放送開始後に放送を終了した
        /// </summary>
        Closed,

        /// <summary>
        /// 未定義
        /// </summary>
        Undefined
    }

    /// <summary>
    /// GET : http://live.nicovideo.jp/api/getwaitinfo?v={0} の放送可否状態を表します。
    /// </summary>
    public enum NicoLiveBroadcastWaitInfoStreamStatus
    {
        /// <summary>
        /// 無し
        /// </summary>
        None,

        /// <summary>
        /// 放送開始準備中
        /// </summary>
        Waiting,

        /// <summary>
        /// 不明
        /// </summary>
        Unknown,

        /// <summary>
        /// 放送開始可能
        /// </summary>
        StartPossible,

        /// <summary>
        /// 未定義
        /// </summary>
        Undefined
    }
}
