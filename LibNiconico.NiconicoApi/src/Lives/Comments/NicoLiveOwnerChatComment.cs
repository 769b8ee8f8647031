/*
 * Holds a broadcaster's comment to post: body text, a list of mail options and an anonymity flag.
 */
using System.Collections.Generic;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     部屋運営者のコメント投稿に用いられます。<para />
    ///     このクラスの詳細情報は以下のリンクを参照してください。<para />
    ///     http://dic.nicovideo.jp/a/%E5%A4%AA%E5%AD%97%E3%83%BB%E3%82%A2%E3%83%8E%E3%83%8B%E3%83%A2%E3%81%8B%E3%82%89%E3%81%AE%E6%8A%95%E7%A8%BF
    /// </summary>
    public sealed class NicoLiveOwnerChatComment
    {
        public string Body { get; set; }

        public ICollection<string> Mails { get; private set; }

        public bool IsAnonymous { get; set; }

        /// <summary>
        /// Starts with an empty body, an empty Mails list that callers fill in place since it
        /// cannot be replaced, and anonymous posting turned on.
        /// </summary>
        public NicoLiveOwnerChatComment() {
            Body = "";
            Mails = new List<string>();
            IsAnonymous = true;
        }
    }
}
