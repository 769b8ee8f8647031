/*
 * Copies host, port and thread from a message-server record into the base socket connection
 * settings; version and res_from come separately, from the extended info at connect time.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
    /// <summary>
    /// アラートサーバーとの接続に必要な情報です。
    /// </summary>
    internal sealed class NiconicoAlertConnectionInfo : NicoXmlSocketCommentConnectionInfo
    {
        internal NiconicoAlertConnectionInfo(NicoAlertMessageServer messageServer)
        {
            Host = messageServer.Addr;
            Port = messageServer.Port;
            Thread = messageServer.Thread;
        }
    }
}
