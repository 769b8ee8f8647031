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
