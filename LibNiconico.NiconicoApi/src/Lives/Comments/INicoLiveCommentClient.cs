using System;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Lives.WayBackKey;
using LibNiconico.NiconicoApi.HeartBeat;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoLiveThreadCommentHandler(NicoLiveCommentClientThreadCommentEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoLiveChatResultCommentHandler(NicoLiveCommentClientChatResultCommentEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoLiveChatCommentHandler(NicoLiveCommentClientChatCommentEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoLiveCloseHandler(NicoLiveCommentClientCloseEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoLiveReadExceptionHandler(NicoLiveReadExceptionEventArgs args);

    /// <summary>
    /// ニコニコ動画の生放送に接続し、コメントの送受信を提供する機能を表します。
    /// </summary>
    public interface INicoLiveCommentClient : IDisposable
    {
        /// <summary>
        /// 接続しているかを取得します。
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// コメント送信の準備が整っているかを取得します。
        /// </summary>
        bool IsSendAble { get; }

        /// <summary>
        /// コメント送信に使用する接続情報を取得します。
        /// </summary>
        NicoLiveCommentConnectionInfo ConnectionInfo { get; }

        /// <summary>
        /// KeepAlive を送信する間隔を表す <see cref="TimeSpan"/> 構造体を取得または設定します。
        /// この値が <see cref="TimeSpan.Zero"/> である場合、送信は行われません。
        /// </summary>
        TimeSpan KeepAliveTimeSpan { get; set; }
       
        /// <summary>
        /// 接続が完了して、初期化を終え、通常の通信ができるようになったときに発生します。
        /// </summary>
        event NicoLiveThreadCommentHandler ThreadReceived;

        /// <summary>
        /// コメント送信結果を受信したときに発生します。
        /// </summary>
        event NicoLiveChatResultCommentHandler ChatResultReceived;

        /// <summary>
        /// コメントを受信したときに発生します。
        /// </summary>
        event NicoLiveChatCommentHandler ChatReceived;

        /// <summary>
        /// 生放送から退室したときに発生します。
        /// </summary>
        event NicoLiveCloseHandler Closed;

        /// <summary>
        /// 受信中に例外が発生した場合に発生します。
        /// </summary>
        event NicoLiveReadExceptionHandler ReadException;

        /// <summary>
        /// heartbeat 配信を受信するクライアントを取得します。
        /// </summary>
        INiconicoHeartBeatClient HeartBeatClient { get; }

        /// <summary>
        /// 生放送への接続を開始します。
        /// </summary>
        Task ConnectAsync();


        /// <summary>
        /// 拡張接続情報を指定して生放送への接続を開始します。
        /// </summary>
        /// <param name="extendInfo">拡張接続情報</param>
        Task ConnectAsync(NicoLiveCommentConnectionExtendInfo extendInfo);

        /// <summary>
        /// NicoLiveOwnerChatComment のインスタンスを指定してオーナーコマンドを送信します。
        /// </summary>
        /// <param name="ownerComment">送信したいオーナーコマンド</param>
        /// <returns>非同期タスク</returns>
        Task<bool> SendOwnerChatCommentAsync(NicoLiveOwnerChatComment ownerComment);

        /// <summary>
        /// NicoLiveGetWayBackRequestQueryInfo のインスタンスを指定してwaybackkey取得リクエストを送信します。
        /// </summary>
        /// <param name="queryInfo">送信したいwaybackkey取得リクエスト</param>
        /// <returns>非同期タスク</returns>
        Task SendWayBackRequest(NicoLiveGetWayBackRequestQueryInfo queryInfo);

        /// <summary>
        /// NicoLiveSubmitChatComment のインスタンスを指定してコメントを送信します。
        /// </summary>
        /// <param name="submitChatComment">送信したいコメント</param>
        Task SendAsync(NicoLiveSubmitChatComment submitChatComment);
    }
}
