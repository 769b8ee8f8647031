/*
 * Event data that delivers the result of submitting a chat comment, paired with the client that
 * raised the event.
 */
namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     スレッド投稿結果イベントのEventArgsクラスです。
    /// </summary>
    public sealed class NicoLiveCommentClientChatResultCommentEventArgs : NicoLiveCommentClientEventArgsBase
    {
        internal NicoLiveCommentClientChatResultCommentEventArgs(INicoLiveCommentClient client, NicoLiveChatResultComment chatResult)
            : base(client) {
            // Stored as given; a null result is not rejected.
            ChatResult = chatResult;
        }

        public NicoLiveChatResultComment ChatResult { get; private set; }
    }
}
