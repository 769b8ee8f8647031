/*
 * Wraps the niconico live endpoints for the account held by this helper. ConnectLiveAsync fetches
 * the player status for a broadcast id, then pairs it with a comment client built from that status
 * and a heartbeat client for the same id. The player status and watch page fetches follow one
 * pattern: wrap a login-based HTTP client in a request object, send one GET, parse the response
 * content, then dispose the wrapper. The string overloads only wrap the id in a query object and
 * delegate.
 */
using LibNiconico.NiconicoApi.HeartBeat;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Lives.Comments;
using LibNiconico.NiconicoApi.Lives.Constant;
using LibNiconico.NiconicoApi.Lives.WatchPage;
using LibNiconico.NiconicoApi.PlayerStatus;
using LibNiconico.NiconicoApi.Utils;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LibNiconico.NiconicoApi.Lives
{
    /// <summary>
    /// ニコ生のAPIを叩くヘルパーです。
    /// このクラスにはユーザー情報が保持されているため、各APIを実行する場合ログインしているアカウントで実行されます。
    /// </summary>
    public sealed class NicoLiveApiHelper : NicoApiHelperBase
    {
        /// <summary>
        /// ユーザー情報
        /// </summary>
        internal NicoLiveApiHelper(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo careateInfo)
            : base(auth, careateInfo)
        {
        }

        /// <summary>
        /// 放送全般に関する情報を取得後、更にPlayerStatusを取得します。
        /// </summary>
        /// <param name="id">放送ID</param>
        /// <returns>PlayerStatusGetResponse</returns>
        public async Task<NicoLiveConnectionResponse> ConnectLiveAsync(string id)
        {
            // Read the caller's SynchronizationContext before the await. ConfigureAwait(false)
            // lets the continuation resume on a pool thread, where Current can be null or
            // different, so reading it afterwards would lose the context that comment events are
            // raised on.
            var nowThreadSyncContext = SynchronizationContext.Current;
            var player = await GetPlayerStatusAsync(id).ConfigureAwait(false);
            // The comment and heartbeat clients are created whether or not player.Succeed is true.
            // Callers get the flag alongside them and must check it themselves.
            return new NicoLiveConnectionResponse(
                player.Succeed,
                player,
                CreateCommentClient(player.PlayerStatus, nowThreadSyncContext),
                new NiconicoHeartBeatClient(
                    NicoLiveConstant.NICOLIVE_URL,
                    id,
                    Auth)
                );
        }

        /// <summary>
        /// PlayerStatusを取得する　
        /// </summary>
        /// <param name="id">放送ID</param>
        /// <returns>PlayerStatusGetResponse</returns>
        public async Task<NicoGetPlayerStatusResponse> GetPlayerStatusAsync(string id)
        {
            // Builds the query from the broadcast id and hands off to the internal overload, which
            // does the request and parsing.
            return await GetPlayerStatusAsync(new NicoGetPlayerStatusQueryInfo(id)).ConfigureAwait(false);
        }

        /// <summary>
        /// PlayerStatusを取得する　
        /// </summary>
        /// <param name="queryInfo">クエリ情報</param>
        /// <returns>PlayerStatusGetResponse</returns>
        internal async Task<NicoGetPlayerStatusResponse> GetPlayerStatusAsync(NicoGetPlayerStatusQueryInfo queryInfo)
        {
            // The XML request wrapper owns the HTTP client for this one call. The content is
            // awaited and parsed inside the using block so that disposal happens only after
            // parsing.
            using (var xml = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                return NicoGetPlayerStatusResponse.Parse((await xml.GetAsync(queryInfo).ConfigureAwait(false)).Content);
            }
        }

        /// <summary>
        /// 放送ページ情報を取得する
        /// </summary>
        /// <param name="id">放送ID</param>
        /// <returns>NicoLiveWatchPageResponse</returns>
        internal async Task<NicoLiveWatchPageResponse> GetWatchPageAsync(string id)
        {
            return await GetWatchPageAsync(new NicoLiveGetWatchPageQueryInfo(id)).ConfigureAwait(false);
        }

        /// <summary>
        /// 放送ページ情報を取得する
        /// </summary>
        /// <param name="queryInfo">クエリ情報</param>
        /// <returns>NicoLiveWatchPageResponse</returns>
        internal async Task<NicoLiveWatchPageResponse> GetWatchPageAsync(NicoLiveGetWatchPageQueryInfo queryInfo)
        {
            // Same shape as the player status fetch, but it uses the cookie-based request wrapper
            // and parses the result as a watch page.
            using (var cookie = new NiconicoInfoGetApiCookieImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                return NicoLiveWatchPageResponse.Parse((await cookie.GetAsync(queryInfo).ConfigureAwait(false)).Content);
            }
        }
        /// <summary>
        /// コメントクライアントを作る
        /// コネクションのロジックは同じだと思っていたが、全然違かったので別で実装してる
        /// </summary>
        /// <param name="playerStatus"></param>
        /// <param name="synchronizationContext">マルチスレッド用の同期コンテキスト。このコンテキストが存在する所でイベントは起こる</param>
        /// <returns></returns>
        internal INicoLiveCommentClient CreateCommentClient(NicoPlayerStatus playerStatus, SynchronizationContext synchronizationContext)
        {
            // Connection info comes from the player status, with null as the second argument. The
            // supplied context is passed through so that the client can raise its events there.
            return new NicoLiveCommentClient(
                Auth,
                NicoLiveCommentConnectionInfo.Create(playerStatus, null),
                new NiconicoApiInfoGetCreateInfo(),
                synchronizationContext,
                true
                );
        }
    }
}
