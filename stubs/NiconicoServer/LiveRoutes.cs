// スタブ: スタンドインのうち、生放送のパスとコメントサーバー(XMLソケット)。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace NiconicoServer
{
    public sealed partial class NiconicoServer
    {
        private TcpListener commentServer;
        private readonly List<XmlSocketConnection> commentConnections = new List<XmlSocketConnection>();
        private readonly Dictionary<string, string> ownerTokens = new Dictionary<string, string>();
        private readonly HashSet<string> postKeys = new HashSet<string>();
        private readonly HashSet<string> waybackKeys = new HashSet<string>();

        public List<Community> Communities { get; } = new List<Community>();
        public List<Live> Lives { get; } = new List<Live>();

        /// <summary>コメントサーバーのポート</summary>
        public int CommentPort { get; private set; }

        private void AddLiveRoutes()
        {
            routes["GET live.nicovideo.jp/api/getplayerstatus"] = PlayerStatus;
            routes["GET live.nicovideo.jp/api/heartbeat"] = HeartBeat;
            routes["GET live.nicovideo.jp/api/getpostkey"] = request => new Response("text/plain", "postkey=" + IssueKey(postKeys, request));
            routes["GET live.nicovideo.jp/api/getwaybackkey"] = request => new Response("text/plain", "waybackkey=" + IssueKey(waybackKeys, request));
            routes["GET live.nicovideo.jp/api/getpublishstatus"] = PublishStatus;
            routes["POST live.nicovideo.jp/api/broadcast/"] = OwnerComment;
            commentServer = Listen(client => ServeXmlSocketAsync(client, commentConnections, OnComment));
            CommentPort = ((IPEndPoint)commentServer.LocalEndpoint).Port;
        }

        private Live FindLive(string id)
        {
            return Lives.FirstOrDefault(l => l.Id == id);
        }

        private static XElement Ok(string name)
        {
            return new XElement(name, new XAttribute("status", "ok"), new XAttribute("time", UnixTime(DateTimeOffset.Now)));
        }

        private int Watching(Live live)
        {
            return commentConnections.Count(c => c.Thread == live.Thread);
        }

        private Response PlayerStatus(Request request)
        {
            var live = FindLive(request.QueryValues.GetValueOrDefault("v"));
            var account = request.Account;
            if (account == null || live == null || live.Ended)
            {
                return Xml(Fail("getplayerstatus", account == null ? "notlogin" : live == null ? "notfound" : "closed"));
            }
            var owner = Accounts.FirstOrDefault(a => a.UserId == live.OwnerId);
            var community = Communities.FirstOrDefault(c => c.Id == live.CommunityId);
            var root = Ok("getplayerstatus");
            root.Add(
                new XElement("stream",
                    new XElement("id", live.Id),
                    new XElement("title", live.Title),
                    new XElement("description", live.Description),
                    new XElement("provider_type", "community"),
                    new XElement("default_community", live.CommunityId),
                    new XElement("is_owner", account.UserId == live.OwnerId ? 1 : 0),
                    new XElement("owner_id", live.OwnerId),
                    new XElement("owner_name", owner?.Nickname ?? ""),
                    new XElement("watch_count", Watching(live)),
                    new XElement("comment_count", live.Chats.Count),
                    new XElement("base_time", UnixTime(live.OpenTime)),
                    new XElement("open_time", UnixTime(live.OpenTime)),
                    new XElement("start_time", UnixTime(live.StartTime)),
                    new XElement("end_time", UnixTime(live.EndTime))),
                new XElement("user",
                    new XElement("user_id", account.UserId),
                    new XElement("nickname", account.Nickname),
                    new XElement("is_premium", account.IsPremium ? 1 : 0),
                    new XElement("userSex", account.Sex),
                    new XElement("userDomain", "jp"),
                    new XElement("userLanguage", "ja-jp"),
                    new XElement("room_label", live.CommunityId),
                    new XElement("room_seetno", Watching(live) + 1),
                    new XElement("is_join", community != null && community.MemberIds.Contains(account.UserId) ? 1 : 0)),
                new XElement("ms",
                    new XElement("addr", "127.0.0.1"),
                    new XElement("port", CommentPort),
                    new XElement("thread", live.Thread)));
            return Xml(root);
        }

        private Response HeartBeat(Request request)
        {
            var live = FindLive(request.QueryValues.GetValueOrDefault("v"));
            if (live == null)
            {
                return Xml(Fail("heartbeat", "notfound"));
            }
            var root = Ok("heartbeat");
            root.Add(new XElement("watchCount", Watching(live)), new XElement("commentCount", live.Chats.Count), new XElement("ticket", NewKey("heartbeat_")));
            return Xml(root);
        }

        /// <summary>スレッドに対するキー(postkey、waybackkey)を発行する。サインインが必要</summary>
        private string IssueKey(HashSet<string> keys, Request request)
        {
            if (request.Account == null)
            {
                return "";
            }
            var key = NewKey("");
            keys.Add(request.QueryValues.GetValueOrDefault("thread") + ":" + key);
            return key;
        }

        private string OwnerToken(Live live)
        {
            if (!ownerTokens.TryGetValue(live.Id, out var token))
            {
                token = ownerTokens[live.Id] = NewKey("owner_");
            }
            return token;
        }

        private Response PublishStatus(Request request)
        {
            var live = FindLive(request.QueryValues.GetValueOrDefault("v"));
            if (live == null || request.Account == null || request.Account.UserId != live.OwnerId)
            {
                return Xml(Fail("getpublishstatus", "permission_denied"));
            }
            var root = Ok("getpublishstatus");
            root.Add(new XElement("stream", new XElement("id", live.Id), new XElement("token", OwnerToken(live)), new XElement("allow_vote", 0)));
            return Xml(root);
        }

        private Response OwnerComment(Request request)
        {
            var live = FindLive(request.Tail);
            var form = request.Form;
            if (live == null || live.Ended || form.GetValueOrDefault("token") != OwnerToken(live))
            {
                return new Response("text/plain", "status=error");
            }
            var mail = form.GetValueOrDefault("mail") ?? "";
            AddChat(live, new Chat { Date = DateTimeOffset.Now, Mail = mail, UserId = live.OwnerId, Premium = 3, Body = form.GetValueOrDefault("body") }, null);
            return new Response("text/plain", "status=ok");
        }

        /// <summary>コメントをスレッドに加え、そのスレッドの全接続へ送る(投稿者には yourpost="1")</summary>
        private void AddChat(Live live, Chat chat, XmlSocketConnection poster)
        {
            chat.Vpos = (int)((chat.Date - live.OpenTime).TotalMilliseconds / 10);
            live.Chats.Add(chat);
            var no = live.Chats.Count;
            foreach (var connection in commentConnections.Where(c => c.Thread == live.Thread).ToList())
            {
                var element = ChatElement(live, chat, no);
                if (connection == poster)
                {
                    element.SetAttributeValue("yourpost", 1);
                }
                connection.Send(element);
            }
        }

        private static XElement ChatElement(Live live, Chat chat, int no)
        {
            return new XElement("chat",
                new XAttribute("thread", live.Thread),
                new XAttribute("no", no),
                new XAttribute("vpos", chat.Vpos),
                new XAttribute("date", UnixTime(chat.Date)),
                new XAttribute("mail", chat.Mail),
                new XAttribute("user_id", chat.UserId),
                new XAttribute("premium", chat.Premium),
                new XAttribute("anonymity", chat.Mail.Split(' ').Contains("184") ? 1 : 0),
                chat.Body);
        }

        /// <summary>コメントサーバーが受けたメッセージ</summary>
        private void OnComment(XmlSocketConnection connection, XElement message)
        {
            var thread = (string)message.Attribute("thread");
            var live = Lives.FirstOrDefault(l => l.Thread == thread);
            if (message.Name == "thread" && live != null)
            {
                connection.Thread = thread;
                var count = -(int?)message.Attribute("res_from") ?? 0;
                var chats = live.Chats.Select((chat, index) => new { chat, no = index + 1 });
                var when = (long?)message.Attribute("when");
                if (when != null && waybackKeys.Contains(thread + ":" + (string)message.Attribute("waybackkey")))
                {
                    chats = chats.Where(c => UnixTime(c.chat.Date) < when);
                }
                else if (when != null)
                {
                    chats = chats.Take(0);
                }
                connection.Send(ThreadElement(connection, live.Chats.Count));
                foreach (var c in chats.Reverse().Take(Math.Max(count, 0)).Reverse())
                {
                    connection.Send(ChatElement(live, c.chat, c.no));
                }
            }
            else if (message.Name == "chat" && live != null && connection.Thread == thread)
            {
                var valid = (string)message.Attribute("ticket") == connection.Ticket && postKeys.Contains(thread + ":" + (string)message.Attribute("postkey")) && !live.Ended;
                connection.Send(new XElement("chat_result", new XAttribute("thread", thread), new XAttribute("status", valid ? 0 : 4), new XAttribute("no", valid ? live.Chats.Count + 1 : 0)));
                if (valid)
                {
                    AddChat(live, new Chat { Date = DateTimeOffset.Now, Mail = (string)message.Attribute("mail") ?? "", UserId = (string)message.Attribute("user_id"), Premium = (int?)message.Attribute("premium") ?? 0, Body = message.Value }, connection);
                }
            }
        }

        /// <summary>スレッドへの参加要求への答え</summary>
        private static XElement ThreadElement(XmlSocketConnection connection, int lastRes)
        {
            return new XElement("thread",
                new XAttribute("resultcode", 0),
                new XAttribute("thread", connection.Thread),
                new XAttribute("last_res", lastRes),
                new XAttribute("ticket", connection.Ticket),
                new XAttribute("revision", 1),
                new XAttribute("server_time", UnixTime(DateTimeOffset.Now)));
        }

        /// <summary>
        /// XMLソケットの接続を一つ受け持つ。メッセージは送受信とも XML 要素一つと NUL バイト
        /// </summary>
        private async Task ServeXmlSocketAsync(TcpClient client, List<XmlSocketConnection> connections, Action<XmlSocketConnection, XElement> onMessage)
        {
            var connection = new XmlSocketConnection { Stream = client.GetStream(), Ticket = NewKey("ticket_") };
            lock (gate) connections.Add(connection);
            try
            {
                var buffer = new byte[4096];
                var pending = new MemoryStream();
                int count;
                while ((count = await connection.Stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    for (var i = 0; i < count; i++)
                    {
                        if (buffer[i] != 0)
                        {
                            pending.WriteByte(buffer[i]);
                            continue;
                        }
                        var message = XElement.Parse(Encoding.UTF8.GetString(pending.ToArray()));
                        pending.SetLength(0);
                        lock (gate) onMessage(connection, message);
                    }
                }
            }
            finally
            {
                lock (gate) connections.Remove(connection);
            }
        }

        private sealed class XmlSocketConnection
        {
            public Stream Stream;
            public string Thread;
            public string Ticket;

            public void Send(XElement message)
            {
                var bytes = Encoding.UTF8.GetBytes(message.ToString(SaveOptions.DisableFormatting) + "\0");
                try
                {
                    Stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
