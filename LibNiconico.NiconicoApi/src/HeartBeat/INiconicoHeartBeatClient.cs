using System;

namespace LibNiconico.NiconicoApi.HeartBeat
{
    /// <summary>
    /// heartbeat 受信イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NiconicoHeartBeatReceivedHandler(NicoHaertBeatReceivedEventArgs args);

    /// <summary>
    /// ニコニコ動画の heartbeat を提供する機能を表します。
    /// </summary>
    public interface INiconicoHeartBeatClient : IDisposable
    {
        /// <summary>
        /// ユーザー通知を受信した場合のイベントを表します。
        /// </summary>
        event NiconicoHeartBeatReceivedHandler Received;

        /// <summary>
        /// ニコニコ動画の heartbeat の受信間隔を表す <see cref="TimeSpan"/> 構造体を取得または設定します。
        /// </summary>
        TimeSpan ReceiveTimeSpan { get; set; }

        /// <summary>
        /// ポーリングを開始します。
        /// </summary>
        void Start();

        /// <summary>
        /// ポーリングを終了します。
        /// </summary>
        void Stop();
    }
}
