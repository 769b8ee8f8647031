/*
 * Common base for the comment client's event data, exposing the raising client read-only as
 * Client.
 */
using System;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     NicoLiveCommentクライアントイベントソースの基底クラスです。
    /// </summary>
    public abstract class NicoLiveCommentClientEventArgsBase : EventArgs
    {
        /// <summary>
        /// This is the only constructor and it is internal, so each subclass must come from this
        /// assembly and pass a client.
        /// </summary>
        internal NicoLiveCommentClientEventArgsBase(INicoLiveCommentClient client) {
            Client = client;
        }
        
        public INicoLiveCommentClient Client { get; private set; }
    }
}
