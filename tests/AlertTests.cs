/*
 * Signs accounts in to the alert API of the local server that SiteFixture runs, then checks alert
 * status, alert info, stream info and a live-start notice pushed to a connected alert client. Each
 * test takes fresh accounts and lives from the shared fixture, so data made by other tests doesn't
 * show up in its lists. Events are turned into tasks with TaskCompletionSource and awaited through
 * Within, which fails the test after ten seconds instead of hanging.
 */
using System.Linq;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi;
using LibNiconico.NiconicoApi.Alert;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Lives.Broadcast;
using Xunit;
using static BackEnd.Tests.SiteFixture;

namespace BackEnd.Tests
{
    /// <summary>
    /// Puts the class in the Site collection, so xUnit gives it the one SiteFixture shared there
    /// and doesn't run those classes in parallel.
    /// </summary>
    [Collection("Site")]
    public class AlertTests
    {
        private readonly SiteFixture site;

        public AlertTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public async Task AlertSignIn()
        {
            var account = site.NewAccount();
            var alert = new NicoAlertApiHelper();

            var login = await alert.LoginAsync(account.Mail, account.Password);

            Assert.True(login.Succeed);
            Assert.True(alert.IsSetAuth);
        }

        [Fact]
        public async Task WrongPassword()
        {
            var account = site.NewAccount();
            var alert = new NicoAlertApiHelper();

            var login = await alert.LoginAsync(account.Mail, "wrong");

            Assert.False(login.Succeed);
            // A failed login reports its reason as an error code and leaves the helper without
            // authentication.
            Assert.Equal(NicoAlertErrorCode.InvalidMailOrPassword, login.Error.Code);
            Assert.False(alert.IsSetAuth);
        }

        [Fact]
        public async Task AlertStatus()
        {
            var account = site.NewAccount(premium: true);
            var live = site.NewLive(account);
            var alert = new NicoAlertApiHelper();
            await alert.LoginAsync(account.Mail, account.Password);

            var status = await alert.GetAlertStatusAsync();

            Assert.True(status.Succeed);
            Assert.Equal(account.UserId, status.AlertStatus.UserId);
            Assert.Equal(account.Nickname, status.AlertStatus.UserName);
            Assert.True(status.AlertStatus.IsPremium);
            // NewLive put the owner in one new community and this new account has no other, so
            // exactly that one id is listed.
            Assert.Equal(new[] { live.CommunityId }, status.AlertStatus.Communities);
            Assert.Equal(site.Server.AlertPort, status.AlertStatus.MessageServer.Port);
            Assert.NotNull(status.AlertClient);
        }

        [Fact]
        public async Task AlertStatusBeforeSignInThrows()
        {
            // With no login the status call throws rather than returning a failed result; the
            // message is matched against the library's own not-login exception.
            var error = await Assert.ThrowsAsync<NicoApiException>(() => new NicoAlertApiHelper().GetAlertStatusAsync());
            Assert.Equal(NicoApiException.CreateNotLoginException().Message, error.Message);
        }

        [Fact]
        public async Task AlertInfo()
        {
            // Alert info needs no login, unlike alert status.
            var info = await new NicoAlertApiHelper().GetAlertInfoAsync();

            Assert.True(info.Succeed);
            Assert.Equal("127.0.0.1", info.AlertStatus.MessageServer.Addr);
            Assert.NotNull(info.AlertClient);
        }

        [Fact]
        public async Task StreamInfo()
        {
            var live = site.NewLive(site.NewAccount());
            var alert = new NicoAlertApiHelper();

            var info = await alert.GetStreamInfoAsync(live.Id);

            Assert.True(info.Succeed);
            Assert.Equal(live.Title, info.AlertStreamInfo.Title);
            Assert.Equal(live.CommunityId, info.AlertStreamInfo.DefaultCommunity);
            Assert.Equal(site.Server.Communities.Single(c => c.Id == live.CommunityId).Name, info.AlertCommunityInfo.Name);
            // An id with no live behind it gives a failed result, not an exception.
            Assert.False((await alert.GetStreamInfoAsync("lv999999")).Succeed);
        }

        [Fact]
        public async Task LiveStartNotice()
        {
            var client = (await new NicoAlertApiHelper().GetAlertInfoAsync()).AlertClient;
            // RunContinuationsAsynchronously keeps the awaiting test code off the thread that
            // raises Received.
            var received = new TaskCompletionSource<NiconicoAlertNotificationMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Only the first message of the first batch counts; TrySetResult ignores later ones.
            client.Received += args => received.TrySetResult(args.Messages.First());
            // The client connects before the broadcast starts, so the start notice reaches it.
            await client.ConnectAsync();
            Assert.True(client.Connected);

            var owner = site.NewAccount();
            var api = await site.SignInAsync(owner);
            // The owner is the only member and has no other community, so the broadcastable info
            // lists just this one and Single succeeds.
            var community = new NiconicoServer.Community { Id = "co9" + owner.UserId, Name = "alert community", Level = 1, MemberIds = { owner.UserId } };
            lock (site.Server) site.Server.Communities.Add(community);
            var created = await api.BroadcastApi.CreateLiveBroadcastAsync(new NicoLiveBroadcastCreateQueryInfo
            {
                Title = "alert",
                DefaultCommunity = (await api.BroadcastApi.GetBroadcastableInfoAsync()).BroadcastableCommunityInfos.Single(),
            });
            Assert.True((await api.BroadcastApi.StartBroadcastAsync(created.LiveInfo)).Succeed);

            // A notice body is the live id, community id and owner's user id joined by commas, so
            // for user 1003 it ends with ",co91003,1003".
            Assert.Equal(created.LiveInfo.LiveId + "," + community.Id + "," + owner.UserId, (await Within(received)).Body);
            client.Close();
            Assert.False(client.Connected);
        }
    }
}
