// スタブ: スタンドインのうち、放送枠の作成・待機情報・開始・終了のパス。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NiconicoServer
{
    public sealed partial class NiconicoServer
    {
        private void AddBroadcastRoutes()
        {
            routes["GET live.nicovideo.jp/editstream"] = EditStreamPage;
            routes["POST live.nicovideo.jp/editstream"] = EditStream;
            routes["GET live.nicovideo.jp/watch/"] = WatchPage;
            routes["GET live.nicovideo.jp/api/getwaitinfo"] = WaitInfo;
            routes["GET live.nicovideo.jp/api/configurestream/"] = ConfigureStream;
        }

        private static Response Html(params object[] body)
        {
            return new Response("text/html", "<!DOCTYPE html>" + new XElement("html", new XElement("head", new XElement("title", "live")), new XElement("body", body)));
        }

        private static XElement ErrorMessage(string message)
        {
            return new XElement("ul", new XElement("li", new XAttribute("id", "error_message"), message));
        }

        private IEnumerable<Community> CommunitiesOf(Account account)
        {
            return Communities.Where(c => account != null && c.MemberIds.Contains(account.UserId));
        }

        private Response EditStreamPage(Request request)
        {
            return Html(new XElement("form", new XAttribute("id", "editstream"),
                new XElement("select", new XAttribute("name", "default_community"),
                    CommunitiesOf(request.Account).Select(c => new XElement("option", new XAttribute("value", c.Id), new XAttribute("class", "comlv" + c.Level), c.Name)))));
        }

        /// <summary>
        /// 入力フォームの送信には確認ページを、確認フォーム(confirm 付き)の送信には放送の作成と /watch/lvN への 302 を返す
        /// </summary>
        private Response EditStream(Request request)
        {
            var form = request.Form;
            var community = CommunitiesOf(request.Account).FirstOrDefault(c => c.Id == form.GetValueOrDefault("default_community"));
            if (string.IsNullOrEmpty(form.GetValueOrDefault("title")))
            {
                return Html(ErrorMessage("タイトルを入力してください"));
            }
            if (community == null)
            {
                return Html(ErrorMessage("放送できるコミュニティではありません"));
            }
            if (!form.ContainsKey("confirm"))
            {
                return Html(new XElement("form", new XAttribute("id", "esf"), new XAttribute("method", "post"),
                    // 空の値の欄は value 属性なしで書く
                    form.Where(field => field.Key != "submit_ok").Select(field => new XElement("input", new XAttribute("type", "hidden"), new XAttribute("name", field.Key), field.Value == "" ? null : new XAttribute("value", field.Value))),
                    new XElement("input", new XAttribute("type", "hidden"), new XAttribute("name", "confirm"), new XAttribute("value", NewKey("ulck_"))),
                    new XElement("input", new XAttribute("type", "submit"), new XAttribute("name", "submit_back"), new XAttribute("value", "戻る"))));
            }
            var held = Lives.FirstOrDefault(l => l.OwnerId == request.Account.UserId && !l.Ended);
            if (held != null)
            {
                return Html(ErrorMessage("既にこの時間に予約をしているか、放送中です(" + held.Id + ")"));
            }
            var now = DateTimeOffset.Now;
            var live = new Live
            {
                Id = "lv" + (Lives.Select(l => long.Parse(l.Id.Substring(2))).DefaultIfEmpty(0).Max() + 1),
                Title = form["title"],
                Description = form.GetValueOrDefault("description") ?? "",
                CommunityId = community.Id,
                OwnerId = request.Account.UserId,
                OpenTime = now,
                StartTime = now,
                EndTime = now.AddMinutes(30),
            };
            Lives.Add(live);
            var response = new Response("text/html", "");
            response.Status = "302 Found";
            response.Headers.Add("Location: http://live.nicovideo.jp/watch/" + live.Id);
            return response;
        }

        private Response WatchPage(Request request)
        {
            var live = FindLive(request.Tail);
            return Html(new XElement("h1", live == null ? "not found" : live.Title));
        }

        private Response WaitInfo(Request request)
        {
            var live = FindLive(request.QueryValues.GetValueOrDefault("v"));
            if (live == null)
            {
                return Xml(Fail("getwaitinfo", "notfound"));
            }
            var root = Ok("getwaitinfo");
            root.Add(new XElement("waitinfo",
                new XElement("count", 0),
                new XElement("charge_flag", 0),
                new XElement("stream_status", live.OnAir || live.Ended ? 1 : 2),
                new XElement("start_time", live.StartTime.ToString("yyyy-MM-dd'T'HH:mm:sszzz")),
                new XElement("remain_time", Math.Max(0, (long)(live.EndTime - DateTimeOffset.Now).TotalSeconds)),
                new XElement("currentstatus", live.Ended ? "closed" : live.OnAir ? "onair" : "wait")));
            return Xml(root);
        }

        /// <summary>key=exclude で放送を開始し、key=end_now で終了してスレッドの全接続へ /disconnect を送る</summary>
        private Response ConfigureStream(Request request)
        {
            var live = FindLive(request.Tail);
            var query = request.QueryValues;
            if (live == null || live.Ended || query.GetValueOrDefault("token") != OwnerToken(live))
            {
                return Xml(Fail("response_configurestream", "permission_denied"));
            }
            switch (query.GetValueOrDefault("key"))
            {
                case "exclude":
                    live.OnAir = true;
                    NotifyStarted(live);
                    break;
                case "end_now":
                    live.OnAir = false;
                    live.Ended = true;
                    AddChat(live, new Chat { Date = DateTimeOffset.Now, UserId = live.OwnerId, Premium = 2, Body = "/disconnect" }, null);
                    break;
                default:
                    return Xml(Fail("response_configurestream", "unknown"));
            }
            return Xml(Ok("response_configurestream"));
        }
    }
}
