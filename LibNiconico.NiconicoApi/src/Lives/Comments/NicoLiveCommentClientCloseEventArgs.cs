/*
 * Event data for a closed connection, carrying the raising client, the exception involved and a
 * reason text.
 */
using System;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     接続が閉じたことをを知らせるイベントのEventArgsです。
    /// </summary>
    public sealed class NicoLiveCommentClientCloseEventArgs : NicoLiveCommentClientEventArgsBase
    {
        internal NicoLiveCommentClientCloseEventArgs(INicoLiveCommentClient client, Exception e, string reason)
            : base(client) {
            // Neither value is checked, so either may arrive as null and handlers should check.
            Exception = e;
            Reason = reason;
        }

        public Exception Exception { get; private set; }

        public string Reason { get; private set; }
    }
}
