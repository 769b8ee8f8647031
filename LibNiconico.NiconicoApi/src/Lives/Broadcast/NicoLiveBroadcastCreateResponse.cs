/*
 * Classifies the result of a broadcast-slot creation request from the response URI and page
 * content. Parse first looks for a live id in the URI path: a "watch" path means the slot was
 * obtained, and an "editstream" path means the request is waiting in a queue. Otherwise it reads
 * the first "error_message" list item and maps known phrases to ReservedOtherBroadcast, Queueing
 * or QueueStart, falling back to CreateBroadcastFailed. getConfirm pulls out the confirmation code
 * that queue results carry in Confirm. Instances are built only inside this class, and callers can
 * only read the properties.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Net.Http;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Lives.Constant;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// 放送枠の作成リクエストに対するレスポンスを保持します。
    /// </summary>
    public class NicoLiveBroadcastCreateResponse
    {
        /// <summary>
        /// Used for every result. LiveInfo and OtherLiveInfo start null and Confirm starts empty,
        /// and Parse fills in the rest through object initializers, which the private setters allow
        /// inside this class.
        /// </summary>
        internal NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode resultCode,string message)
            :this(resultCode,message,null,"",null) { }
        private NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode resultCode,string message,NicoLiveBroadcastableLiveInfo liveInfo,string confirm,NicoLiveBroadcastableLiveInfo otherLiveInfo)
        {
            ResultCode = resultCode;
            Message = message;
            LiveInfo = liveInfo;
            Confirm = confirm;
            OtherLiveInfo = otherLiveInfo;
        }
        /// <summary>
        /// 成功したか否か。
        /// </summary>
        public bool Succeed
        {
            get
            {
                return ResultCode == NicoLiveBroadcastResultCode.Succeed;
            }
        }
        /// <summary>
        /// 予約された放送枠情報
        /// </summary>
        public NicoLiveBroadcastableLiveInfo LiveInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// 放送枠取得順番待ち中か否か。
        /// </summary>
        public bool IsQueueing
        {
            get
            {
                return ResultCode == NicoLiveBroadcastResultCode.Queueing || ResultCode == NicoLiveBroadcastResultCode.QueueStart;
            }
        }
        /// <summary>
        /// 他の放送予約情報
        /// </summary>
        public NicoLiveBroadcastableLiveInfo OtherLiveInfo
        {
            get;
            private set;
        }
        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message
        {
            get;
            private set;
        }
        /// <summary>
        /// 結果
        /// </summary>
        public NicoLiveBroadcastResultCode ResultCode
        {
            get;
            private set;
        }
        /// <summary>
        /// 確認コード
        /// </summary>
        public string Confirm
        {
            get;
            private set;
        }

        internal static NicoLiveBroadcastCreateResponse Parse(NiconicoHttpResponse<XDocument> response)
        {
            // Only the path part of the response URI is searched; the host and the query are not
            // looked at.
            var path = response.ResponseUri.AbsolutePath;
            var regex = new Regex(NicoLiveConstant.LIVE_ID_FORMAT);
            var match = regex.Match(path);
            if (match.Success)
            {
                // A path with a live id and "watch" means success. A path with an id but neither
                // "watch" nor "editstream" falls through to the error-message check below.
                if (path.Contains("watch"))
                {
                    return new NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode.Succeed, "放送枠取得に成功しました") { LiveInfo = new NicoLiveBroadcastableLiveInfo(match.Value) };
                }
                else if (path.Contains("editstream"))
                {
                    return new NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode.Queueing, "放送枠取得順番待ちです") { LiveInfo = new NicoLiveBroadcastableLiveInfo(match.Value), Confirm = getConfirm(response.Content) };
                }
            }
        
            var document = response.Content;

            // Casting a missing id attribute to string gives null, so list items without an id
            // never match.
            var errorMessages = document.Descendants("li").Where(node =>
            {
                return (string)node.Attribute("id") == "error_message";
            }).Select(node=>node.Value);
            if (errorMessages.Count() > 0)
            {
                var errMsg = errorMessages.First();
                // These checks must stay in this order. The phrases tested here and in the next
                // branch also contain "順番", so moving the last, more general check up would turn
                // those results into QueueStart.
                if (errMsg.Contains("既にこの時間に予約をしているか") || errMsg.Contains("順番待ちのユーザーがいるため"))
                {
                    // The other reservation's id is taken from the error text itself, using the
                    // same live id pattern. If the text holds no id, match.Value is an empty
                    // string and the info is built from that.
                    var otherLiveIdMatch = regex.Match(errMsg);
                    return new NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode.ReservedOtherBroadcast, "別の放送を予約中です") { OtherLiveInfo = new NicoLiveBroadcastableLiveInfo(otherLiveIdMatch.Value) };
                }
                else if (errMsg.Contains("既に順番待ちに並んでいるか"))
                {
                    // A queue result reached through an error message has no LiveInfo, only the
                    // confirmation code read from the page.
                    return new NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode.Queueing, "放送枠取得順番待ちです") { Confirm = getConfirm(response.Content) };
                }
                else if (errMsg.Contains("順番"))
                {
                    return new NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode.QueueStart, "順番待ちを開始しました");
                }
            }
            // Reached when there is no error item, or its text matches none of the known phrases.
            return new NicoLiveBroadcastCreateResponse(NicoLiveBroadcastResultCode.CreateBroadcastFailed, "放送作成に失敗しました");
        }

        /// <summary>
        /// Looks only at anchors whose class is exactly "txt12" and whose onclick contains "ulck".
        /// From the first of these it returns the first run of "ulck_" followed by digits; for
        /// example, onclick "x('ulck_123')" gives "ulck_123". It returns an empty string when
        /// nothing matches.
        /// </summary>
        private static string getConfirm(XDocument document)
        {
            var onclicks = document.Descendants("a").Where(node =>
            {
                return (string)node.Attribute("class") == "txt12" && node.Attribute("onclick") != null && ((string)node.Attribute("onclick")).Contains("ulck");
            }).Select(node =>
            {
                return node.Attribute("onclick").Value;
            });
            if (onclicks.Count() > 0)
            {
                var onclick = onclicks.First();
                var regex = new Regex("ulck_[0-9]+");
                var match = regex.Match(onclick);
                if (match.Success)
                {
                    return match.Value;
                }
            }
            return "";
        }

    }
}
