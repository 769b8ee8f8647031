/*
 * Fetches and posts comments for a video thread over HTTP, parses each returned XML packet, and
 * raises events for chats, thread data, chat results, view counters and read errors. ConnectAsync,
 * SendWayBackRequest and getReceiveRequest build a message query from ConnectionInfo, send it as a
 * GET, and pass the "packet" element to privateReadXmlMessage. That method sends each child
 * through the base class's ReadXmlMessage and gathers the chats into one batch.
 * OnProtectedReadThread stores the ticket and last result number, and SubmitAsync later attaches
 * these to the posted chat together with a freshly fetched post key.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading.Tasks;
using System.Xml.Linq;


using LibNiconico.NiconicoApi.Videos.WayBackKey;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Utils;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Videos.Constant;
using LibNiconico.NiconicoApi.Videos.Comments.Message;
using LibNiconico.NiconicoApi.Videos.Comments.PostKey;
using System.Threading;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
    internal sealed class NicoVideoCommentClient : NicoXmlCommentClient, INicoVideoCommentClient, IDisposable
    {
        #region コンストラクタ

        /// <summary>
        /// The constructor is private, so instances are made through Create. Until a thread message
        /// is read, ticket is empty and lastRes is zero.
        /// </summary>
        private NicoVideoCommentClient(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo createInfo, NicoVideoCommentConnectionInfo connectionInfo, SynchronizationContext synchronizationContext)
            : base(auth, createInfo, synchronizationContext)
        {
            ConnectionInfo = connectionInfo;
            ConnectExtendInfo = null;
            Connected = false;
            Closed = null;
            ticket = "";

            clearEventHandler();
        }
        /// <summary>
        /// Every handler except Closed is reset here. Because Dispose calls this, Closed
        /// subscribers stay attached after Dispose.
        /// </summary>
        private void clearEventHandler()
        {
            ReadException = null;
            ChatResultReceived = null;
            ChatReceived = null;
            ThreadReceived = null;
            ViewCounterReceived = null;
        }

        #endregion


        #region ファクトリー

        internal static NicoVideoCommentClient Create(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo createInfo, NicoVideoCommentConnectionInfo connectionInfo, SynchronizationContext synchronizationContext)
        {
            return new NicoVideoCommentClient(auth, createInfo, connectionInfo, synchronizationContext);
        }

        #endregion

        #region コネクション情報

        public NicoVideoCommentConnectionInfo ConnectionInfo { get; private set; }
        private NicoVideoCommentConnectionExtendInfo ConnectExtendInfo;
        public bool Connected { get; private set; }

        #endregion

        public async Task ConnectAsync()
        {
            await ConnectAsync(new NicoVideoCommentConnectionExtendInfo()).ConfigureAwait(false);
        }
        public async Task ConnectAsync(NicoVideoCommentConnectionExtendInfo connectExtendInfo)
        {
            // A second connect while Connected is true is rejected; a successful connect sets
            // Connected to true.
            if (Connected)
            {
                throw new NicoApiException("すでに接続されています");
            }
            else
            {
                // This value is stored before the request is sent. If the request fails,
                // ConnectExtendInfo stays set while Connected stays false, and a retry overwrites
                // it.
                ConnectExtendInfo = connectExtendInfo;
            }

            try
            {
                NicoVideoMessageQueryInfo messageInfo = new NicoVideoMessageQueryInfo()
                {
                    Ms = ConnectionInfo.Ms,
                    Version = ConnectExtendInfo.Version,
                    Thread = ConnectionInfo.Thread,
                    ResFrom = ConnectExtendInfo.ResFrom,
                };

                await getReceiveRequest(messageInfo).ConfigureAwait(false);
                // Connected is set only after the packet has been handled. Errors inside
                // privateReadXmlMessage are reported through ReadException and not thrown, so they
                // do not stop this line from running.
                Connected = true;
            }
            catch (Exception e)
            {
                // Any failure in building or sending the query is rethrown as NicoApiException,
                // carrying the same message and the original as inner exception.
                throw new NicoApiException(e.Message, e);
            }
        }


        #region SendWayBackRequest

        /// <summary>
        /// This method does not check Connected. It sends a fixed version string, the caller's
        /// ResBefore and ResFrom, and a way-back key fetched just before. The reply goes through
        /// the same packet handling as ConnectAsync.
        /// </summary>
        public async Task SendWayBackRequest(NicoVideoGetWayBackQueryInfo wayBackInfo)
        {
            var messageInfo = new NicoVideoMessageQueryInfo()
            {
                Ms = ConnectionInfo.Ms,
                Thread = ConnectionInfo.Thread,
                Version = "20061206",
                ResBefore = wayBackInfo.ResBefore,
                ResFrom = wayBackInfo.ResFrom,
            };

            messageInfo.WayBackKey = await _getWayBackKey().ConfigureAwait(false);

            await getReceiveRequest(messageInfo).ConfigureAwait(false);
        }

        /// <summary>
        /// Each call opens its own API client to ask for the thread's way-back key. It then parses
        /// the query-string reply and disposes the client when the key is returned.
        /// </summary>
        private async Task<string> _getWayBackKey()
        {
            using (NiconicoInfoGetApiQueryStringsImpl api =
                new NiconicoInfoGetApiQueryStringsImpl(NicoVideoConstant.NICOVIDEO_URL, NiconicoHttpClient.CreateNiconicoApi(Auth)))
            {
                NiconicoHttpResponse<QueryStrings> response = await api.GetAsync(
                    new NicoVideoGetWayBackKeyQueryInfo(ConnectionInfo.Thread)).ConfigureAwait(false);

                return NicoVideoGetWayBackKeyResponse.Parse(response.Content).WayBackKey;
            }
        }

        #endregion

        #region 投稿処理

        /// <summary>
        /// The order of steps is: build the chat element; attach ticket, premium and user_id; fetch
        /// a post key for lastRes and the thread; set the postkey attribute; POST the element. If
        /// no thread message has been read, the ticket is sent empty and the post key is requested
        /// for zero.
        /// </summary>
        public async Task SubmitAsync(NicoVideoSubmitChatComment submitChat)
        {
            XElement submit = CreateSubmitChatComment(submitChat);
            submit.SetAttributeValue("ticket", this.ticket);
            submit.SetAttributeValue("premium", ConnectionInfo.Premium);
            submit.SetAttributeValue("user_id", ConnectionInfo.UserId);

            using (NiconicoInfoGetApiQueryStringsImpl api =
                new NiconicoInfoGetApiQueryStringsImpl(NicoVideoConstant.NICOVIDEO_URL, NiconicoHttpClient.CreateNiconicoApi(Auth)))
            {
                NiconicoHttpResponse<QueryStrings> response =
                    await api.GetAsync(new NicoVideoGetPostKeyQuery(lastRes.ToString(), ConnectionInfo.Thread)).ConfigureAwait(false);

                submit.SetAttributeValue("postkey",
                    NicoVideoGetPostkeyResponse.Parse(response.Content).PostKey);
            }

            using (NiconicoInfoGetApiXmlImpl api = new NiconicoInfoGetApiXmlImpl(NicoVideoConstant.NICOVIDEO_URL, NiconicoHttpClient.CreateNiconicoApi(Auth)))
            {
                NiconicoHttpResponse<XDocument> response =
                    await api.PostAsync(new NicoVideoMessageSubmitPostInfo(ConnectionInfo.Ms, submit)).ConfigureAwait(false);

                // The reply packet takes the same path as received packets, so its messages raise
                // the matching events.
                privateReadXmlMessage(response.Content.Element("packet"));
            }
        }

        #endregion

        /// <summary>
        /// Closed is raised before Dispose, so its handlers still see the current ConnectionInfo
        /// and Connected values.
        /// </summary>
        public void Close()
        {
            OnProtectedClose("切断操作により切断します", null);
            Dispose();
        }

        

        #region 受信処理

        #region プライベート受信処理

        /// <summary>
        /// Chats from one packet are collected and delivered in a single ChatReceived call after
        /// the loop. Other message kinds are raised element by element as they are read. An empty
        /// packet still raises ChatReceived with an empty list.
        /// </summary>
        private void privateReadXmlMessage(XElement messages)
        {
            try
            {
                List<NicoVideoChatComment> chatList = new List<NicoVideoChatComment>();

                foreach (var message in messages.Elements())
                {
                    ReadXmlMessage(message, (chat) =>
                        {
                            chatList.Add(NicoVideoChatComment.Parse(chat));
                        });

                    // A view_counter element has already been passed to ReadXmlMessage. This check
                    // adds a separate event built from its id, video and mylist attributes.
                    if (message.Name == "view_counter")
                    {
                        PrivateOnViewCounter(new NicoVideoCommentClientViewCounterEventArgs(this,
                            message.GetAttributeAsString("id"),
                            message.GetAttributeAsString("video"),
                            message.GetAttributeAsInt("mylist")));
                    }
                }

                onReadChat(chatList);
            }
            catch (Exception e)
            {
                // Any exception, including a null packet, ends the loop. onReadChat is then
                // skipped, so chats gathered before the failure are never delivered.
                OnProtectedReadException(e);
            }
        }
        private void PrivateOnViewCounter(NicoVideoCommentClientViewCounterEventArgs args)
        {
            if (ViewCounterReceived != null)
            {
                ViewCounterReceived(args);
            }
        }

        #endregion

        #region コメントイベント

        public event NicoVideoCommentClientCloseHandler Closed;
        public event NicoVideoCommentClientReadExceptionHandler ReadException;
        public event NicoVideoCommentClientChatResultHandler ChatResultReceived;
        public event NicoVideoCommentClientChatHandler ChatReceived;
        public event NicoVideoCommentClientThreadCommentHandler ThreadReceived;
        public event NicoVideoCommentClientViewCounterHandler ViewCounterReceived;

        /// <summary>
        /// A handler gets the whole list at once, so a packet with many chats causes one call and
        /// not one per chat.
        /// </summary>
        private void onReadChat(ICollection<NicoVideoChatComment> chatComments)
        {
            if (ChatReceived != null)
            {
                ChatReceived(new NicoVideoCommentClientChatEventArgs(this, chatComments));
            }
        }

        protected override void OnProtectedClose(string reason, Exception e)
        {
            if (Closed != null)
            {
                Closed(new NicoVideoCommentClientCloseEventArgs(this, e, reason));
            }
        }
        protected override void OnProtectedReadException(Exception e)
        {
            if (ReadException != null)
            {
                ReadException(new NicoVideoCommentClientReadExceptionEventArgs(this, e));
            }
        }
        /// <summary>
        /// The chat result is parsed before handlers run. If parsing throws, the exception rises
        /// into privateReadXmlMessage, which reports it through ReadException.
        /// </summary>
        protected override void OnProtectedReadChatResult(XElement message)
        {
            if (ChatResultReceived != null)
            {
                ChatResultReceived(new NicoVideoCommentClienChatResultEventArgs(this, NicoVideoChatResultComment.Parse(message)));
            }
        }
        protected override void OnProtectedReadThread(XElement message)
        {
            NicoVideoCommentClientThreadCommentEventArgs args = new NicoVideoCommentClientThreadCommentEventArgs(this, NicoVideoThreadComment.Parse(message));
            // Each thread message overwrites ticket and lastRes, so the most recent thread decides
            // what the next SubmitAsync sends. Both are stored before handlers run, so a handler
            // can submit right away.
            ticket = args.ThreadComment.Ticket;
            lastRes = args.ThreadComment.LastRes;

            if (ThreadReceived != null)
            {
                ThreadReceived(args);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// ticket, lastRes and Closed subscribers are left as they are. Because Connected becomes
        /// false, ConnectAsync can be called again, but with ConnectionInfo null it fails and the
        /// failure is rethrown as NicoApiException.
        /// </summary>
        public void Dispose()
        {
            clearEventHandler();

            ConnectionInfo = null;
            ConnectExtendInfo = null;
            Connected = false;
        }

        #region 派生クラス向けプロパティ

        #region それ以外

        private string ticket;
        private int lastRes;

        #endregion

        #endregion

        /// <summary>
        /// Each request creates and disposes its own HTTP client. If the reply has no "packet"
        /// element, Element returns null, and privateReadXmlMessage reports the resulting exception
        /// through ReadException.
        /// </summary>
        private async Task getReceiveRequest(NicoUrlAble queryInfo)
        {
            using (NiconicoInfoGetApiXmlImpl api = new NiconicoInfoGetApiXmlImpl(NicoVideoConstant.NICOVIDEO_URL, NiconicoHttpClient.CreateNiconicoApi(Auth)))
            {
                var packet = (await api.GetAsync(queryInfo).ConfigureAwait(false)).Content.Element("packet");

                privateReadXmlMessage(packet);
            } 
        }
    }
}
