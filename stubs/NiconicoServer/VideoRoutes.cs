// スタブ: スタンドインのうち、サインイン・動画・ユーザー・マイリストのパス。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Xml.Linq;

namespace NiconicoServer
{
    public sealed partial class NiconicoServer
    {
        private void AddVideoRoutes()
        {
            routes["POST secure.nicovideo.jp/secure/login"] = SignIn;
            routes["GET ext.nicovideo.jp/api/getthumbinfo/"] = ThumbInfo;
            routes["GET ext.nicovideo.jp/thumb/"] = ThumbPage;
            routes["GET flapi.nicovideo.jp/api/getmarquee"] = Marquee;
            routes["GET flapi.nicovideo.jp/api/getflv/"] = Flv;
            routes["GET www.nicovideo.jp/thumb_user/"] = ThumbUser;
            routes["GET www.nicovideo.jp/mylist_add/video/"] = MylistAddPage;
            routes["POST www.nicovideo.jp/api/mylist/add"] = MylistAdd;
        }

        private Account FindAccount(string mail, string password)
        {
            return Accounts.FirstOrDefault(a => a.Mail == mail && a.Password == password);
        }

        private Response SignIn(Request request)
        {
            var form = request.Form;
            var account = FindAccount(form.GetValueOrDefault("mail"), form.GetValueOrDefault("password"));
            if (request.QueryValues.GetValueOrDefault("site") == "nicolive_antenna")
            {
                return AlertSignIn(account);
            }
            var response = new Response("text/html", "<html><body>" + (account == null ? "login failed" : "logged in") + "</body></html>");
            if (account != null)
            {
                var session = NewKey("user_session_" + account.UserId + "_");
                sessions[session] = account;
                response.Headers.Add("Set-Cookie: user_session=" + session + "; Domain=.nicovideo.jp; Path=/");
            }
            return response;
        }

        private static Response Xml(XElement root)
        {
            return new Response("text/xml", root.ToString(SaveOptions.DisableFormatting));
        }

        private static XElement Fail(string name, string code)
        {
            return new XElement(name, new XAttribute("status", "fail"), new XElement("error", new XElement("code", code), new XElement("description", code)));
        }

        private Video FindVideo(string id)
        {
            return Videos.FirstOrDefault(v => v.Id == id);
        }

        private Response ThumbInfo(Request request)
        {
            var video = FindVideo(request.Tail);
            if (video == null)
            {
                return Xml(Fail("nicovideo_thumb_response", "NOT_FOUND"));
            }
            // Several values here are the same for every video: movie_type is always mp4,
            // embeddable is 1, no_live_play is 0 and last_res_body is empty. The sizes come from
            // the length alone, so a 90-second video reports size_high 90000 and size_low 45000,
            // which is no file's real size.
            return Xml(new XElement("nicovideo_thumb_response", new XAttribute("status", "ok"),
                new XElement("thumb",
                    new XElement("video_id", video.Id),
                    new XElement("title", video.Title),
                    new XElement("description", video.Description),
                    new XElement("thumbnail_url", "http://tn.nicovideo.jp/thumb/" + video.Id),
                    new XElement("first_retrieve", video.FirstRetrieve.ToString("yyyy-MM-dd'T'HH:mm:sszzz")),
                    new XElement("length", video.LengthSeconds / 60 + ":" + (video.LengthSeconds % 60).ToString("00")),
                    new XElement("movie_type", "mp4"),
                    new XElement("size_high", video.LengthSeconds * 1000),
                    new XElement("size_low", video.LengthSeconds * 500),
                    new XElement("view_counter", video.ViewCounter),
                    new XElement("comment_num", video.CommentNum),
                    new XElement("mylist_counter", video.MylistCounter),
                    new XElement("last_res_body", ""),
                    new XElement("watch_url", "http://www.nicovideo.jp/watch/" + video.Id),
                    new XElement("thumb_type", "video"),
                    new XElement("embeddable", 1),
                    new XElement("no_live_play", 0),
                    new XElement("tags", new XAttribute("domain", "jp"),
                        video.Tags.Select(tag => new XElement("tag", new XAttribute("category", tag.Category ? 1 : 0), new XAttribute("lock", tag.Lock ? 1 : 0), tag.Name))),
                    new XElement("user_id", video.UserId))));
        }

