/*
 * Holds the host, port, thread ID, open and end times and user and locale strings for connecting
 * to an XmlSocket comment server; the setters are internal, so values are set inside the assembly
 * and only read by callers.
 */
using System;

namespace LibNiconico.NiconicoApi.Internal
{
    /// <summary>
    /// XmlSocketコメントサーバーとの接続に必要な情報です。
    /// </summary>
    public class NicoXmlSocketCommentConnectionInfo
    {
        /// <summary>
        /// コメントサーバーのホスト
        /// </summary>
        public string Host { get; internal set; }

        /// <summary>
        /// コメントサーバーのポート
        /// </summary>
        public int Port { get; internal set; }

        /// <summary>
        /// スレッドID
        /// </summary>
        public string Thread { get; internal set; }

        /// <summary>
        /// 開場時間
        /// </summary>
        public DateTime OpenTime { get; internal set; }

        /// <summary>
        /// 終了時間
        /// </summary>
        public DateTime EndTime { get; internal set; }

        /// <summary>
        /// This string and the three below stay null until the library assigns them, so readers
        /// should expect null for any value left unset.
        /// </summary>
        public string UserDomain { get; internal set; }

        public string UserId { get; internal set; }

        public string Locale { get; internal set; }

        public string Langage { get; internal set; }
    }
}
