/*
 * Tests the live-watching API: player status, errors for unknown and ended lives, sending and
 * receiving chats on the comment client, owner comments, past comments chosen by ResFrom, and the
 * heartbeat poller. Viewer gathers every chat its client receives and lets a test await the first
 * chat matching a predicate, whether it arrived before or after the call. ConnectAsync signs an
 * account in, connects it to a live and hooks Viewer.OnChat before connecting so the past chats
 * sent on join are caught. Each live from NewLive has five past chats, "past 1" to "past 5", which
 * several counts below rest on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi;
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.HeartBeat;
using LibNiconico.NiconicoApi.Lives.Comments;
using LibNiconico.NiconicoApi.Lives.WayBackKey;
using LibNiconico.NiconicoApi.Utils;
using NiconicoServer;
using Xunit;
using static BackEnd.Tests.SiteFixture;

namespace BackEnd.Tests
{
    [Collection("Site")]
    public class LiveTests
    {
        private readonly SiteFixture site;

        public LiveTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A connected comment client and the chat bodies it receives, in order.</summary>
        private sealed class Viewer : IDisposable
        {
            public INicoLiveCommentClient Client;
            public readonly List<NicoLiveChatComment> Chats = new List<NicoLiveChatComment>();
            /// <summary>
            /// Pending waits: each predicate with the source that OnChat completes when a matching
            /// chat arrives.
            /// </summary>
            private readonly List<(Func<NicoLiveChatComment, bool> match, TaskCompletionSource<NicoLiveChatComment> source)> waits = new List<(Func<NicoLiveChatComment, bool>, TaskCompletionSource<NicoLiveChatComment>)>();

            public Task<NicoLiveChatComment> NextChat(Func<NicoLiveChatComment, bool> match)
            {
                var source = new TaskCompletionSource<NicoLiveChatComment>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Checking received chats and registering the wait under the same lock OnChat
                // takes means a chat arriving in between can't be missed.
                lock (Chats)
                {
                    // An earlier match is returned at once, so asking twice for the same body
                    // gives the same chat again.
                    var found = Chats.FirstOrDefault(match);
                    if (found != null) source.SetResult(found); else waits.Add((match, source));
                }
                return Within(source);
            }

            public void OnChat(NicoLiveCommentClientChatCommentEventArgs args)
            {
                lock (Chats)
                {
                    Chats.AddRange(args.ChatComments);
                    // ToList copies the waits so entries can be removed inside the loop; each
                    // satisfied wait gets the first matching chat of this batch.
                    foreach (var wait in waits.ToList().Where(w => args.ChatComments.Any(w.match)))
                    {
                        wait.source.TrySetResult(args.ChatComments.First(wait.match));
                        waits.Remove(wait);
                    }
                }
            }

            public void Dispose()
            {
                Client.Dispose();
            }
        }

        private async Task<Viewer> ConnectAsync(Account account, Live live, NicoLiveCommentConnectionExtendInfo extendInfo = null)
        {
            var api = await site.SignInAsync(account);
            var connection = await api.LiveApi.ConnectLiveAsync(live.Id);
            Assert.True(connection.Succeed);
            var viewer = new Viewer { Client = connection.CommentClient };
            viewer.Client.ChatReceived += viewer.OnChat;
            // Handlers are attached before connecting, since past chats can arrive as soon as the
            // connection opens; a null extendInfo becomes a default one.
            await viewer.Client.ConnectAsync(extendInfo ?? new NicoLiveCommentConnectionExtendInfo());
            return viewer;
        }

        [Fact]
        public async Task PlayerStatus()
        {
            var owner = site.NewAccount(premium: true);
            // Sex is set on the account after it was registered; the status below must report it
            // as 1.
            owner.Sex = 1;
            var live = site.NewLive(owner);
            var api = await site.SignInAsync(owner);

            var response = await api.LiveApi.GetPlayerStatusAsync(live.Id);

            Assert.True(response.Succeed);
            var status = response.PlayerStatus;
            Assert.Equal(live.Id, status.Stream.Id);
            Assert.Equal(live.Title, status.Stream.Title);
            Assert.Equal(live.Description, status.Stream.Description);
            Assert.Equal(live.CommunityId, status.Stream.DefaultCommunity);
            Assert.True(status.Stream.IsOwner);
            Assert.Equal(owner.Nickname, status.Stream.OwnerName);
            // Compared as Unix seconds because the status gives a DateTime and the live a
            // DateTimeOffset; new DateTimeOffset reads the DateTime's Kind, and whole seconds drop
            // sub-second differences.
            Assert.Equal(live.OpenTime.ToUnixTimeSeconds(), new DateTimeOffset(status.Stream.OpenTime).ToUnixTimeSeconds());
            Assert.Equal(owner.UserId, status.User.UserId);
            Assert.Equal(owner.Nickname, status.User.NickName);
            Assert.True(status.User.IsPremium);
            Assert.True(status.User.IsJoin);
            Assert.Equal(1, status.User.UserSex);
            Assert.Equal("127.0.0.1", status.Ms.Addr);
            Assert.Equal(site.Server.CommentPort, status.Ms.Port);
            // The status holds the thread as a number while the live holds it as a string.
            Assert.Equal(live.Thread, status.Ms.Thread.ToString());
        }

        [Fact]
        public async Task UnknownAndEndedLives()
        {
            var owner = site.NewAccount();
            var ended = site.NewLive(owner);
            // Marked ended after creation, so the live exists but is over.
            ended.Ended = true;
            var api = await site.SignInAsync(owner);

            var unknown = await api.LiveApi.GetPlayerStatusAsync("lv999999");
            Assert.False(unknown.Succeed);
            Assert.Equal(NicoErrorCode.NotFound, unknown.Error.Code);

            var closed = await api.LiveApi.ConnectLiveAsync(ended.Id);
            Assert.False(closed.Succeed);
            // ConnectLiveAsync carries the failure in the player status response it got.
            Assert.Equal(NicoErrorCode.Closed, closed.PlayerStatusResponse.Error.Code);
        }

        [Fact]
        public async Task LoginOnlyCallBeforeSignInThrows()
        {
            // A login-only call on a helper that never signed in throws instead of returning a
            // failed result.
            await Assert.ThrowsAsync<NicoApiException>(() => new NicoApiHelper().LiveApi.GetPlayerStatusAsync("lv1"));
        }

        [Fact]
        public async Task LiveComments()
        {
            var owner = site.NewAccount();
            var live = site.NewLive(owner);
            var account = site.NewAccount();
            var api = await site.SignInAsync(account);
            var connection = await api.LiveApi.ConnectLiveAsync(live.Id);
            // Built by hand rather than with ConnectAsync so the thread and chat-result handlers
            // can be attached before connecting.
            var viewer = new Viewer { Client = connection.CommentClient };
            var thread = new TaskCompletionSource<NicoLiveThreadComment>(TaskCreationOptions.RunContinuationsAsynchronously);
            var result = new TaskCompletionSource<NicoLiveChatResultComment>(TaskCreationOptions.RunContinuationsAsynchronously);
            viewer.Client.ThreadReceived += args => thread.TrySetResult(args.ThreadComment);
            viewer.Client.ChatResultReceived += args => result.TrySetResult(args.ChatResult);
            viewer.Client.ChatReceived += viewer.OnChat;

            // Disposing viewer disposes its client, which the Connected check after the block
            // relies on.
            using (viewer)
            using (var other = await ConnectAsync(site.NewAccount(), live))
            {
                await viewer.Client.ConnectAsync();
                Assert.True(viewer.Client.Connected);
                Assert.Equal(live.Thread, (await Within(thread)).Thread);
                // LastRes is the number of the newest chat: five past chats give 5.
                Assert.Equal(5, (await Within(thread)).LastRes);
                // Waiting for the last past chat makes sure all five are in Chats before their
                // order is checked.
                await viewer.NextChat(c => c.Body == "past 5");
                Assert.Equal(new[] { "past 1", "past 2", "past 3", "past 4", "past 5" }, viewer.Chats.Select(c => c.Body));

                await viewer.Client.SendAsync(new NicoLiveSubmitChatComment { Body = "hello" });

                Assert.True((await Within(result)).Status.Succeed);
                // The sent chat takes the next number after the five past ones, 6.
                Assert.Equal(6, (await Within(result)).No);
                var received = await other.NextChat(c => c.Body == "hello");
                Assert.Equal(account.UserId, received.UserId);
                // Another viewer sees the sender's user id with YourPost false; the sender's own
                // copy has YourPost true.
                Assert.False(received.YourPost);
                Assert.True((await viewer.NextChat(c => c.Body == "hello")).YourPost);
            }
            Assert.False(viewer.Client.Connected);
        }

        [Fact]
        public async Task HeartBeat()
        {
            var owner = site.NewAccount();
            var live = site.NewLive(owner);
            using (var viewer = await ConnectAsync(site.NewAccount(), live))
            {
                var api = await site.SignInAsync(owner);
                // The owner only takes the heartbeat client here and never connects this
                // connection's comment client.
                var heartBeat = (await api.LiveApi.ConnectLiveAsync(live.Id)).HeartBeatClient;
                var received = new TaskCompletionSource<NicoHeartBeat>(TaskCreationOptions.RunContinuationsAsynchronously);
                heartBeat.Received += args => received.TrySetResult(args.Response.HeartBeat);
                heartBeat.ReceiveTimeSpan = TimeSpan.FromMilliseconds(100);

                heartBeat.Start();
                var beat = await Within(received);
                heartBeat.Stop();

                // Only the viewer's comment client is connected, so the watch count is 1; the
                // comment count is the five past chats.
                Assert.Equal(1, beat.WatchCount);
                Assert.Equal(5, beat.CommentCount);

                // Started again once the stopped loop has ended, it polls again.
                await Task.Delay(500);
                // A fresh source, since the old one is already completed and couldn't report a new
                // beat.
                received = new TaskCompletionSource<NicoHeartBeat>(TaskCreationOptions.RunContinuationsAsynchronously);
                heartBeat.Start();
                Assert.Equal(1, (await Within(received)).WatchCount);
                heartBeat.Stop();
            }
        }

        [Fact]
        public async Task OwnerComment()
        {
            var owner = site.NewAccount();
            var live = site.NewLive(owner);
            using (var viewer = await ConnectAsync(site.NewAccount(), live))
            using (var broadcaster = await ConnectAsync(owner, live))
            {
                // The owner's own connection is marked as the owner's.
                Assert.True(broadcaster.Client.ConnectionInfo.IsOwner);

                Assert.True(await broadcaster.Client.SendOwnerChatCommentAsync(new NicoLiveOwnerChatComment { Body = "from the owner" }));

                var chat = await viewer.NextChat(c => c.Body == "from the owner");
                // The viewer sees the owner's chat with user type Owner.
                Assert.Equal(NicoChatCommentUserType.Owner, chat.Premium.UserType);
                // A viewer who isn't the owner gets false; the check after the block confirms the
                // chat never reached the live's stored chats.
                Assert.False(await viewer.Client.SendOwnerChatCommentAsync(new NicoLiveOwnerChatComment { Body = "not the owner" }));
            }
            Assert.DoesNotContain(live.Chats, c => c.Body == "not the owner");
        }

        [Fact]
        public async Task PastComments()
        {
            var live = site.NewLive(site.NewAccount());
            // ResFrom -2 asks for only the last two past chats on join: past 4 and past 5.
            using (var viewer = await ConnectAsync(site.NewAccount(), live, new NicoLiveCommentConnectionExtendInfo { ResFrom = -2 }))
            {
                await viewer.NextChat(c => c.Body == "past 5");
                Assert.Equal(new[] { "past 4", "past 5" }, viewer.Chats.Select(c => c.Body));

                // A way-back request for two more returns the two chats before the oldest held
                // one, past 2 and past 3, which land after past 4 and past 5 in Chats.
                await viewer.Client.SendWayBackRequest(new NicoLiveGetWayBackRequestQueryInfo { ResFrom = -2 });

                await viewer.NextChat(c => c.Body == "past 2");
                Assert.Equal(new[] { "past 4", "past 5", "past 2", "past 3" }, viewer.Chats.Select(c => c.Body));
            }
        }
    }
}
