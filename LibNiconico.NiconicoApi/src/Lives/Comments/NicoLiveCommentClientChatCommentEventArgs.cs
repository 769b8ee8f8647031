/*
 * Event data for a batch of received chat comments, tied to the raising client through the base
 * class.
 */
using System.Collections.Generic;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     chat受信イベントのEventArgsクラスです。
    /// </summary>
    public sealed class NicoLiveCommentClientChatCommentEventArgs : NicoLiveCommentClientEventArgsBase
    {
        internal NicoLiveCommentClientChatCommentEventArgs(INicoLiveCommentClient client, ICollection<NicoLiveChatComment> chatComments)
            : base(client) {
            // Keeps the caller's collection reference itself, so later changes to that collection
            // show through here.
            ChatComments = chatComments;
        }

        public ICollection<NicoLiveChatComment> ChatComments { get; private set; }
    }
}
