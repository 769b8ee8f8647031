/*
 * Receives alert notifications over the XML socket protocol of the base class. ConnectAsync reuses
 * the connection info given to the constructor and joins with res_from 0. After that, the base
 * read loop passes each batch of parsed elements to OnReadChat, which turns every chat element
 * into a notification message and raises the batch as one Received event. Thread and chat_result
 * elements, close and read errors all land in empty handlers, so a disconnect raises nothing here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Alert
{
    /// <summary>
    /// アラートサーバーから放送開始の通知を受け取るクライアントです。
    /// </summary>
    internal sealed class NiconicoAlertClient : NicoXmlSocketCommentClient, INiconicoAlertClient
    {
        public event ReceiveNicoAlertNotificationMessageHandler Received;

        /// <summary>
        /// No auth and no synchronization context are passed down, so Received fires on the base
        /// class's background read loop.
        /// </summary>
        internal NiconicoAlertClient(NiconicoAlertConnectionInfo connectionInfo)
            : base(null, new NiconicoApiInfoGetCreateInfo(), null)
        {
            XmlSocketConnectionInfo = connectionInfo;
        }

        /// <summary>
        /// 過去の通知は受け取らずに接続します。
        /// </summary>
        public async Task ConnectAsync()
        {
            await ConnectAsync(XmlSocketConnectionInfo, new NicoXmlSocketCommentConnectionExtendInfo { ResFrom = 0 }).ConfigureAwait(false);
        }

        protected override void OnReadChat(IEnumerable<XElement> messages)
        {
            // Chats from one read are gathered so subscribers get them as a single list; an
            // exception thrown by Parse leaves this method and ends the base read loop.
            var notifications = new List<NiconicoAlertNotificationMessage>();
            foreach (var message in messages)
            {
                ReadXmlMessage(message, chat => notifications.Add(NiconicoAlertNotificationMessage.Parse(chat)));
            }

            // Copying the delegate first means an unsubscribe on another thread between the check
            // and the call cannot leave a null handler; a batch with no chat raises no event.
            var handler = Received;
            if (handler != null && notifications.Count > 0)
            {
                handler(new NicoAlertNotificationMessageReceiveArgs(notifications));
            }
        }

        protected override void OnProtectedReadThread(XElement message) { }

        protected override void OnProtectedReadChatResult(XElement message) { }

        protected override void OnProtectedClose(string reason, Exception e) { }

        protected override void OnProtectedReadException(Exception e) { }
    }
}