        private Response ThumbPage(Request request)
        {
            var video = FindVideo(request.Tail);
            var title = video == null ? "not found" : video.Title;
            return new Response("text/html", new XElement("html",
                new XElement("head", new XElement("title", title)),
                new XElement("body", new XElement("p", new XAttribute("class", "video_title"), title))).ToString());
        }

        private Response Marquee(Request request)
        {
            var video = FindVideo(request.Query);
            if (video == null)
            {
                return Xml(Fail("nicovideo_marquee_response", "NOT_FOUND"));
            }
            return Xml(new XElement("nicovideo_marquee_response", new XAttribute("status", "ok"),
                new XElement("marquee", new XElement("id", video.Id), new XElement("title", video.Title))));
        }

        private Response Flv(Request request)
        {
            var video = FindVideo(request.Tail);
            if (video == null)
            {
                return new Response("text/plain", "error=invalid_v1");
            }
            return new Response("text/plain", string.Join("&",
                "thread_id=" + video.ThreadId,
                "l=" + video.LengthSeconds,
                "url=" + Uri.EscapeDataString("http://smile.nicovideo.jp/smile?m=" + video.Id),
                "ms=" + Uri.EscapeDataString("http://msg.nicovideo.jp/" + video.ThreadId % 100 + "/api/")));
        }

        private Response ThumbUser(Request request)
        {
            var account = Accounts.FirstOrDefault(a => a.UserId == request.Tail);
            var body = new XElement("body");
            if (account != null)
            {
                var link = "http://www.nicovideo.jp/user/" + account.UserId;
                body.Add(new XElement("div", new XAttribute("class", "user_img"),
                        new XElement("a", new XAttribute("href", link), new XElement("img", new XAttribute("src", "http://usericon.nicovideo.jp/" + account.UserId + ".jpg")))),
                    new XElement("p", new XAttribute("class", "TXT12"),
                        new XElement("a", new XAttribute("href", link), new XElement("strong", account.Nickname))));
            }
            return new Response("text/html", "<!DOCTYPE html>" + new XElement("html", new XElement("head", new XElement("title", "user")), body));
        }

        /// <summary>マイリスト追加ページとAPIに使うトークン。アカウントごとに一つ</summary>
        private string MylistToken(Account account)
        {
            return "token-" + account.UserId + "-" + Math.Abs(account.Mail.GetHashCode()).ToString("x");
        }

        private Response MylistAddPage(Request request)
        {
            var video = FindVideo(request.Tail);
            if (request.Account == null || video == null)
            {
                return new Response("text/html", "<html><body><p>error</p></body></html>");
            }
            var html = new XElement("html",
                new XElement("head", new XElement("script", new XAttribute("type", "text/javascript"), "NicoAPI.token = \"" + MylistToken(request.Account) + "\";")),
                new XElement("body", new XElement("form",
                    new XElement("select", new XAttribute("name", "group_id"),
                        new XElement("optgroup", new XAttribute("label", "個別マイリスト"),
                            request.Account.Mylists.Select(m => new XElement("option", new XAttribute("value", m.Id), m.Name)))),
                    new XElement("input", new XAttribute("type", "hidden"), new XAttribute("name", "item_type"), new XAttribute("value", "0")),
                    new XElement("input", new XAttribute("type", "hidden"), new XAttribute("name", "item_id"), new XAttribute("value", video.Id)))));
            return new Response("text/html", "<!DOCTYPE html>" + html);
        }

        private Response MylistAdd(Request request)
        {
            var form = request.Form;
            string code = null, description = null;
            var mylist = request.Account?.Mylists.FirstOrDefault(m => m.Id == form.GetValueOrDefault("group_id"));
            var video = FindVideo(form.GetValueOrDefault("item_id"));
            if (request.Account == null)
            {
                code = "NOAUTH"; description = "ログインしていません";
            }
            else if (form.GetValueOrDefault("token") != MylistToken(request.Account))
            {
                code = "INVALIDTOKEN"; description = "トークンが正しくありません";
            }
            else if (mylist == null || video == null)
            {
                code = "NONEXIST"; description = "マイリストか動画が存在しません";
            }
            else if (mylist.VideoIds.Contains(video.Id))
            {
                code = "EXIST"; description = "すでに登録されています";
            }
            else
            {
                mylist.VideoIds.Add(video.Id);
                return new Response("application/json", JsonSerializer.Serialize(new { status = "ok" }));
            }
            return new Response("application/json", JsonSerializer.Serialize(new { status = "fail", error = new { code, description } }));
        }
    }
}
