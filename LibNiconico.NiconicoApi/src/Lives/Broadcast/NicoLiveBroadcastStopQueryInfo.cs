/*
 * Describes an end request for a broadcast slot. It uses the same "api/configurestream/" path as
 * the start request, but the query sends "key" as "end_now" plus the token instead of the start
 * values.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;


namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// 生放送終了リクエストに必要な情報
    /// </summary>
    class NicoLiveBroadcastStopQueryInfo : NicoUrlAble
    {
        internal string LiveId
        {
            get;
            private set;
        }
        internal string Token
        {
            get;
            private set;
        }
        internal NicoLiveBroadcastStopQueryInfo(string liveId, string token)
        {
            LiveId = liveId;
            Token = token;
        }
        internal override string AsPath()
        {
            return "api/configurestream/" + LiveId;
        }

        internal override string AsQuery()
        {
            // Unlike the start request, no "value" parameter is sent, only key and token.
            var query = new QueryStrings();
            query.Add("key", "end_now");
            query.Add("token", Token);
            return query.ToString();
        }
    }
}
