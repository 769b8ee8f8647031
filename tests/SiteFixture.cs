using System;
using System.Net;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi;
using NiconicoServer;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// One stand-in for the whole run: the proxy and the trusted certificate are process-wide
    /// settings, so every test that reaches the site is in the "Site" collection.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        public NiconicoServer.NiconicoServer Server { get; } = new NiconicoServer.NiconicoServer();

        private int next;

        public SiteFixture()
        {
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Server.ProxyPort);
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, errors) => certificate != null && certificate.GetCertHashString() == Server.Certificate.GetCertHashString();
        }

        /// <summary>A new account with its own ids, so tests don't see each other's data.</summary>
        public Account NewAccount(bool premium = false)
        {
            var n = ++next;
            var account = new Account { Mail = "user" + n + "@example.com", Password = "pass" + n, UserId = (1000 + n).ToString(), Nickname = "user" + n, IsPremium = premium };
            lock (Server) Server.Accounts.Add(account);
            return account;
        }

        /// <summary>A live on air in a new community of the owner's, with five past chats a minute apart.</summary>
        public Live NewLive(Account owner)
        {
            var n = ++next;
            var now = DateTimeOffset.Now;
            var community = new Community { Id = "co" + n, Name = "community " + n, Level = n % 10 + 1 };
            community.MemberIds.Add(owner.UserId);
            var live = new Live { Id = "lv" + n, Title = "live " + n, Description = "live description " + n, CommunityId = community.Id, OwnerId = owner.UserId, OpenTime = now.AddMinutes(-10), StartTime = now.AddMinutes(-10), EndTime = now.AddHours(1), OnAir = true };
            for (var i = 1; i <= 5; i++)
            {
                live.Chats.Add(new Chat { Date = now.AddMinutes(i - 6), UserId = "9" + i, Body = "past " + i });
            }
            lock (Server)
            {
                Server.Communities.Add(community);
                Server.Lives.Add(live);
            }
            return live;
        }

        /// <summary>Waits for a task that an event completes, failing after ten seconds.</summary>
        public static Task<T> Within<T>(TaskCompletionSource<T> source)
        {
            return source.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }

        public async Task<NicoApiHelper> SignInAsync(Account account)
        {
            var api = new NicoApiHelper();
            Assert.True((await api.LoginAsync(account.Mail, account.Password)).Succeed);
            return api;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("Site")]
    public sealed class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
