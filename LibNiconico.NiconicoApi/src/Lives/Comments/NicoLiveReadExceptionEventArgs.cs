/*
 * Event data that reports an exception raised while reading, together with the client that raised
 * the event.
 */
using System;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    public sealed class NicoLiveReadExceptionEventArgs : NicoLiveCommentClientEventArgsBase
    {
        internal NicoLiveReadExceptionEventArgs(INicoLiveCommentClient client, Exception e)
            : base(client) {
            Exception = e;
        }

        public Exception Exception { get; internal set; }
    }
}
