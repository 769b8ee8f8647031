using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     コメントサーバーとの接続に必要な拡張情報です。<para></para>
    ///     NicoLiveCommentConnectionInfoを参照してください。
    /// </summary>
    public sealed class NicoLiveCommentConnectionExtendInfo : NicoXmlSocketCommentConnectionExtendInfo {}
}
