/*
 * Starts an in-process NiconicoServer seeded with one account, one video, one community and one
 * running live broadcast, then routes the library's HTTP traffic to it through the default web
 * proxy. The library then signs in, reads video and uploader details, connects to the live
 * broadcast and posts a comment. The comment handlers are attached before connecting, so the chats
 * the server replays on join are printed. Main finishes when the program's own comment comes back
 * marked as its post, or fails after ten seconds.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi;
using LibNiconico.NiconicoApi.Lives.Comments;
using NiconicoServer;

namespace NiconicoExample
{
    /// <summary>
    /// 動画サイトのスタンドインを起動し、ライブラリをそこへ向けて、サインインと動画情報の取得を行う
    /// </summary>
    internal static class Program
    {
        private static async Task Main()
        {
            using (var server = new NiconicoServer.NiconicoServer())
            {
                // The account's UserId ties together the video uploader, the community member and
                // the live owner below, and its mail and password are the credentials LoginAsync
                // uses.
                var account = new Account { Mail = "example@example.com", Password = "secret", UserId = "12345", Nickname = "投稿者さん" };
                server.Accounts.Add(account);
                var video = new Video { Id = "sm9", Title = "例の動画", Description = "スタンドインの動画です", UserId = account.UserId, ThreadId = 1173108780, LengthSeconds = 320, FirstRetrieve = DateTimeOffset.Now };
                video.Tags.Add(new VideoTag { Name = "例", Lock = true });
                server.Videos.Add(video);
                var community = new Community { Id = "co1", Name = "例のコミュニティ", Level = 3 };
                community.MemberIds.Add(account.UserId);
                server.Communities.Add(community);
                // The live is on air, started five minutes ago and ends in an hour; it is not
                // marked ended, which the player status request requires.
                var live = new Live { Id = "lv1", Title = "例の生放送", CommunityId = community.Id, OwnerId = account.UserId, OpenTime = DateTimeOffset.Now.AddMinutes(-5), StartTime = DateTimeOffset.Now.AddMinutes(-5), EndTime = DateTimeOffset.Now.AddHours(1), OnAir = true };
                // One earlier chat gives the comment client history to receive right after
                // joining.
                live.Chats.Add(new Chat { Date = DateTimeOffset.Now.AddMinutes(-1), UserId = "777", Body = "わこつ" });
                server.Lives.Add(live);

                // ライブラリはそのままで、.NET の標準設定でスタンドインへ向ける
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.ProxyPort);
                // Accepts a server certificate only when its hash string equals that of
                // server.Certificate; the callback applies process-wide to connections made
                // through ServicePointManager.
                ServicePointManager.ServerCertificateValidationCallback =
                    (sender, certificate, chain, errors) => certificate != null && certificate.GetCertHashString() == server.Certificate.GetCertHashString();
                NicoApiHelperSettings.SetUserAgent("NiconicoExample");

                var api = new NicoApiHelper();
                var login = await api.LoginAsync(account.Mail, account.Password);
                Console.WriteLine("signed in: " + login.Succeed);

                // Video sm9 is the one added above; its UserId feeds the uploader lookup.
                var info = await api.VideoApi.GetThumbInfoAsync("sm9");
                Console.WriteLine("video: " + info.Thumb.VideoId + " " + info.Thumb.Title + " (" + info.Thumb.Length + ")");
                Console.WriteLine("description: " + info.Thumb.Description);

                var user = await api.UserApi.GetThumbUserAsync(info.Thumb.UserId);
                Console.WriteLine("uploader: " + user.UserName);

                // Returns both the player status and a comment client for the broadcast, whose
                // ConnectAsync is called below.
                var connection = await api.LiveApi.ConnectLiveAsync("lv1");
                Console.WriteLine("live: " + connection.PlayerStatusResponse.PlayerStatus.Stream.Title);
                // Completed from the chat handler; TrySetResult lets a second own post pass
                // without an exception.
                var posted = new TaskCompletionSource<bool>();
                using (var client = connection.CommentClient)
                {
                    // Handlers run once per received batch, possibly off the main thread.
                    client.ChatReceived += args =>
                    {
                        foreach (var chat in args.ChatComments)
                        {
                            Console.WriteLine("comment " + chat.No + (chat.YourPost ? " (mine)" : "") + ": " + chat.Body);
                            if (chat.YourPost)
                            {
                                posted.TrySetResult(true);
                            }
                        }
                    };
                    client.ChatResultReceived += args => Console.WriteLine("posted: " + args.ChatResult.Status.Succeed);
                    await client.ConnectAsync();
                    await client.SendAsync(new NicoLiveSubmitChatComment { Body = "こんにちは" });
                    // WaitAsync throws a TimeoutException if the own post is not echoed within ten
                    // seconds, which ends Main with that exception after the client and server are
                    // disposed.
                    await posted.Task.WaitAsync(TimeSpan.FromSeconds(10));
                }
            }
        }
    }
}
