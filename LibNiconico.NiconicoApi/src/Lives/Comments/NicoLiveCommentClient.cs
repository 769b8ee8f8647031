/*
 * Keeps a live-broadcast comment connection open over the XML socket base class, turns incoming
 * thread, chat-result and chat messages into events, and sends viewer and owner comments.
 * ConnectAsync copies the connection data into a shared NicoSubmitChatInfo, opens the socket,
 * fetches an owner token for owners, then starts a ping loop and the heartbeat client. The read
 * handlers keep that shared state current (ticket, last comment number, newest and oldest comment
 * times), and the send paths read it back to build post keys, vpos values and wayback requests.
 * Events go through generateEvent, which posts them to the SynchronizationContext when one was
 * supplied.
 */
using LibNiconico.NiconicoApi.HeartBeat;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Lives.PublishStatus;
using LibNiconico.NiconicoApi.Lives.Comments.PostKey;
using LibNiconico.NiconicoApi.Lives.WatchPage;
using LibNiconico.NiconicoApi.Lives.WayBackKey;
using LibNiconico.NiconicoApi.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Lives.Constant;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Lives.Comments.Broadcast;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    sealed class NicoLiveCommentClient : NicoXmlSocketCommentClient, INicoLiveCommentClient
    {
        /// <summary>
        /// Shared state for sending: created in ConnectAsync and then written by the read handlers,
        /// so any send or wayback call made before ConnectAsync meets a null here.
        /// </summary>
        NicoSubmitChatInfo submitChatInfo = null;

        /// <summary>
        /// Set once by the constructor and checked only by SendAsync; owner comments and keepalives
        /// do not consult it.
        /// </summary>
        public bool IsSendAble { get; private set; }

        public NicoLiveCommentConnectionInfo ConnectionInfo
        {
            get
            {
                // The "as" cast gives null if the base holds connection info of another type.
                return base.XmlSocketConnectionInfo as NicoLiveCommentConnectionInfo;
            }
            private set
            {
                base.XmlSocketConnectionInfo = value;
            }
        }

        /// <summary>
        /// Taken from the connection info in the constructor and passed on with every post key
        /// request.
        /// </summary>
        NicoLiveHistory history = null;

        /// <summary>
        /// Delay between ping loop rounds, one minute by default; it is read on every round, so a
        /// change takes effect after the delay already running.
        /// </summary>
        public TimeSpan KeepAliveTimeSpan{ get;set; }
        Task pingLoopTask = null;

        #region Event

        NicoLiveThreadCommentHandler threadReceived = null;

        /// <summary>
        /// Lock-free subscribe and unsubscribe: the new delegate is built from a snapshot, and
        /// CompareExchange stores it only if the field still holds that snapshot, otherwise the
        /// loop retries with the newer value so no concurrent change is lost. The other events
        /// below use the same pattern.
        /// </summary>
        public event NicoLiveThreadCommentHandler ThreadReceived
        {
            add
            {
                NicoLiveThreadCommentHandler handler;
                NicoLiveThreadCommentHandler current = this.threadReceived;
                do
                {
                    handler = current;
                    NicoLiveThreadCommentHandler updated = (NicoLiveThreadCommentHandler)Delegate.Combine(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveThreadCommentHandler>(ref this.threadReceived, updated, handler);
                }
                while (current != handler);
            }
            remove
            {
                NicoLiveThreadCommentHandler handler;
                NicoLiveThreadCommentHandler current = this.threadReceived;
                do
                {
                    handler = current;
                    NicoLiveThreadCommentHandler updated = (NicoLiveThreadCommentHandler)Delegate.Remove(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveThreadCommentHandler>(ref this.threadReceived, updated, handler);
                }
                while (current != handler);
            }
        }

        NicoLiveChatResultCommentHandler chatResultReceived = null;

        public event NicoLiveChatResultCommentHandler ChatResultReceived
        {
            add
            {
                NicoLiveChatResultCommentHandler handler;
                NicoLiveChatResultCommentHandler current = this.chatResultReceived;
                do
                {
                    handler = current;
                    NicoLiveChatResultCommentHandler updated = (NicoLiveChatResultCommentHandler)Delegate.Combine(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveChatResultCommentHandler>(ref this.chatResultReceived, updated, handler);
                }
                while (current != handler);
            }
            remove
            {
                NicoLiveChatResultCommentHandler handler;
                NicoLiveChatResultCommentHandler current = this.chatResultReceived;
                do
                {
                    handler = current;
                    NicoLiveChatResultCommentHandler updated = (NicoLiveChatResultCommentHandler)Delegate.Remove(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveChatResultCommentHandler>(ref this.chatResultReceived, updated, handler);
                }
                while (current != handler);
            }
        }

        NicoLiveChatCommentHandler chatReceived = null;

        public event NicoLiveChatCommentHandler ChatReceived
        {
            add
            {
                NicoLiveChatCommentHandler handler;
                NicoLiveChatCommentHandler current = this.chatReceived;
                do
                {
                    handler = current;
                    NicoLiveChatCommentHandler updated = (NicoLiveChatCommentHandler)Delegate.Combine(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveChatCommentHandler>(ref this.chatReceived, updated, handler);
                }
                while (current != handler);
            }
            remove
            {
                NicoLiveChatCommentHandler handler;
                NicoLiveChatCommentHandler current = this.chatReceived;
                do
                {
                    handler = current;
                    NicoLiveChatCommentHandler updated = (NicoLiveChatCommentHandler)Delegate.Remove(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveChatCommentHandler>(ref this.chatReceived, updated, handler);
                }
                while (current != handler);
            }
        }

        NicoLiveCloseHandler closed = null;

        public event NicoLiveCloseHandler Closed
        {
            add
            {
                NicoLiveCloseHandler handler;
                NicoLiveCloseHandler current = this.closed;
                do
                {
                    handler = current;
                    NicoLiveCloseHandler updated = (NicoLiveCloseHandler)Delegate.Combine(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveCloseHandler>(ref this.closed, updated, handler);
                }
                while (current != handler);
            }
            remove
            {
                NicoLiveCloseHandler handler;
                NicoLiveCloseHandler current = this.closed;
                do
                {
                    handler = current;
                    NicoLiveCloseHandler updated = (NicoLiveCloseHandler)Delegate.Remove(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveCloseHandler>(ref this.closed, updated, handler);
                }
                while (current != handler);
            }
        }

        NiconicoHeartBeatClient heartBeatClient = null;

        /// <summary>
        /// Exposed so callers can watch the heartbeat; this class itself subscribes only to update
        /// the last receive time.
        /// </summary>
        public INiconicoHeartBeatClient HeartBeatClient
        {
            get { return this.heartBeatClient; }
        }


        NicoLiveReadExceptionHandler readException = null;

        public event NicoLiveReadExceptionHandler ReadException
        {
            add
            {
                NicoLiveReadExceptionHandler handler;
                NicoLiveReadExceptionHandler current = this.readException;
                do
                {
                    handler = current;
                    NicoLiveReadExceptionHandler updated = (NicoLiveReadExceptionHandler)Delegate.Combine(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveReadExceptionHandler>(ref this.readException, updated, handler);
                }
                while (current != handler);
            }
            remove
            {
                NicoLiveReadExceptionHandler handler;
                NicoLiveReadExceptionHandler current = this.readException;
                do
                {
                    handler = current;
                    NicoLiveReadExceptionHandler updated = (NicoLiveReadExceptionHandler)Delegate.Remove(handler, value);
                    current = Interlocked.CompareExchange<NicoLiveReadExceptionHandler>(ref this.readException, updated, handler);
                }
                while (current != handler);
            }
        }

        #endregion

        /// <summary>
        /// The heartbeat client is created here but not started until ConnectAsync, so a client
        /// that is never connected sends no heartbeats.
        /// </summary>
        internal NicoLiveCommentClient(NiconicoAuth auth, NicoLiveCommentConnectionInfo connectionInfo, NiconicoApiInfoGetCreateInfo createInfo, SynchronizationContext context, bool isSendAble) : base(auth, createInfo, context)
        {
            this.threadReceived = null;
            this.ConnectionInfo = null;
            this.chatReceived = null;
            this.readException = null;
            this.submitChatInfo = null;
            this.pingLoopTask = null;
            this.KeepAliveTimeSpan = TimeSpan.FromMinutes(1);

            // History must be taken before connecting because getPostKeyAsync passes it with every
            // key request.
            this.history = connectionInfo.History;

            this.ConnectionInfo = connectionInfo;
            heartBeatClient = new NiconicoHeartBeatClient(NicoLiveConstant.NICOLIVE_URL, connectionInfo.Id, auth, context);
            // Heartbeat responses carry a server time, which feeds the same forward-only clock as
            // thread and chat messages.
            heartBeatClient.Received += onReceiveHeartBeat;
            this.IsSendAble = isSendAble;
        }

        void onReceiveHeartBeat(NicoHaertBeatReceivedEventArgs args)
        {
            // Keeps the ping loop from sending keepalives while heartbeats are still arriving.
            updateTime(args.Response.Time);
        }

        public async Task ConnectAsync()
        {
            await ConnectAsync(new NicoLiveCommentConnectionExtendInfo()).ConfigureAwait(false);
        }

        public async Task ConnectAsync(NicoLiveCommentConnectionExtendInfo extendInfo)
        {
            // The submit info is filled before the base connection opens, because the read
            // handlers write the ticket, comment number and times into it and need it to exist
            // once messages arrive.
            this.submitChatInfo = new NicoSubmitChatInfo();
            this.submitChatInfo.OpenTime = ConnectionInfo.OpenTime;
            this.submitChatInfo.EndTime = ConnectionInfo.EndTime;
            this.submitChatInfo.Thread = ConnectionInfo.Thread;
            this.submitChatInfo.Locale = ConnectionInfo.Locale;
            this.submitChatInfo.Langage = ConnectionInfo.Langage;
            // Premium is held as 1 or 0 because it is written as-is into the premium attribute of
            // every sent chat.
            this.submitChatInfo.Premium = ConnectionInfo.IsPremium ? 1 : 0;
            this.submitChatInfo.UserId = ConnectionInfo.UserId;


            await base.ConnectAsync(ConnectionInfo, extendInfo).ConfigureAwait(false);

            if (ConnectionInfo.IsOwner)
            {
                // Owners fetch their token right after connecting, so owner comments and
                // keepalives can be sent without a fetch first.
                await SetOwnerToken().ConfigureAwait(false);
            }
            // The ping loop runs on its own task and ends by itself once Connected turns false.
            this.pingLoopTask = Task.Factory.StartNew(async () =>
            {
                await Pings().ConfigureAwait(false);
            });

            heartBeatClient.Start();
        }

        /// <summary>
        /// Posts an owner comment through the broadcast HTTP API instead of the socket. Returns
        /// true only when the reply's query string holds status=ok; a reply without a status key,
        /// or with any other value, gives false.
        /// </summary>
        public async Task<bool> SendOwnerChatCommentAsync(NicoLiveOwnerChatComment ownerComment) 
        {
            // submitChatInfo must already exist here, so this method needs a prior ConnectAsync.
            if (submitChatInfo.OwnerToken == "") 
            {
                await SetOwnerToken().ConfigureAwait(false);
            }

            var queryInfo = new NicoLiveBroadcastQueryInfo();
            queryInfo.Body = ownerComment.Body;
            queryInfo.Mails = ownerComment.Mails;
            queryInfo.Is184 = ownerComment.IsAnonymous;
            queryInfo.LiveId = this.ConnectionInfo.LiveId;
            queryInfo.Token = submitChatInfo.OwnerToken;


            using (var api = new NiconicoInfoGetApiImpl(NicoLiveConstant.NICOLIVE_URL,NiconicoHttpClient.CreateNiconicoApi(this.Auth)))
            {
                var response = await api.PostStringAsync(queryInfo).ConfigureAwait(false);
                var parseResult = QueryStrings.Parse(response.Content);
                if (parseResult.ContainsKey("status"))
                {
                    return parseResult["status"] == "ok";
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the publish status of this live and keeps its token in submitChatInfo;
        /// SendOwnerChatCommentAsync sends that token with every owner comment.
        /// </summary>
        async Task SetOwnerToken()
        {
            using (var api = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, NiconicoHttpClient.CreateNiconicoApi(this.Auth)))
            {
                var response = await api.GetAsync(new NicoLiveGetPublishStatusQueryInfo(ConnectionInfo.LiveId)).ConfigureAwait(false);

                var parseResult = NicoLiveGetPublishStatusResponse.Parse(response.Content);

                submitChatInfo.OwnerToken = parseResult.PublishStatus.Token;
            }
        }

        /// <summary>
        /// Requests a post key for the comment block that holds the latest received comment number.
        /// Example: with LastCommentNo 1234, integer division gives block 12, which is stored in
        /// LastBlockNo and sent with thread, history and user id.
        /// </summary>
        async Task<string> getPostKeyAsync()
        {
            this.submitChatInfo.LastBlockNo = this.submitChatInfo.LastCommentNo / 100;
            using (var api = new NiconicoInfoGetApiQueryStringsImpl(NicoLiveConstant.NICOLIVE_URL, NiconicoHttpClient.CreateNiconicoApi(this.Auth)))
            {
                NiconicoHttpResponse<QueryStrings> response = await api.GetAsync(new NicoLiveGetPostKeyQueryInfo(submitChatInfo.Thread, this.submitChatInfo.LastBlockNo, this.history, this.submitChatInfo.UserId)).ConfigureAwait(false);
                var result = NicoLiveGetPostkeyResponse.Parse(response.Content);
                return result.PostKey;
            }
        }

        /// <summary>
        /// Fetches a wayback key for the current thread; SendWayBackRequest requests a new one for
        /// each request it sends.
        /// </summary>
        async Task<string> getWayBackKeyAsync()
        {
            using (var api = new NiconicoInfoGetApiQueryStringsImpl(NicoLiveConstant.NICOLIVE_URL, NiconicoHttpClient.CreateNiconicoApi(this.Auth)))
            {
                var response = await api.GetAsync(new NicoLiveGetWayBackKeyQueryInfo(this.submitChatInfo.Thread)).ConfigureAwait(false);
                var result = NicoLiveGetWayBackKeyResponse.Parse(response.Content);
                return result.WayBackKey;
            }
        }

        /// <summary>
        /// Asks the server for past comments older than the oldest chat received so far. When no
        /// chat has been received yet, the minimum time is still Epoch and nothing is sent, without
        /// any error.
        /// </summary>
        public async Task SendWayBackRequest(NicoLiveGetWayBackRequestQueryInfo queryInfo)
        {
            XElement ping;

            XElement message = new XElement("thread");
            if (submitChatInfo.MinimumReceiveDateTime != DateTimeExtention.Epoch) 
            {
                message.SetAttributeValue("thread", submitChatInfo.Thread);
                message.SetAttributeValue("res_from", queryInfo.ResFrom);
                message.SetAttributeValue("waybackkey", await this.getWayBackKeyAsync().ConfigureAwait(false));
                message.SetAttributeValue("user_id", submitChatInfo.UserId);
                message.SetAttributeValue("version", queryInfo.Version);
                message.SetAttributeValue("scores", queryInfo.Scores);
                // The oldest received comment date, as Unix time, bounds the request so that only
                // comments from before it come back.
                message.SetAttributeValue("when",submitChatInfo.MinimumReceiveDateTime.ToUnixTime());

                ping = new XElement("ping");
                ping.Value = "EOT";

                // The thread element and the ping are written in one send and flushed after each
                // element, so the ping follows right behind the request on the socket.
                await xmlSocket.SendAsync(
                   (writer) =>
                   {
                       message.WriteTo(writer);
                       writer.Flush();
                       ping.WriteTo(writer);
                       writer.Flush();
                   }
                ).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends nothing once the connection has dropped, so a late loop round does not write to a
        /// closed socket.
        /// </summary>
        async Task sendPingAsync() 
        {
            if(this.Connected)
            {
                var ping = new XElement("ping");
                ping.Value = "PING";

                await this.xmlSocket.SendAsync(ping).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Runs while Connected: owners send a PING each round, and a keepalive goes out when
        /// nothing newer than two minutes has come in. Example: last receive at 10:00:00 and now
        /// 10:02:30 is 2.5 minutes, so a keepalive is sent. The loop then waits KeepAliveTimeSpan.
        /// </summary>
        async Task Pings() 
        {
            int errorCount = 0;
            while (this.Connected) 
            {
                try
                {
                    if (ConnectionInfo.IsOwner) 
                    {
                        await sendPingAsync().ConfigureAwait(false);
                    }

                    DateTime now = DateTime.Now;

                    // LastReceiveLocalTime is built from server times (heartbeat, thread and chat
                    // dates) and compared here with the local clock.
                    if ((now - submitChatInfo.LastReceiveLocalTime).TotalMinutes > 2) 
                    {
                        await sendKeepAlive().ConfigureAwait(false);
                    }
                    // Reached only when both sends succeed, so a single success wipes out earlier
                    // failures.
                    errorCount = 0;
                }
                catch (Exception ex) 
                {
                    // A success resets the failure counter. Close is raised from the fifth failure
                    // in a row onward, because errorCount must already exceed 3.
                    if (errorCount > 3) 
                    {
                        // Close runs even when onClose throws for want of a Closed handler.
                        try
                        {
                            onClose(new NicoLiveCommentClientCloseEventArgs(this, ex, ex.Message));
                        }
                        finally
                        {
                            this.Close();
                        }
                    }
                    errorCount++;
                }

                // The delay also follows a failed round, so retries are spaced by
                // KeepAliveTimeSpan as well.
                await Task.Delay(KeepAliveTimeSpan).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The keepalive is an owner comment with the /keepalive body, so it goes over HTTP with
        /// the owner token; for a non-owner connection SendOwnerChatCommentAsync still first tries
        /// to fetch a token.
        /// </summary>
        async Task sendKeepAlive() 
        {
            if(this.Connected)
            {
                await SendOwnerChatCommentAsync(new NicoLiveOwnerChatComment() { Body = "/keepalive" }).ConfigureAwait(false);
            }
        }

        public async Task SendAsync(NicoLiveSubmitChatComment submitChatComment)
        {
            if (!IsSendAble)
            {
                throw new NicoApiException("このクライアントではコメントの送信を行うことができません");
            }

            // A post key is fetched for every comment sent, using the block of the latest comment
            // number received. The key stored here is what goes into the postkey attribute.
            this.submitChatInfo.LastPostKey = await getPostKeyAsync().ConfigureAwait(false);

            // The base SendAsync builds the chat element and this callback adds the session
            // attributes: vpos from the clock, the ticket from the last thread message, the new
            // post key, and the user and premium data copied in ConnectAsync.
            await base.SendAsync(submitChatComment, (message) =>
            {
                message.SetAttributeValue("vpos", calcVpos());
                message.SetAttributeValue("ticket", submitChatInfo.Ticket);
                message.SetAttributeValue("postkey", submitChatInfo.LastPostKey);
                message.SetAttributeValue("locale", submitChatInfo.Langage);
                message.SetAttributeValue("user_id", submitChatInfo.UserId);
                message.SetAttributeValue("name", submitChatComment.Name);
                message.SetAttributeValue("premium", submitChatInfo.Premium);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Gives the comment position in hundredths of a second since the broadcast opened. The
        /// last receive time added to the gap from it to now comes back to the current UTC time,
        /// which is then made local. The int cast applies to the milliseconds before the division:
        /// 90,005.7 ms becomes 90005, and 90005 / 10 gives 9000.
        /// </summary>
        private int calcVpos()
        {
            DateTime time = ((submitChatInfo.LastReceiveLocalTime.ToUniversalTime() + (DateTime.UtcNow - submitChatInfo.LastReceiveLocalTime.ToUniversalTime())).ToLocalTime());
            return (int)(time - submitChatInfo.OpenTime).TotalMilliseconds / 10;
        }

        /// <summary>
        /// Called with heartbeat times, thread server times and chat dates, so whichever source is
        /// newest sets the clock that vpos and the ping loop use.
        /// </summary>
        private void updateTime(DateTime dateTime)
        {
            // Past comments from history or wayback never move the time backward.
            if (dateTime > submitChatInfo.LastReceiveLocalTime) submitChatInfo.LastReceiveLocalTime = dateTime;
        }

        protected override void OnProtectedReadThread(XElement message)
        {
            var comment = NicoLiveThreadComment.Parse(message);
            // The ticket from the thread message is needed by SendAsync; until a thread message
            // arrives the ticket attribute holds whatever value submitChatInfo started with.
            this.submitChatInfo.Ticket = comment.Ticket;

            updateTime(comment.ServerTime);

            // Parsing and state updates run on the reading thread; only the handler call is posted
            // through generateEvent.
            generateEvent(() => 
            {
                if (threadReceived != null)
                {
                    threadReceived(new NicoLiveCommentClientThreadCommentEventArgs(this, comment));
                }
            });
        }

        protected override void OnProtectedReadChatResult(XElement message)
        {
            var chatResult = NicoLiveChatResultComment.Parse(message);

            generateEvent(() =>
            {
                if (chatResultReceived != null)
                {
                    chatResultReceived(new NicoLiveCommentClientChatResultCommentEventArgs(this, chatResult));
                }
            });
        }

        /// <summary>
        /// Records per-chat state: the comment number feeds the next post key block, and the date
        /// keeps both the newest time (through updateTime) and the oldest time used by
        /// SendWayBackRequest.
        /// </summary>
        void onReadChat(XElement message)
        {
            var comment =  NicoLiveChatComment.Parse(message);
            this.submitChatInfo.LastCommentNo = comment.No;
            updateTime(comment.Date);
            // Epoch marks that no chat has been seen yet, so the first chat always sets the
            // minimum, and later chats only lower it.
            if (submitChatInfo.MinimumReceiveDateTime == DateTimeExtention.Epoch || submitChatInfo.MinimumReceiveDateTime > comment.Date) 
            {
                submitChatInfo.MinimumReceiveDateTime = comment.Date;
            }
        }

        /// <summary>
        /// Only a /disconnect body from a Manager or Alert user type closes the client; the same
        /// text from anyone else is passed on as a normal comment.
        /// </summary>
        void checkDisconnect(NicoLiveChatComment chatComment)
        {
            if (chatComment.Body == "/disconnect") 
            {
                if (chatComment.Premium.UserType == NicoChatCommentUserType.Manager || chatComment.Premium.UserType == NicoChatCommentUserType.Alert) 
                {
                    // With no Closed handler and no exception, onClose does nothing, so Close
                    // still runs.
                    onClose(new NicoLiveCommentClientCloseEventArgs(this, null, "/disconnectコメントを受信したため切断します"));
                    Close();
                }
            }
        }

        /// <summary>
        /// Close reasons from the base class reach subscribers on the SynchronizationContext when
        /// one is set.
        /// </summary>
        protected override void OnProtectedClose(String reason, Exception e)
        {
            generateEvent(() =>
            {
                this.onClose(new NicoLiveCommentClientCloseEventArgs(this, e, reason));
            });
        }

        /// <summary>
        /// With no ReadException handler the exception is thrown again inside the action; when a
        /// SynchronizationContext is set it surfaces on that context rather than on the reading
        /// thread.
        /// </summary>
        protected override void OnProtectedReadException(Exception e)
        {
            generateEvent(() =>
            {
                if (readException != null)
                {
                    readException(new NicoLiveReadExceptionEventArgs(this, e));
                    return;
                }
                throw e;
            });
        }

        /// <summary>
        /// With a Closed handler the args go only to it. Without one, an attached exception is
        /// thrown to the caller, which is why callers here run Close in a finally or after the
        /// call.
        /// </summary>
        void onClose(NicoLiveCommentClientCloseEventArgs args)
        {
            if (closed != null)
            {
                closed(args);
                return;
            }
            else if (args.Exception != null)
            {
                throw args.Exception;
            }
        }

        /// <summary>
        /// Handler fields are cleared after the base is disposed; actions already posted read these
        /// fields when they run, so any that run after this point find null and raise nothing.
        /// </summary>
        public override void Dispose()
        {
            this.heartBeatClient.Dispose();
            base.Dispose();
            this.pingLoopTask = null;
            this.threadReceived = null;
            this.chatResultReceived = null;
            this.chatReceived = null;
            this.closed = null;
            this.readException = null;
        }

        /// <summary>
        /// Collects every chat from one batch and raises a single ChatReceived event for it, or no
        /// event when the batch held no chat.
        /// </summary>
        protected override void OnReadChat(IEnumerable<XElement> messages)
        {
            List<NicoLiveChatComment> chatComments = new List<NicoLiveChatComment>();


            foreach (var message in messages)
            {
                ReadXmlMessage(message, (chat) =>
                {
                    // State is updated before the event is posted, so by the time handlers run,
                    // the post key block and times already reflect the whole batch.
                    onReadChat(chat);
                    var comment = NicoLiveChatComment.Parse(chat);
                    chatComments.Add(comment);
                });
            }

            generateEvent(() =>
            {
                if (chatReceived != null && chatComments.Count > 0)
                {
                    chatReceived(new NicoLiveCommentClientChatCommentEventArgs(this,chatComments));
                }

                // Disconnect checks run after the ChatReceived handlers, so subscribers see a
                // /disconnect comment before Closed is raised.
                foreach (var comment in chatComments)
                {
                    checkDisconnect(comment);
                }
            });
        }

        /// <summary>
        /// With a context the action is queued by Post and this method returns at once; without one
        /// it runs inline on the calling thread, and any exception it throws reaches the caller
        /// directly.
        /// </summary>
        private void generateEvent(Action action)
        {
            if (this.SynchronizationContext != null)
            {
                this.SynchronizationContext.Post((s) =>
                {
                    action();
                }, null);
            }
            else
            {
                action();
            }
        }
    }
}
