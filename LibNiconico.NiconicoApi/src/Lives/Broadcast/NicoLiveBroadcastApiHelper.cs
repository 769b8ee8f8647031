/*
 * Wraps the live-broadcast pages and XML APIs under NicoLiveConstant.NICOLIVE_URL so a program can
 * list broadcast slots, create a programme, and fetch wait info, start and stop a broadcast. Every
 * request follows the same pattern: wrap a query object in an HTML or XML API object, send it, and
 * parse the response content into a typed result. Creating a programme takes two posts, a form
 * post and then a confirmation post, and the second is repeated while the server answers that it
 * has queued the request. Start and stop first read the publish status to get a token and send the
 * real request only when that token is present.
 */
using System;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Lives.Constant;
using LibNiconico.NiconicoApi.Lives.PublishStatus;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// ニコ生番組公開系Webページ・API用のAPIヘルパークラス
    /// </summary>
    public class NicoLiveBroadcastApiHelper : NicoApiHelperBase
    {
        /// <summary>
        /// Internal, so only code inside the library can create this helper; both arguments go
        /// unchanged to the base class.
        /// </summary>
        internal NicoLiveBroadcastApiHelper(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo careateInfo)
            : base(auth, careateInfo)
        {
        }

        /// <summary>
        /// 番組作成に使用可能な番組枠情報を取得する
        /// </summary>
        public async Task<NicoLiveBroadcastableInfoGetResponse> GetBroadcastableInfoAsync()
        {
            // The broadcastable slot info comes from an HTML page. The start, stop, wait and
            // status calls use the XML variant instead.
            // Each call builds its own login client and disposes it when the call finishes. No
            // client is shared between calls.
            using (var api = new NiconicoInfoGetApiHtmlImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                // The query object defines the request, and Parse reads the raw HTML body rather
                // than a structured API reply.
                var response = await api.GetAsync(new NicoLiveBroadcastableInfoGetRequestQueryInfo()).ConfigureAwait(false);
                return NicoLiveBroadcastableInfoGetResponse.Parse(response.Content);
            }
        }


        /// <summary>
        /// 番組を作成する
        /// </summary>
        /// <param name="queryInfo">番組作成情報</param>
        /// <returns>番組作成リクエストへのレスポンス</returns>
        public async Task<NicoLiveBroadcastCreateResponse> CreateLiveBroadcastAsync(NicoLiveBroadcastCreateQueryInfo queryInfo)
        {
            // Throws without a parameter name; the other public methods here behave the same way.
            if (queryInfo == null)
                throw new ArgumentNullException();
            // First step: posting the creation form returns a page, and the confirmation query is
            // built from the form fields found on it.
            var confirmQueryInfo = await openCreateLiveBroadcastConfirmRequestAsync(queryInfo).ConfigureAwait(false);
            // An empty confirmation form means the page carried no form to confirm, so creation
            // counts as failed; the page's error message is returned in a CreateBroadcastFailed
            // response rather than thrown.
            if (confirmQueryInfo.FormData.Count > 0)
            {
                // Second step: posting the confirmation form completes the creation.
                return await openCreateLiveBroadcastAccomplished(confirmQueryInfo).ConfigureAwait(false);
            }
            else
            {
                return new NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode.CreateBroadcastFailed, confirmQueryInfo.ErrorMessage);
            }
        }
        
        /// <summary>
        /// 配信開始のための情報を取得する
        /// </summary>
        /// <param name="liveInfo">配信する生放送の情報</param>
        /// <returns>取得結果</returns>
        public async Task<NicoLiveBroadcastWaitInfoResponse> GetWaitInfoAsync(NicoLiveBroadcastableLiveInfo liveInfo)
        {
            if (liveInfo == null)
                throw new ArgumentNullException();
            // Only the LiveId of the slot information is used to build the wait-info query.
            return await GetWaitInfoAsync(new NicoLiveBroadcastWaitInfoQueryInfo(liveInfo.LiveId)).ConfigureAwait(false);
        }

        /// <summary>
        /// 配信開始のための情報を取得する
        /// </summary>
        /// <param name="queryInfo">取得用リクエスト情報</param>
        /// <returns>取得結果</returns>
        internal async Task<NicoLiveBroadcastWaitInfoResponse> GetWaitInfoAsync(NicoLiveBroadcastWaitInfoQueryInfo queryInfo)
        {
            // Wait info is an XML API, so the XML implementation is used here, unlike the HTML
            // slot page.
            using (var api = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                var response = await api.GetAsync(queryInfo).ConfigureAwait(false);
                return NicoLiveBroadcastWaitInfoResponse.Parse(response.Content);
            }
        }

        /// <summary>
        /// Posts the user's creation query and turns the returned HTML into the confirmation query
        /// for the second step.
        /// </summary>
        private async Task<NicoLiveBroadcastCreateConfirmQueryInfo> openCreateLiveBroadcastConfirmRequestAsync(NicoLiveBroadcastCreateQueryInfo queryInfo)
        {
            using (var api = new NiconicoInfoGetApiHtmlImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                var response = await api.PostAsync(queryInfo).ConfigureAwait(false);
                return NicoLiveBroadcastCreateConfirmQueryInfo.CreateFrom(response.Content);
            }
        }

        /// <summary>
        /// Recursive: each pass posts the confirmation form once and parses the whole response, not
        /// just its content.
        /// </summary>
        private async Task<NicoLiveBroadcastCreateResponse> openCreateLiveBroadcastAccomplished(NicoLiveBroadcastCreateConfirmQueryInfo queryInfo)
        {
            if (queryInfo == null)
                throw new ArgumentNullException();

            using (var api = new NiconicoInfoGetApiHtmlImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                var response = await api.PostAsync(queryInfo).ConfigureAwait(false);

                var result = NicoLiveBroadcastCreateResponse.Parse(response);
                // QueueStart means the server has queued the request; the same form is posted
                // again with is_wait=wait until some other result code comes back.
                if (result.ResultCode == NicoLiveBroadcastResultCode.QueueStart)
                {
                    // Adds the field to the caller's confirmation object itself, so the next pass
                    // sends the same data plus the wait flag.
                    queryInfo.FormData.Add("is_wait", "wait");
                    return await openCreateLiveBroadcastAccomplished(queryInfo).ConfigureAwait(false);
                }
                else
                {
                    // Every non-queue result is returned unchanged, including failure codes.
                    return result;
                }
            }
        }

        /// <summary>
        /// 配信を開始する
        /// </summary>
        /// <param name="liveInfo">開始する生放送情報</param>
        /// <returns>配信開始のレスポンス</returns>
        public async Task<NicoLiveBroadcastStartResponse> StartBroadcastAsync(NicoLiveBroadcastableLiveInfo liveInfo)
        {
            if (liveInfo == null)
                throw new ArgumentNullException();

            // Starting a broadcast needs the token from the publish status, so that status is
            // fetched first for the same live ID.
            var statusResponse = await getPublishStatusAsync(new NicoLiveGetPublishStatusQueryInfo(liveInfo.LiveId)).ConfigureAwait(false);
            // A null or empty token returns a false response without sending a start request.
            if (!string.IsNullOrEmpty(statusResponse.PublishStatus.Token))
            {
                return await StartBroadcastAsync(new NicoLiveBroadcastStartQueryInfo(liveInfo.LiveId, statusResponse.PublishStatus.Token)).ConfigureAwait(false);
            }
            else
            {
                return new NicoLiveBroadcastStartResponse(false);
            }
        }

        /// <summary>
        /// 配信を開始する
        /// </summary>
        /// <param name="queryInfo">配信開始用リクエスト情報</param>
        internal async Task<NicoLiveBroadcastStartResponse> StartBroadcastAsync(NicoLiveBroadcastStartQueryInfo queryInfo)
        {
            // Sends the live ID and token as an XML GET and parses the start result from the body.
            using (var api = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                var response = await api.GetAsync(queryInfo).ConfigureAwait(false);
                return NicoLiveBroadcastStartResponse.Parse(response.Content);
            }
        }

        /// <summary>
        /// 配信を終了する
        /// </summary>
        /// <param name="liveId">終了する生放送ID</param>
        public async Task<NicoLiveBroadcastStopResponse> StopBroadcastAsync(string liveId)
        {
            // Only null is rejected; an empty ID still goes on to the status request.
            if (liveId == null)
                throw new ArgumentNullException();

            // Stopping uses the same token lookup as starting.
            var statusResponse = await getPublishStatusAsync(new NicoLiveGetPublishStatusQueryInfo(liveId)).ConfigureAwait(false);
            if (!string.IsNullOrEmpty(statusResponse.PublishStatus.Token))
            {
                return await StopBroadcastAsync(new NicoLiveBroadcastStopQueryInfo(liveId, statusResponse.PublishStatus.Token)).ConfigureAwait(false);
            }
            else
            {
                return new NicoLiveBroadcastStopResponse(false);
            }
        }

        /// <summary>
        /// 配信を終了する
        /// </summary>
        /// <param name="queryInfo">配信終了用リクエスト情報</param>
        internal async Task<NicoLiveBroadcastStopResponse> StopBroadcastAsync(NicoLiveBroadcastStopQueryInfo queryInfo)
        {
            // Sends the live ID and token as an XML GET and parses the stop result from the body.
            using (var api = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                var response = await api.GetAsync(queryInfo).ConfigureAwait(false);
                return NicoLiveBroadcastStopResponse.Parse(response.Content);
            }
        }

        /// <summary>
        /// Shared by the start and stop paths; its PublishStatus.Token is the only field they read.
        /// </summary>
        private async Task<NicoLiveGetPublishStatusResponse> getPublishStatusAsync(NicoLiveGetPublishStatusQueryInfo queryInfo)
        {
            using (var api = new NiconicoInfoGetApiXmlImpl(NicoLiveConstant.NICOLIVE_URL, CreateMostLoginApiHttpClient()))
            {
                var response = await api.GetAsync(queryInfo).ConfigureAwait(false);
                return NicoLiveGetPublishStatusResponse.Parse(response.Content);
            }
        }
    }
}
