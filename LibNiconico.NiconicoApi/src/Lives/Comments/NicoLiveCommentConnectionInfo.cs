/*
 * Gathers what a comment-server connection needs from a fetched player status: the message
 * server's host, port and thread, stream and user details, and an optional comment history. Create
 * is the only way to build one, because the constructor is private; it copies player-status fields
 * into these properties and into the ones inherited from the shared XML-socket connection info.
 * The setters declared here are internal except History, so outside code can read these values but
 * can only replace the history.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Lives.WatchPage;
using LibNiconico.NiconicoApi.PlayerStatus;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     コメントサーバーとの接続に必要な情報です。<para></para>
    /// </summary>
    public sealed class NicoLiveCommentConnectionInfo : NicoXmlSocketCommentConnectionInfo
    {
        public bool IsOwner { get; internal set; }

        public string DefaultCommunity { get; internal set;}

        public string Id { get; internal set; }

        public string LiveId { get; internal set; }

        /// <summary>
        /// コメント履歴です。<para></para>
        /// コメント履歴が設定されている場合にこの情報に基づき、コメントが開始されます。
        /// </summary>
        public NicoLiveHistory History { get; set; }

        public bool IsPremium { get; internal set; }

        /// <summary>
        /// The private constructor forces callers through Create; History stays null unless Create
        /// is given one or it is set afterwards.
        /// </summary>
        private NicoLiveCommentConnectionInfo() {
            IsOwner = false;
            DefaultCommunity = "";
            History = null;
        }

        internal static NicoLiveCommentConnectionInfo Create(NicoPlayerStatus playerStatus, NicoLiveHistory history) {
            // The object initializer runs after the private constructor, so it replaces that
            // constructor's IsOwner and DefaultCommunity defaults. Id and LiveId both take the
            // stream id, and the message server's thread number is stored as a string.
            return new NicoLiveCommentConnectionInfo {
                DefaultCommunity = playerStatus.Stream.DefaultCommunity,
                Host = playerStatus.Ms.Addr,
                Id = playerStatus.Stream.Id,
                IsOwner = playerStatus.Stream.IsOwner,
                Port = playerStatus.Ms.Port,
                Thread = playerStatus.Ms.Thread.ToString(),
                OpenTime = playerStatus.Stream.OpenTime,
                EndTime = playerStatus.Stream.EndTime,
                UserDomain = playerStatus.User.UserDomain,
                UserId = playerStatus.User.UserId,
                Locale = playerStatus.User.UserDomain,
                Langage = playerStatus.User.UserLanguage,
                LiveId = playerStatus.Stream.Id,
                IsPremium = playerStatus.User.IsPremium,
                History = history
            };
        }
    }
}
