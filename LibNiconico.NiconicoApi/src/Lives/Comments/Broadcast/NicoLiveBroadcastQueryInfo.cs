/*
 * Builds the post that sends a comment to a live broadcast and reads its reply.
 * NicoLiveBroadcastQueryInfo posts URL-encoded token, body, mail and is184 fields to
 * "api/broadcast/" plus LiveId. NicoLiveBroadcastResponse takes the "status" value from the parsed
 * reply query.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using System.Windows;
using LibNiconico.NiconicoApi.Extentions;
using System.IO;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Lives.Comments.Broadcast
{
    public sealed class NicoLiveBroadcastQueryInfo : NicoUrlEncodedPostAble
    {
        public string Body
        {
            get;
            set;
        }
        public ICollection<string> Mails
        {
            get;
            set;
        }
        public string Token
        {
            get;
            set;
        }
        public bool Is184
        {
            get;
            set;
        }
        public string LiveId
        {
            get;
            set;
        }
        /// <summary>
        /// LiveId is not set here, so it has to be assigned before AsPath is used; otherwise the
        /// path ends at "api/broadcast/".
        /// </summary>
        public NicoLiveBroadcastQueryInfo()
        {
            //初期化処理
            Body = "";
            Mails = new List<string>();
            Token = "";
            Is184 = true;
        }

        internal override string AsPath()
        {
            return "api/broadcast/" + LiveId;
        }

        internal override string AsQuery()
        {
            return "";
        }

        internal override byte[] AsPostData()
        {
            var stream = new MemoryStream();
            var query = new QueryStrings();
            query.Add("token", Token);
            query.Add("body", Body);
            // Mail options are joined with single spaces, so "red" and "big" become "red big". An
            // empty collection gives an empty mail value.
            query.Add("mail", String.Join(" ", Mails));
            query.Add("is184", Is184 ? "true" : "false");
            // StreamWriter writes UTF-8 without a byte order mark. Disposing it flushes the text
            // into the MemoryStream, which is why ToArray is called only after the block; ToArray
            // still works on the closed MemoryStream.
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(query.ToString());
            }
            return stream.ToArray();
        }
    }
    /// <summary>
    /// 生放送URIに対するPOST要求に対するレスポンスを保持します。
    /// </summary>
    public sealed class NicoLiveBroadcastResponse
    {
        private NicoLiveBroadcastResponse(QueryStrings query)
        {
            this.Status = "";
        }

        /// <summary>
        /// 送信した要求が成功したか否か。正常に送信された場合、ok。
        /// </summary>
        public string Status
        {
            get;
            private set;
        }
        public static NicoLiveBroadcastResponse Parse(QueryStrings query)
        {
            // Takes the value of the first "status" key. With no such key, Status becomes "", the
            // same value the constructor sets.
            return new NicoLiveBroadcastResponse(query) { Status = query.Where(v => v.Key == "status").Select(v => v.Value).FirstOrDefault() ?? "" };
        }
    }
}
