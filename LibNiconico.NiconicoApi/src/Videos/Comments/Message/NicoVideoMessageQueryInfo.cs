/*
 * Builds the path and query for fetching a comment thread from the message server in Ms. The path
 * is the local path of Ms with "thread" appended. The query always carries version, thread and
 * res_from, and adds res_before and waybackkey only when they are set.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using System;

namespace LibNiconico.NiconicoApi.Videos.Comments.Message
{
    /// <summary>
    /// Xmlを返します
    /// </summary>
    /// <remarks>コメントは[publicstatus.thread_id, 取得できて最大で+1][ID, return value]
    /// 
    /// ResFromはより過去のものから取得するようにするのに必要</remarks>
    public sealed class NicoVideoMessageQueryInfo : NicoUrlAble
    {
        public Uri Ms { get; set; }

        /// <summary>
        /// スレッド番号
        /// </summary>
        public string Thread { get; set; }

        /// <summary>
        /// バージョン
        /// </summary>
        /// <remarks>既定値は20061206</remarks>
        public string Version { get; set; }

        /// <summary>
        /// 取得を開始するコメント位置
        /// </summary>
        public int ResFrom { get; set; }

        public int ResBefore { get; set; }

        public string WayBackKey { get; set; }

        /// <summary>
        /// QueryInfoを初期化します。
        /// </summary>
        public NicoVideoMessageQueryInfo()
        {
            // Ms starts as null and must be assigned before AsPath is called.
            this.Ms = null;
            this.Version = "20061206";
            this.Thread = "";

            this.ResFrom = -200;
            this.ResBefore = 0;
            this.WayBackKey = "";
        }


        internal override string AsPath()
        {
            // Adds a slash only when the path lacks one. For example, "/api/" gives "/api/thread",
            // and "/api" also gives "/api/thread".
            return this.Ms.LocalPath + (this.Ms.LocalPath[this.Ms.LocalPath.Length - 1] == '/' ? "" : "/") + "thread";
        }

        internal override string AsQuery()
        {
            var query = new QueryStrings();
            query.Add("version", this.Version);
            query.Add("thread", this.Thread);
            query.Add("res_from", this.ResFrom.ToString());

            // Zero or a negative value leaves res_before out of the query.
            if (this.ResBefore > 0)
                query.Add("res_before", this.ResBefore.ToString());
            // The empty default leaves waybackkey out of the query.
            if (this.WayBackKey != "")
                query.Add("waybackkey", this.WayBackKey);

            return query.ToString();
        }
    }
}
