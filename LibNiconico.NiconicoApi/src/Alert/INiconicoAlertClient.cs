using System;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
    /// <summary>
    /// アラート通知受信イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void ReceiveNicoAlertNotificationMessageHandler(NicoAlertNotificationMessageReceiveArgs args);

    /// <summary>
    /// ニコレポ アラート配信を提供する機能を表します。
    /// </summary>
    public interface INiconicoAlertClient : IDisposable
    {
        /// <summary>
        /// アラート通知受信イベントを表します。
        /// </summary>
        event ReceiveNicoAlertNotificationMessageHandler Received;

        /// <summary>
        /// 接続を開始します。
        /// </summary>
        Task ConnectAsync();

        /// <summary>
        /// 接続に成功しているかを取得します。
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// 接続を閉じます。
        /// </summary>
        void Close();
    }
}
