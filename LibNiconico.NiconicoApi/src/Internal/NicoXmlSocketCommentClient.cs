/*
 * Base of clients speaking the XML socket comment protocol over TCP. ConnectAsync opens the
 * connection and sends a thread join request built from the connection info and the extended info.
 * It then starts readLoopAsync in the background, which splits the byte stream at NUL bytes,
 * parses each piece as an XML element and hands every non-empty batch to the subclass's
 * OnReadChat; the subclass can route elements through ReadXmlMessage to the thread, chat_result
 * and chat handlers. Sending goes through NicoXmlSocketWriter, which serializes one element,
 * appends a NUL and lets one send write at a time. The closed flag, shared by Close and the read
 * loop, stops close and error callbacks after an explicit Close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal
{
    /// <summary>
    /// XmlSocketコメントサーバーと通信するクライアントの基底クラス
    /// メッセージは送受信とも、XML要素1つとその後に続くNULバイトです。
    /// </summary>
    internal abstract class NicoXmlSocketCommentClient : IDisposable
    {
        private TcpClient tcpClient;

        /// <summary>
        /// Written by Close on the caller's thread and by the read loop on a thread-pool thread,
        /// and read by both, hence volatile.
        /// </summary>
        private volatile bool closed;

        /// <summary>
        /// 送信用ソケット
        /// </summary>
        protected NicoXmlSocketWriter xmlSocket;

        protected NiconicoAuth Auth { get; private set; }

        /// <summary>
        /// イベントを起こす同期コンテキスト
        /// </summary>
        protected SynchronizationContext SynchronizationContext { get; private set; }

        /// <summary>
        /// ConnectAsync overwrites this; a subclass may set it earlier, and SendAsync takes the
        /// thread attribute of each chat from it.
        /// </summary>
        protected NicoXmlSocketCommentConnectionInfo XmlSocketConnectionInfo { get; set; }

        protected NicoXmlSocketCommentClient(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo createInfo, SynchronizationContext context)
        {
            this.Auth = auth;
            this.SynchronizationContext = context;
        }

        /// <summary>
        /// 接続中かどうか
        /// </summary>
        public bool Connected
        {
            // False before the first connect, after Close, and once the read loop has seen end of
            // stream or a failed read, even if the socket itself still reports connected.
            get { return !closed && tcpClient != null && tcpClient.Connected; }
        }

        /// <summary>
        /// コメントサーバーへ接続し、スレッドへの参加要求を送って受信を開始する
        /// </summary>
        protected async Task ConnectAsync(NicoXmlSocketCommentConnectionInfo connectionInfo, NicoXmlSocketCommentConnectionExtendInfo extendInfo)
        {
            this.XmlSocketConnectionInfo = connectionInfo;
            // Cleared so that a client reconnected after Close reports Connected and raises close
            // and error callbacks again.
            this.closed = false;
            this.tcpClient = new TcpClient();
            await tcpClient.ConnectAsync(connectionInfo.Host, connectionInfo.Port).ConfigureAwait(false);
            var stream = tcpClient.GetStream();
            this.xmlSocket = new NicoXmlSocketWriter(stream);

            var thread = new XElement("thread");
            thread.SetAttributeValue("thread", connectionInfo.Thread);
            thread.SetAttributeValue("version", extendInfo.Version);
            thread.SetAttributeValue("res_from", extendInfo.ResFrom);
            // The join request goes out before the read loop starts; with default extended info
            // and thread 1 it is a thread element with thread 1, version 20061206 and res_from
            // -100, followed by one NUL byte.
            await xmlSocket.SendAsync(thread).ConfigureAwait(false);

            // The read loop is not awaited: ConnectAsync returns once the join request is sent,
            // and failures inside the loop reach only the subclass callbacks, never this caller.
            _ = Task.Run(() => readLoopAsync(stream));
        }

        private async Task readLoopAsync(Stream stream)
        {
            var buffer = new byte[8192];
            // Holds the bytes of a message whose terminating NUL has not arrived yet; it persists
            // across reads because one message can span several reads and one read can hold
            // several messages.
            var pending = new MemoryStream();
            try
            {
                while (true)
                {
                    var count = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false);
                    // A read of zero bytes means the peer closed the stream; the close callback is
                    // raised after the loop.
                    if (count == 0)
                    {
                        break;
                    }

                    var messages = new List<XElement>();
                    // For example, a read of <a/>, NUL, <b yields one parsed element now, while <b
                    // stays in pending for the next read.
                    for (int i = 0; i < count; i++)
                    {
                        if (buffer[i] != 0)
                        {
                            pending.WriteByte(buffer[i]);
                            continue;
                        }
                        // Decoding only once the whole message is collected keeps a multi-byte
                        // UTF-8 character split between two reads intact.
                        var text = Encoding.UTF8.GetString(pending.ToArray());
                        pending.SetLength(0);
                        try
                        {
                            messages.Add(XElement.Parse(text));
                        }
                        catch (Exception e)
                        {
                            // A message that fails to parse is reported and dropped, and the loop
                            // goes on with the next one; the outer catch differs, since it ends
                            // the loop.
                            OnProtectedReadException(e);
                        }
                    }

                    // Each read produces at most one OnReadChat call, carrying every message it
                    // completed; a read without any NUL produces none.
                    if (messages.Count > 0)
                    {
                        OnReadChat(messages);
                    }
                }
            }
            catch (Exception e)
            {
                // After Close, disposing the TcpClient makes the pending read fail; closed is
                // already true then, so that failure raises no callback.
                if (!closed)
                {
                    closed = true;
                    OnProtectedReadException(e);
                }
                return;
            }

            // Reached only at end of stream; the close callback gets a reason and a null
            // exception, at most once per connection.
            if (!closed)
            {
                closed = true;
                OnProtectedClose("サーバーから切断されました", null);
            }
        }

        /// <summary>
        /// 受信したメッセージを種類ごとに振り分ける
        /// chatはchatActionに渡す
        /// </summary>
        protected void ReadXmlMessage(XElement message, Action<XElement> chatAction)
        {
            // Elements are told apart by local name only; any other name is dropped without a
            // callback.
            switch (message.Name.LocalName)
            {
                case "thread": OnProtectedReadThread(message); break;
                case "chat_result": OnProtectedReadChatResult(message); break;
                case "chat": chatAction(message); break;
            }
        }

        /// <summary>
        /// コメントを送信する
        /// </summary>
        protected async Task SendAsync(NicoXmlSocketSubmitChatComment submitChatComment, Action<XElement> action)
        {
            // For example, Mails of 184 and red become mail="184 red", and Body becomes the
            // element's text.
            var message = new XElement("chat", submitChatComment.Body);
            message.SetAttributeValue("thread", XmlSocketConnectionInfo.Thread);
            message.SetAttributeValue("mail", string.Join(" ", submitChatComment.Mails));
            // The callback can add or change attributes after thread and mail are set and before
            // the element is written.
            action(message);
            await xmlSocket.SendAsync(message).ConfigureAwait(false);
        }

        /// <summary>
        /// 一度に受信したメッセージ群
        /// </summary>
        protected abstract void OnReadChat(IEnumerable<XElement> messages);

        protected abstract void OnProtectedReadThread(XElement message);

        protected abstract void OnProtectedReadChatResult(XElement message);

        protected abstract void OnProtectedClose(string reason, Exception e);

        protected abstract void OnProtectedReadException(Exception e);

        /// <summary>
        /// 接続を閉じる　イベントは起こさない
        /// </summary>
        public void Close()
        {
            // Set before disposing so that the read failure the disposal causes is taken as
            // expected and raises no callback.
            closed = true;
            if (tcpClient != null)
            {
                tcpClient.Dispose();
            }
        }

        public virtual void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// XmlSocketへの書き込み
    /// XmlWriterをFlushするごとに、書いた要素の後へNULバイトを付けて1メッセージとする
    /// </summary>
    internal sealed class NicoXmlSocketWriter
    {
        /// <summary>
        /// Fragment conformance lets a bare element be written without a document around it. With
        /// no declaration and no byte order mark, the stream carries only the element's bytes and
        /// its NUL.
        /// </summary>
        private static readonly XmlWriterSettings settings = new XmlWriterSettings
        {
            ConformanceLevel = ConformanceLevel.Fragment,
            OmitXmlDeclaration = true,
            Encoding = new UTF8Encoding(false)
        };

        private readonly Stream stream;

        /// <summary>
        /// Admits one writer at a time so that two concurrent sends never interleave their bytes on
        /// the stream.
        /// </summary>
        private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

        internal NicoXmlSocketWriter(Stream stream)
        {
            this.stream = stream;
        }

        internal async Task SendAsync(XElement message)
        {
            await SendAsync(writer => message.WriteTo(writer)).ConfigureAwait(false);
        }

        internal async Task SendAsync(Action<XmlWriter> action)
        {
            // Serialization happens outside the lock. Flush ends the message with a NUL, and any
            // further flush the writer makes while being disposed finds no new bytes and adds
            // nothing.
            var buffer = new MessageBuffer();
            using (var writer = XmlWriter.Create(buffer, settings))
            {
                action(writer);
                writer.Flush();
            }
            var bytes = buffer.ToArray();

            await sendLock.WaitAsync().ConfigureAwait(false);
            try
            {
                await stream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
                await stream.FlushAsync().ConfigureAwait(false);
            }
            finally
            {
                sendLock.Release();
            }
        }

        /// <summary>
        /// Flushのたびにそれまでに書かれたメッセージをNULバイトで閉じる
        /// </summary>
        private sealed class MessageBuffer : MemoryStream
        {
            /// <summary>
            /// Length of the buffer up to and including its last NUL; after a 7-byte element, Flush
            /// appends a NUL and sets this to 8, so a second Flush sees 8 &gt; 8 false and appends
            /// nothing.
            /// </summary>
            private long terminated;

            public override void Flush()
            {
                if (Length > terminated)
                {
                    WriteByte(0);
                    terminated = Length;
                }
            }
        }
    }
}
