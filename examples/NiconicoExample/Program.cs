using System;
using System.Net;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi;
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
                var account = new Account { Mail = "example@example.com", Password = "secret", UserId = "12345", Nickname = "投稿者さん" };
                server.Accounts.Add(account);
                var video = new Video { Id = "sm9", Title = "例の動画", Description = "スタンドインの動画です", UserId = account.UserId, ThreadId = 1173108780, LengthSeconds = 320, FirstRetrieve = DateTimeOffset.Now };
                video.Tags.Add(new VideoTag { Name = "例", Lock = true });
                server.Videos.Add(video);

                // ライブラリはそのままで、.NET の標準設定でスタンドインへ向ける
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.ProxyPort);
                ServicePointManager.ServerCertificateValidationCallback =
                    (sender, certificate, chain, errors) => certificate != null && certificate.GetCertHashString() == server.Certificate.GetCertHashString();
                NicoApiHelperSettings.SetUserAgent("NiconicoExample");

                var api = new NicoApiHelper();
                var login = await api.LoginAsync(account.Mail, account.Password);
                Console.WriteLine("signed in: " + login.Succeed);

                var info = await api.VideoApi.GetThumbInfoAsync("sm9");
                Console.WriteLine("video: " + info.Thumb.VideoId + " " + info.Thumb.Title + " (" + info.Thumb.Length + ")");
                Console.WriteLine("description: " + info.Thumb.Description);

                var user = await api.UserApi.GetThumbUserAsync(info.Thumb.UserId);
                Console.WriteLine("uploader: " + user.UserName);
            }
        }
    }
}
