// スタブ: スタンドインのうち、アラートのパスとアラートサーバー(XMLソケット)。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;

namespace NiconicoServer
{
    public sealed partial class NiconicoServer
    {
        private const string AlertThread = "2000000000";
        private TcpListener alertServer;
        private readonly List<XmlSocketConnection> alertConnections = new List<XmlSocketConnection>();
        private readonly Dictionary<string, Account> alertTickets = new Dictionary<string, Account>();
        private int alertCount;

        /// <summary>アラートサーバーのポート</summary>
        public int AlertPort { get; private set; }

        private void AddAlertRoutes()
        {
            routes["POST live.nicovideo.jp/api/getalertstatus"] = AlertStatus;
            routes["GET live.nicovideo.jp/api/getalertinfo"] = request => Xml(WithAlertServer(Ok("getalertstatus")));
            routes["GET live.nicovideo.jp/api/getstreaminfo/"] = StreamInfo;
            alertServer = Listen(client => ServeXmlSocketAsync(client, alertConnections, OnAlert));
            AlertPort = ((IPEndPoint)alertServer.LocalEndpoint).Port;
        }

        /// <summary>secure/login?site=nicolive_antenna の答え。チケットかエラーコード 1</summary>
        private Response AlertSignIn(Account account)
        {
            if (account == null)
            {
                return Xml(new XElement("nicovideo_user_response", new XAttribute("status", "fail"),
                    new XElement("error", new XElement("code", 1), new XElement("description", "メールアドレスかパスワードが間違っています"))));
            }
            var ticket = NewKey("nicolive_antenna_");
            alertTickets[ticket] = account;
            return Xml(new XElement("nicovideo_user_response", new XAttribute("status", "ok"), new XElement("ticket", ticket)));
        }

        private XElement WithAlertServer(XElement root)
        {
            root.Add(new XElement("ms", new XElement("addr", "127.0.0.1"), new XElement("port", AlertPort), new XElement("thread", AlertThread)));
            return root;
        }

        private Response AlertStatus(Request request)
        {
            if (!alertTickets.TryGetValue(request.Form.GetValueOrDefault("ticket") ?? "", out var account))
            {
                return Xml(Fail("getalertstatus", "incorrect_account_data"));
            }
            var root = Ok("getalertstatus");
            // Prefecture, age and sex are fixed numbers here, unlike the real service, which
            // answers with the account's own.
            root.Add(
                new XElement("user_id", account.UserId),
                new XElement("user_hash", NewKey("")),
                new XElement("user_name", account.Nickname),
                new XElement("user_prefecture", 13),
                new XElement("user_age", 20),
                new XElement("user_sex", 1),
                new XElement("is_premium", account.IsPremium ? 1 : 0),
                new XElement("communities", CommunitiesOf(account).Select(c => new XElement("community_id", c.Id))));
            return Xml(WithAlertServer(root));
        }

        private Response StreamInfo(Request request)
        {
            var live = FindLive(request.Tail);
            if (live == null)
            {
                return Xml(Fail("getstreaminfo", "not_found"));
            }
            var community = Communities.FirstOrDefault(c => c.Id == live.CommunityId);
            var root = Ok("getstreaminfo");
            root.Add(
                new XElement("request_id", live.Id),
                new XElement("streaminfo",
                    new XElement("title", live.Title),
                    new XElement("description", live.Description),
                    new XElement("provider_type", "community"),
                    new XElement("default_community", live.CommunityId)),
                new XElement("communityinfo",
                    new XElement("name", community?.Name ?? ""),
                    new XElement("thumbnail", "http://icon.nicovideo.jp/" + live.CommunityId + ".jpg")));
            return Xml(root);
        }

        private void OnAlert(XmlSocketConnection connection, XElement message)
        {
            if (message.Name == "thread")
            {
                connection.Thread = AlertThread;
                connection.Send(ThreadElement(connection, alertCount));
            }
        }

        /// <summary>放送開始をアラートサーバーの全接続へ知らせる</summary>
        private void NotifyStarted(Live live)
        {
            alertCount++;
            foreach (var connection in alertConnections)
            {
                connection.Send(new XElement("chat",
                    new XAttribute("thread", AlertThread),
                    new XAttribute("no", alertCount),
                    new XAttribute("date", UnixTime(DateTimeOffset.Now)),
                    new XAttribute("premium", 2),
                    live.Id + "," + live.CommunityId + "," + live.OwnerId));
            }
        }
    }
}
