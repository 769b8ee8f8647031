/*
 * Tests the NicoApiHelper client against the in-process NiconicoServer, which the shared
 * SiteFixture supplies. Each test makes fresh accounts through the fixture and adds videos to the
 * server's list with NewVideo. It then checks that sign-in, thumb info, marquee, flv, user and
 * mylist calls return the server's data, or fail as expected for unknown ids and signed-out
 * helpers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi;
using LibNiconico.NiconicoApi.Exceptions;
using NiconicoServer;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// xUnit runs tests in the same collection one after another, not in parallel with each other.
    /// </summary>
    [Collection("Site")]
    public class VideoTests
    {
        private readonly SiteFixture site;

        public VideoTests(SiteFixture site)
        {
            this.site = site;
        }

        private Video NewVideo(Account owner)
        {
            // Ids and thread ids grow with the server's video count. With 0 videos the id is
            // "sm9000" and the ThreadId is 1173108780.
            var video = new Video
            {
                Id = "sm" + (9000 + site.Server.Videos.Count),
                Title = "video by " + owner.Nickname,
                Description = "about <it>",
                UserId = owner.UserId,
                ThreadId = 1173108780 + site.Server.Videos.Count,
                LengthSeconds = 4530,
                FirstRetrieve = new DateTimeOffset(2007, 3, 6, 0, 33, 0, TimeSpan.FromHours(9)),
                ViewCounter = 12,
                CommentNum = 3,
                MylistCounter = 4,
            };
            video.Tags.Add(new VideoTag { Name = "音楽", Category = true, Lock = true });
            video.Tags.Add(new VideoTag { Name = "tag2" });
            // The server is shared by every test in the collection, so the add is done under a
            // lock on it.
            lock (site.Server) site.Server.Videos.Add(video);
            return video;
        }

        [Fact]
        public async Task SignIn()
        {
            var account = site.NewAccount();
            var api = new NicoApiHelper();
            Assert.False(api.IsSetAuth);
            Assert.True((await api.LoginAsync(account.Mail, account.Password)).Succeed);
            Assert.True(api.IsSetAuth);

            var other = new NicoApiHelper();
            // Copying the session into a second helper makes that helper signed in with no login
            // call of its own.
            other.SetUserSession(api.GetUserSession());
            Assert.True(other.IsSetAuth);
            Assert.True((await other.VideoApi.GetThumbInfoAsync(NewVideo(account).Id)).Succeed);

            api.ClearAuth();
            Assert.False(api.IsSetAuth);
        }

        [Fact]
        public async Task WrongPasswordDoesNotSignIn()
        {
            var account = site.NewAccount();
            var api = new NicoApiHelper();
            Assert.False((await api.LoginAsync(account.Mail, "wrong")).Succeed);
            Assert.False(api.IsSetAuth);
        }

        [Fact]
        public async Task LoginOnlyCallBeforeSignInThrows()
        {
            var api = new NicoApiHelper();
            // Calls that need a login throw NicoApiException on a helper that has not signed in.
            await Assert.ThrowsAsync<NicoApiException>(() => api.VideoApi.GetThumbInfoAsync("sm9"));
            await Assert.ThrowsAsync<NicoApiException>(() => api.MylistApi.AddMylistRequestAsync("sm9"));
        }

        [Fact]
        public async Task UserAgentReachesTheSite()
        {
            try
            {
                // The user agent is a static setting, so the finally block resets it to keep it
                // from reaching other tests.
                NicoApiHelperSettings.SetUserAgent("VideoTests");
                await new NicoApiHelper().VideoApi.GetMarqueeAsync("sm1");
                // The library adds its own marker after the given text, so only the prefix is
                // checked.
                Assert.StartsWith("VideoTests(LibNiconico", site.Server.LastUserAgent);
            }
            finally
            {
                NicoApiHelperSettings.SetUserAgent("Unknown");
            }
        }

        [Fact]
        public async Task VideoInfo()
        {
            var account = site.NewAccount();
            var video = NewVideo(account);
            var api = await site.SignInAsync(account);

            var response = await api.VideoApi.GetThumbInfoAsync(video.Id);

            Assert.True(response.Succeed);
            var thumb = response.Thumb;
            Assert.Equal(video.Id, thumb.VideoId);
            Assert.Equal(video.Title, thumb.Title);
            Assert.Equal("about <it>", thumb.Description);
            Assert.Equal(TimeSpan.FromSeconds(4530), thumb.Length);
            // DateTimeOffset equality compares instants, so only the moment must match, even if
            // the offset differs after the conversion.
            Assert.Equal(video.FirstRetrieve, new DateTimeOffset(thumb.FirstRetrieve));
            Assert.Equal(12, thumb.ViewCounter);
            Assert.Equal(3, thumb.CommentNum);
            Assert.Equal(4, thumb.MyListCounter);
            Assert.Equal(account.UserId, thumb.UserId);
            Assert.Equal(new Uri("http://www.nicovideo.jp/watch/" + video.Id), thumb.WatchUrl);
            var tags = thumb.Tags.Single();
            Assert.Equal("jp", tags.Domein);
            // The single tag group keeps the server's tag order.
            Assert.Equal(new[] { "音楽", "tag2" }, tags.Value.Select(t => t.Tag));
            Assert.True(tags.Value.First().Lock);
            Assert.False(tags.Value.Last().Category);
        }

        [Fact]
        public async Task ThumbPage()
        {
            var account = site.NewAccount();
            var video = NewVideo(account);
            var api = await site.SignInAsync(account);

            var response = await api.VideoApi.GetThumbAsync(video.Id);

            Assert.Contains(video.Title, response.Thumb.Root.Value);
        }

        [Fact]
        public async Task Marquee()
        {
            var video = NewVideo(site.NewAccount());
            var api = new NicoApiHelper();

            // The marquee call works on a helper that has never signed in.
            Assert.True((await api.VideoApi.GetMarqueeAsync(video.Id)).Succeed);
        }

        [Fact]
        public async Task FlvInfo()
        {
            var account = site.NewAccount();
            var video = NewVideo(account);
            var api = await site.SignInAsync(account);

            var flv = (await api.VideoApi.GetFlvAsync(video.Id)).FlvInfo;

            Assert.Equal(video.ThreadId.ToString(), flv.ThreadId);
            Assert.Equal(new Uri("http://smile.nicovideo.jp/smile?m=" + video.Id), flv.Url);
            Assert.Equal("msg.nicovideo.jp", flv.Ms.Host);
        }

        [Fact]
        public async Task UnknownVideo()
        {
            var api = await site.SignInAsync(site.NewAccount());

            // Ids from NewVideo start at sm9000, so "sm0" is never on the server.
            var info = await api.VideoApi.GetThumbInfoAsync("sm0");
            Assert.False(info.Succeed);
            Assert.Null(info.Thumb);
            Assert.False((await api.VideoApi.GetMarqueeAsync("sm0")).Succeed);
            var flv = (await api.VideoApi.GetFlvAsync("sm0")).FlvInfo;
            Assert.Null(flv.Ms);
            Assert.Null(flv.Url);
            // The flv call does not throw for an unknown video; it returns null Ms and Url and an
            // empty ThreadId.
            Assert.Equal("", flv.ThreadId);
        }

        [Fact]
        public async Task UserInfo()
        {
            var account = site.NewAccount();
            // The helper signs in as a second account, so this checks that one user can look up
            // another user's info.
            var api = await site.SignInAsync(site.NewAccount());

            var user = await api.UserApi.GetThumbUserAsync(account.UserId);

            Assert.Equal(account.Nickname, user.UserName);
            Assert.Contains(account.UserId, user.UserImagePath);
        }

        [Fact]
        public async Task MylistAdd()
        {
            var account = site.NewAccount();
            var mylist = new Mylist { Id = "55" + account.UserId, Name = "お気に入り" };
            account.Mylists.Add(mylist);
            var video = NewVideo(account);
            var api = await site.SignInAsync(account);

            var request = await api.MylistApi.AddMylistRequestAsync(video.Id);
            var item = request.MylistItems.Single();
            Assert.Equal("お気に入り", item.Name);
            // The item and request from AddMylistRequestAsync are passed back together to add the
            // video.
            var result = (await api.MylistApi.AddMylistExecuteAsync(item, request)).Result;

            Assert.True(result.Succeed);
            Assert.Equal(new[] { video.Id }, mylist.VideoIds);

            // Adding the same video to the same mylist again fails, and the server's message for
            // that case comes back as the Description.
            var again = (await api.MylistApi.AddMylistExecuteAsync(item, request)).Result;
            Assert.False(again.Succeed);
            Assert.Equal("すでに登録されています", again.Description);
        }
    }
}
