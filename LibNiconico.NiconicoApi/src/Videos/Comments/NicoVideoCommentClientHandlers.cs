using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.Net.Http;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.Utils;
using LibNiconico.NiconicoApi.Utils;
using LibNiconico.NiconicoApi.Sgml;
using LibNiconico.NiconicoApi.HeartBeat;
using LibNiconico.Utils.XmlParseHelpers;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoVideoCommentClientThreadCommentHandler(NicoVideoCommentClientThreadCommentEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoVideoCommentClientChatResultHandler(NicoVideoCommentClienChatResultEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoVideoCommentClientChatHandler(NicoVideoCommentClientChatEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoVideoCommentClientViewCounterHandler(NicoVideoCommentClientViewCounterEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoVideoCommentClientReadExceptionHandler(NicoVideoCommentClientReadExceptionEventArgs args);

    /// <summary>
    /// 各イベントのデリゲートを表します。
    /// </summary>
    /// <param name="args">イベント引数</param>
    public delegate void NicoVideoCommentClientCloseHandler(NicoVideoCommentClientCloseEventArgs args);
}
