/*
 * Event data for a received thread message that is not a chat tag, paired with the client that
 * raised it.
 */
namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     スレッド(chatタグ以外)受信イベントのEventArgsクラスです。
    /// </summary>
    public sealed class NicoLiveCommentClientThreadCommentEventArgs : NicoLiveCommentClientEventArgsBase
    {
        internal NicoLiveCommentClientThreadCommentEventArgs(INicoLiveCommentClient client, NicoLiveThreadComment threadComment)
            : base(client) {
            // Stored as given, with no null check.
            ThreadComment = threadComment;
        }

        public NicoLiveThreadComment ThreadComment { get; private set; }
    }
}
