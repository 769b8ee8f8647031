// スタブ: 動画サイトの Web API とコメントサーバーのスタンドイン。
// 127.0.0.1 の HTTP プロキシとしてライブラリのリクエストを受け(https の secure.nicovideo.jp は CONNECT と
// 起動時に作る自己署名証明書で)、登録されたデータから答える。本物のサイトではない。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace NiconicoServer
{
    /// <summary>
    /// 動画サイトのスタンドイン。new で起動し、Dispose で止まる
    /// </summary>
    public sealed partial class NiconicoServer : IDisposable
    {
        /// <summary>状態を守るロック。呼び出し側も動作中に一覧を変えるときはサーバー自身を lock する</summary>
        private object gate => this;
        private readonly TcpListener proxy;
        private readonly Dictionary<string, Func<Request, Response>> routes = new Dictionary<string, Func<Request, Response>>();
        private readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
        private readonly Random random = new Random();

        public List<Account> Accounts { get; } = new List<Account>();
        public List<Video> Videos { get; } = new List<Video>();

        /// <summary>TLS で使う自己署名証明書。呼び出し側はこれだけを信頼する</summary>
        public X509Certificate2 Certificate { get; }

        /// <summary>プロキシのポート</summary>
        public int ProxyPort { get; }

        /// <summary>最後に受けたリクエストの User-Agent</summary>
        public string LastUserAgent { get; private set; }

        public NiconicoServer()
        {
            using (var rsa = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=secure.nicovideo.jp", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddDnsName("secure.nicovideo.jp");
                request.CertificateExtensions.Add(names.Build());
                using (var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30)))
                {
                    Certificate = X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
                }
            }

            AddVideoRoutes();
            AddLiveRoutes();
            AddBroadcastRoutes();
            AddAlertRoutes();

            proxy = Listen(client => HandleHttpAsync(client));
            ProxyPort = ((IPEndPoint)proxy.LocalEndpoint).Port;
        }

        private static TcpListener Listen(Func<TcpClient, Task> handler)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = await listener.AcceptTcpClientAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            await handler(client);
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            client.Dispose();
                        }
                    });
                }
            });
            return listener;
        }

        private async Task HandleHttpAsync(TcpClient client)
        {
            Stream stream = client.GetStream();
            var request = await Request.ReadAsync(stream, null);
            if (request == null)
            {
                return;
            }
            if (request.Method == "CONNECT")
            {
                await WriteTextAsync(stream, "HTTP/1.1 200 Connection Established\r\n\r\n");
                var tls = new SslStream(stream);
                // Every CONNECT is answered with a TLS handshake that uses this one certificate
                // made for secure.nicovideo.jp, whatever host was named, and the request is then
                // read from inside that handshake; a real proxy would open a tunnel to the named
                // host instead of answering the request itself.
                await tls.AuthenticateAsServerAsync(Certificate);
                stream = tls;
                request = await Request.ReadAsync(stream, request.Host);
                if (request == null)
                {
                    return;
                }
            }

            Response response;
            lock (gate)
            {
                LastUserAgent = request.Header("User-Agent");
                request.Account = Account(request);
                response = Route(request);
            }
            // Only one request is served per connection: after the response is written, the
            // handler returns and the client is disposed. A real HTTP/1.1 server or proxy may keep
            // the connection open for later requests.
            await response.WriteAsync(stream);
        }

        private Response Route(Request request)
        {
            var key = request.Method + " " + request.Host + request.Path;
            var match = routes.Keys.Where(route => key.StartsWith(route, StringComparison.Ordinal)).OrderByDescending(route => route.Length).FirstOrDefault();
            if (match == null)
            {
                return new Response("text/plain", "not found: " + key) { Status = "404 Not Found" };
            }
            request.Tail = Uri.UnescapeDataString(key.Substring(match.Length));
            return routes[match](request);
        }

        private Account Account(Request request)
        {
            var session = request.Cookie("user_session");
            return session != null && sessions.TryGetValue(session, out var account) ? account : null;
        }

        private string NewKey(string prefix)
        {
            return prefix + random.Next().ToString("x8") + random.Next().ToString("x8");
        }

        private static long UnixTime(DateTimeOffset time)
        {
            return time.ToUnixTimeSeconds();
        }

        private static Task WriteTextAsync(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            return stream.WriteAsync(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            proxy.Stop();
            commentServer.Stop();
            alertServer.Stop();
            lock (gate)
            {
                foreach (var connection in commentConnections.Concat(alertConnections))
                {
                    connection.Stream.Dispose();
                }
            }
        }

        /// <summary>受けた HTTP リクエスト</summary>
        private sealed class Request
        {
            public string Method;
            public string Host;
            public string Path;
            public string Query = "";
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public byte[] Body = new byte[0];
            public string Tail;
            public Account Account;

            public string Header(string name)
            {
                return Headers.TryGetValue(name, out var value) ? value : null;
            }

            public string Cookie(string name)
            {
                var cookies = Header("Cookie") ?? "";
                return cookies.Split(';').Select(pair => pair.Trim().Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2 && pair[0] == name).Select(pair => pair[1]).FirstOrDefault();
            }

            /// <summary>クエリ文字列か application/x-www-form-urlencoded の本文</summary>
            public static Dictionary<string, string> ParseForm(string text)
            {
                var form = new Dictionary<string, string>();
                foreach (var pair in text.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2))
                {
                    form[Uri.UnescapeDataString(pair[0].Replace('+', ' '))] = Uri.UnescapeDataString(pair[1].Replace('+', ' '));
                }
                return form;
            }

            public Dictionary<string, string> QueryValues => ParseForm(Query);

            /// <summary>本文のフォーム。multipart/form-data なら各パートの名前と値(同じ名前は後が勝つ)</summary>
            public Dictionary<string, string> Form
            {
                get
                {
                    var text = Encoding.UTF8.GetString(Body);
                    var type = Header("Content-Type") ?? "";
                    if (!type.StartsWith("multipart/form-data"))
                    {
                        return ParseForm(text);
                    }
                    var form = new Dictionary<string, string>();
                    var boundary = "--" + type.Substring(type.IndexOf("boundary=") + "boundary=".Length);
                    foreach (var part in text.Split(new[] { boundary }, StringSplitOptions.None))
                    {
                        var split = part.IndexOf("\r\n\r\n");
                        var name = part.IndexOf("name=\"");
                        if (split < 0 || name < 0)
                        {
                            continue;
                        }
                        name += "name=\"".Length;
                        var value = part.Substring(split + 4);
                        form[part.Substring(name, part.IndexOf('"', name) - name)] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                    }
                    return form;
                }
            }

            public static async Task<Request> ReadAsync(Stream stream, string host)
            {
                var head = new List<byte>();
                var one = new byte[1];
                while (head.Count < 4 || !(head[head.Count - 4] == '\r' && head[head.Count - 3] == '\n' && head[head.Count - 2] == '\r' && head[head.Count - 1] == '\n'))
                {
                    if (await stream.ReadAsync(one, 0, 1) == 0)
                    {
                        return null;
                    }
                    head.Add(one[0]);
                }
                var lines = Encoding.UTF8.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                var first = lines[0].Split(' ');
                var request = new Request { Method = first[0] };
                foreach (var line in lines.Skip(1))
                {
                    var colon = line.IndexOf(':');
                    request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }

                var target = first[1];
                if (request.Method == "CONNECT")
                {
                    request.Host = target.Split(':')[0];
                    return request;
                }
                if (!target.StartsWith("/"))
                {
                    var uri = new Uri(target);
                    host = uri.Host;
                    target = uri.PathAndQuery;
                }
                request.Host = host;
                var question = target.IndexOf('?');
                request.Path = question < 0 ? target : target.Substring(0, question);
                request.Query = question < 0 ? "" : target.Substring(question + 1);

                if (request.Header("Expect") == "100-continue")
                {
                    await WriteTextAsync(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                }
                // The body is read only by Content-Length, and a missing header means no body. A
                // request sent with chunked transfer encoding, which HTTP/1.1 servers accept, has
                // its body left unread here.
                var length = int.Parse(request.Header("Content-Length") ?? "0");
                request.Body = new byte[length];
                var read = 0;
                while (read < length)
                {
                    var count = await stream.ReadAsync(request.Body, read, length - read);
                    if (count == 0)
                    {
                        break;
                    }
                    read += count;
                }
                return request;
            }
        }

        /// <summary>返す HTTP レスポンス</summary>
        private sealed class Response
        {
            public string Status = "200 OK";
            public string ContentType;
            public string Body;
            public List<string> Headers = new List<string>();

            public Response(string contentType, string body)
            {
                ContentType = contentType;
                Body = body;
            }

            public async Task WriteAsync(Stream stream)
            {
                var body = Encoding.UTF8.GetBytes(Body);
                var head = new StringBuilder();
                head.Append("HTTP/1.1 " + Status + "\r\n");
                head.Append("Content-Type: " + ContentType + "; charset=utf-8\r\n");
                head.Append("Content-Length: " + body.Length + "\r\n");
                head.Append("Connection: close\r\n");
                foreach (var header in Headers)
                {
                    head.Append(header + "\r\n");
                }
                head.Append("\r\n");
                await WriteTextAsync(stream, head.ToString());
                await stream.WriteAsync(body, 0, body.Length);
                await stream.FlushAsync();
            }
        }
    }
}
