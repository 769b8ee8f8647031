/*
 * Exercises the broadcast API against the local site: which communities an owner may broadcast in,
 * creating a live and its errors, wait info before start, starting, and stopping a live while a
 * viewer is connected. OwnerAsync gives each test a fresh signed-in owner with one level-5
 * community, and CreateAsync builds a live in that owner's first broadcastable community. Tests
 * with a second owner or a viewer check that only the live's owner can start or stop it.
 */
using System.Linq;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi;
using LibNiconico.NiconicoApi.Lives.Broadcast;
using LibNiconico.NiconicoApi.Lives.Comments;
using NiconicoServer;
using Xunit;
using static BackEnd.Tests.SiteFixture;

namespace BackEnd.Tests
{
    [Collection("Site")]
    public class BroadcastTests
    {
        private readonly SiteFixture site;

        public BroadcastTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>An owner with one community of level 5 and no live, signed in.</summary>
        private async Task<(NicoApiHelper api, Account owner, Community community)> OwnerAsync()
        {
            var owner = site.NewAccount();
            // The id and name come from the owner's user id, so each owner's community is
            // distinct; user 1004 gets co81004.
            var community = new Community { Id = "co8" + owner.UserId, Name = "コミュニティ" + owner.UserId, Level = 5 };
            community.MemberIds.Add(owner.UserId);
            // Server lists are changed under a lock on the server, as SiteFixture does when adding
            // accounts and lives.
            lock (site.Server) site.Server.Communities.Add(community);
            return (await site.SignInAsync(owner), owner, community);
        }

        private static async Task<NicoLiveBroadcastCreateResponse> CreateAsync(NicoApiHelper api, string title = "新しい放送")
        {
            var info = await api.BroadcastApi.GetBroadcastableInfoAsync();
            // First is enough because OwnerAsync gives the owner exactly one community.
            var query = new NicoLiveBroadcastCreateQueryInfo { Title = title, Description = "説明", DefaultCommunity = info.BroadcastableCommunityInfos.First() };
            query.Tags.Add("タグ", true);
            return await api.BroadcastApi.CreateLiveBroadcastAsync(query);
        }

        [Fact]
        public async Task BroadcastableCommunities()
        {
            var (api, owner, community) = await OwnerAsync();
            // A second community of level 12, added after the one from OwnerAsync.
            lock (site.Server) site.Server.Communities.Add(new Community { Id = "co7" + owner.UserId, Name = "another", Level = 12, MemberIds = { owner.UserId } });

            var info = await api.BroadcastApi.GetBroadcastableInfoAsync();

            Assert.True(info.Succeed);
            // Expected in the order the communities were added, the level-5 one first.
            Assert.Equal(new[] { community.Id, "co7" + owner.UserId }, info.BroadcastableCommunityInfos.Select(c => c.CommunityId));
            // Each community's name comes back as its Description.
            Assert.Equal(new[] { community.Name, "another" }, info.BroadcastableCommunityInfos.Select(c => c.Description));
            Assert.Equal(new[] { 5, 12 }, info.BroadcastableCommunityInfos.Select(c => c.CommunityLevel));
        }

        [Fact]
        public async Task Create()
        {
            var (api, owner, community) = await OwnerAsync();

            var created = await CreateAsync(api);

            Assert.True(created.Succeed);
            var status = await api.LiveApi.GetPlayerStatusAsync(created.LiveInfo.LiveId);
            Assert.True(status.Succeed);
            Assert.Equal("新しい放送", status.PlayerStatus.Stream.Title);
            Assert.Equal(community.Id, status.PlayerStatus.Stream.DefaultCommunity);
            Assert.True(status.PlayerStatus.Stream.IsOwner);
        }

        [Fact]
        public async Task CreateErrors()
        {
            var (api, owner, community) = await OwnerAsync();

            // An empty title is refused with CreateBroadcastFailed and the server's message for a
            // missing title.
            var untitled = await CreateAsync(api, "");
            Assert.Equal(NicoLiveBroadcastResultCode.CreateBroadcastFailed, untitled.ResultCode);
            Assert.Equal("タイトルを入力してください", untitled.Message);

            var first = await CreateAsync(api);
            // While the first live is still reserved, a second create fails with
            // ReservedOtherBroadcast and names the first live in OtherLiveInfo.
            var second = await CreateAsync(api);
            Assert.Equal(NicoLiveBroadcastResultCode.ReservedOtherBroadcast, second.ResultCode);
            Assert.Equal(first.LiveInfo.LiveId, second.OtherLiveInfo.LiveId);
        }

        [Fact]
        public async Task WaitInfo()
        {
            var (api, owner, community) = await OwnerAsync();
            var created = await CreateAsync(api);

            var wait = await api.BroadcastApi.GetWaitInfoAsync(created.LiveInfo);

            Assert.True(wait.Succeed);
            // Before start the stream can be started, its current status is still Undefined and
            // some time remains.
            Assert.Equal(NicoLiveBroadcastWaitInfoStreamStatus.StartPossible, wait.StreamStatus);
            Assert.Equal(NicoLiveBroadcastWaitInfoCurrentStatus.Undefined, wait.CurrentStatus);
            Assert.True(wait.RemainTime > 0);
        }

        [Fact]
        public async Task Start()
        {
            var (api, owner, community) = await OwnerAsync();
            var created = await CreateAsync(api);
            // A second signed-in owner who doesn't own the live.
            var (other, _, _) = await OwnerAsync();

            // Starting another owner's live fails; the real owner's attempt right after still
            // succeeds, so the failed one left the live as it was.
            Assert.False((await other.BroadcastApi.StartBroadcastAsync(created.LiveInfo)).Succeed);
            Assert.True((await api.BroadcastApi.StartBroadcastAsync(created.LiveInfo)).Succeed);

            var wait = await api.BroadcastApi.GetWaitInfoAsync(created.LiveInfo);
            // After start the wait info reports the live as on air.
            Assert.Equal(NicoLiveBroadcastWaitInfoCurrentStatus.Onair, wait.CurrentStatus);
        }

        [Fact]
        public async Task Stop()
        {
            var (api, owner, community) = await OwnerAsync();
            // NewLive gives a live already on air with five past chats, so a viewer can join at
            // once.
            var live = site.NewLive(owner);
            var viewerApi = await site.SignInAsync(site.NewAccount());
            var viewer = (await viewerApi.LiveApi.ConnectLiveAsync(live.Id)).CommentClient;
            var closed = new TaskCompletionSource<NicoLiveCommentClientCloseEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            var joined = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            viewer.Closed += args => closed.TrySetResult(args);
            // The thread message comes once the viewer has joined; waiting for it makes sure the
            // viewer is in before the live is stopped.
            viewer.ThreadReceived += args => joined.TrySetResult(true);
            await viewer.ConnectAsync();
            await Within(joined);

            // A signed-in viewer who isn't the owner can't stop the live.
            Assert.False((await viewerApi.BroadcastApi.StopBroadcastAsync(live.Id)).Succeed);
            Assert.True((await api.BroadcastApi.StopBroadcastAsync(live.Id)).Succeed);

            // Stopping closes the viewer's comment connection from the server side; a null
            // Exception means it closed without an error.
            Assert.Null((await Within(closed)).Exception);
            Assert.False(viewer.Connected);
            // Once stopped, player status for the live fails.
            Assert.False((await api.LiveApi.GetPlayerStatusAsync(live.Id)).Succeed);
            viewer.Dispose();
        }
    }
}
