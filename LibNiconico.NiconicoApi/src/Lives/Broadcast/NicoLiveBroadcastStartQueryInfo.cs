/*
 * Describes a start request for a broadcast slot as a URL. The path ends with LiveId, and the
 * query sets "key" to "exclude" and "value" to "0", plus Token. Both LiveId and Token are fixed
 * when the instance is built.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// 生放送開始リクエストに用いるクエリ情報
    /// </summary>
    class NicoLiveBroadcastStartQueryInfo : NicoUrlAble
    {
        /// <summary>
        /// 対象放送枠のID
        /// </summary>
        internal string LiveId
        {
            get;
            private set;
        }
        /// <summary>
        /// 対象放送枠の有効な番組ページから取得した確認コード
        /// </summary>
        internal string Token
        {
            get;
            private set;
        }
        /// <summary>
        /// <see cref="NicoLiveBroadcastStartQueryInfo"/>のインスタンスを初期化します。
        /// </summary>
        /// <param name="liveId">対象放送枠のID</param>
        /// <param name="token">対象放送枠のtoken(確認コード)</param>
        internal NicoLiveBroadcastStartQueryInfo(string liveId,string token)
        {
            LiveId = liveId;
            Token = token;
        }
        /// <summary>
        /// For LiveId "lv1" the path is "api/configurestream/lv1".
        /// </summary>
        internal override string AsPath()
        {
            return "api/configurestream/" + LiveId;
        }

        internal override string AsQuery()
        {
            // Parameters are added in this order, and encoding and joining are left to
            // QueryStrings.ToString.
            var query = new QueryStrings();
            query.Add("key", "exclude");
            query.Add("value", "0");
            query.Add("token", Token);
            return query.ToString();
        }
    }
}
