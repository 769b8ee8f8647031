/*
 * Runs a two-step mylist add. First a GET of the add page for a video id is parsed into a
 * NicoMylistAddRequestResponse. Then a POST combines a chosen NicoMylistItem with that response
 * and is parsed into a NicoMylistAddExecuteResponse. The execute step needs the earlier response,
 * so the request step must come first. Each call builds its own HTTP wrapper over NICOVIDEO_URL
 * with a client from CreateMostLoginApiHttpClient and disposes it when the call ends.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Videos.Constant;

namespace LibNiconico.NiconicoApi.Mylist
{
    /// <summary>
    /// マイリストのリクエストを管理するインスタンスです。
    /// このインスタンスはマイリストAPIの機能を提供する為の機能を提供します。
    /// </summary>
    public class NicoMylistApiHelper : NicoApiHelperBase
    {
        /// <summary>
        /// It is internal, so callers outside the assembly cannot create it directly. Both
        /// arguments go to NicoApiHelperBase unchanged.
        /// </summary>
        internal NicoMylistApiHelper(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo createInfo)
            : base(auth, createInfo)
        { }

        /// <summary>
        /// マイリスト追加リクエストを送信します。
        /// <para>
        ///     不明な部分が多い為利用する場合一部内容の指定に失敗して要求が正常に解釈されない可能性が常時あることに注意してください。
        /// </para>
        /// </summary>
        /// <param name="id">マイリストに追加する対象のID</param>
        public async Task<NicoMylistAddRequestResponse> AddMylistRequestAsync(string id)
        {
            // ConfigureAwait(false) keeps the continuation off the caller's synchronization
            // context.
            return await AddMylistRequestAsync(new NicoMylistAddRequestQueryInfo(id))
                                .ConfigureAwait(false);
        }

        internal async Task<NicoMylistAddRequestResponse> AddMylistRequestAsync(NicoMylistAddRequestQueryInfo queryInfo)
        {
            // The response is parsed inside the using block, so its content is read before the
            // wrapper is disposed.
            using (var http = new NiconicoInfoGetApiHtmlImpl(NicoVideoConstant.NICOVIDEO_URL, CreateMostLoginApiHttpClient()))
            {
                var res = await http.GetAsync(queryInfo).ConfigureAwait(false);
                // Exceptions from GetAsync or Parse are not caught here and reach the caller.
                return NicoMylistAddRequestResponse.Parse(res.Content);
            }
        }

        /// <summary>
        /// マイリスト追加リクエストを送信します。
        /// <para>
        ///     不明な部分が多い為利用する場合一部内容の指定に失敗して要求が正常に解釈されない可能性が常時あることに注意してください。
        /// </para>
        /// </summary>
        /// <param name="selectMylistItem">AddMylistRequestで取得した有効なマイリスト一覧から選択した使用したいマイリストの情報</param>
        public async Task<NicoMylistAddExecuteResponse> AddMylistExecuteAsync(NicoMylistItem selectMylistItem, NicoMylistAddRequestResponse requestResponse)
        {
            // requestResponse supplies the data from the first step that the POST query needs
            // alongside the chosen mylist.
            return await AddMylistExecuteAsync(new NicoMylistAddExecuteQueryInfo(selectMylistItem, requestResponse))
                                .ConfigureAwait(false);
        }

        internal async Task<NicoMylistAddExecuteResponse> AddMylistExecuteAsync(NicoMylistAddExecuteQueryInfo queryInfo)
        {
            using (var http = new NiconicoInfoGetApiJsonImpl(NicoVideoConstant.NICOVIDEO_URL, CreateMostLoginApiHttpClient()))
            {
                // This step is a POST, unlike the GET of the request step.
                var res = await http.PostAsync(queryInfo).ConfigureAwait(false);
                return NicoMylistAddExecuteResponse.Parse(res.Content);
            }
        }
    }
}
