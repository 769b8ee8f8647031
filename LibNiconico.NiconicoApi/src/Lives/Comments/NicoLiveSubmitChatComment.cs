/*
 * Chat comment to submit, adding a settable Name to the inherited XML-socket submission fields.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     チャットコメントを投稿するためのクラスです。
    /// </summary>
    public sealed class NicoLiveSubmitChatComment : NicoXmlSocketSubmitChatComment
    {
        public string Name { get; set; }
    }
}
