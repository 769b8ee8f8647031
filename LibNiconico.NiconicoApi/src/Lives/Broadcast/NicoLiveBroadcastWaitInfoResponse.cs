/*
 * Builds a typed view of a wait-info XML document. Parse passes the whole document to the base
 * class, then reads the children of the first "waitinfo" element into counts, flags, the start
 * time, the remaining time and two status enums. Status codes are mapped through switches, and any
 * unlisted value becomes Undefined. When the document has no "waitinfo" element, every property
 * keeps its default value.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    public class NicoLiveBroadcastWaitInfoResponse : NicoApiInfoXmlResponseBase
    {
        /// <summary>
        /// Private, so instances come only from Parse, which sets the properties after
        /// construction.
        /// </summary>
        private NicoLiveBroadcastWaitInfoResponse(XDocument document) : base(document) { }
        /// <summary>
        /// 現在待機中のユーザー数
        /// </summary>
        public int Count
        {
            get;
            private set;
        }
        /// <summary>
        /// 放送時にギフトポイントを消費するか否か
        /// </summary>
        public bool ChargeFlag
        {
            get;
            private set;
        }
        /// <summary>
        /// 現在の待機情報のステータス
        /// </summary>
        public NicoLiveBroadcastWaitInfoStreamStatus StreamStatus
        {
            get;
            private set;
        }
        /// <summary>
        /// 放送作成の際にギフトポイントを消費するか否かを consume_flagに指定した場合に本値にかかる
        /// </summary>
        public int ChargeCount
        {
            get;
            private set;
        }
        /// <summary>
        /// 放送枠時間開始時刻
        /// </summary>
        public DateTime StartTime
        {
            get;
            private set;
        }
        /// <summary>
        /// 放送枠時間開始時刻までの残り時間
        /// </summary>
        public long RemainTime
        {
            get;
            private set;
        }
        /// <summary>
        /// 放送アクセス時点での状態
        /// </summary>
        public NicoLiveBroadcastWaitInfoCurrentStatus CurrentStatus
        {
            get;
            private set;
        }

        internal static NicoLiveBroadcastWaitInfoResponse Parse(XDocument document)
        {
            var returnValue = new NicoLiveBroadcastWaitInfoResponse(document);
            var waitinfoNodes = document.Descendants("waitinfo");
            // Without this element the properties stay at their defaults: Count and ChargeCount
            // are 0, ChargeFlag is false, and StartTime is default(DateTime).
            if (waitinfoNodes.Count() > 0)
            {
                // If there are several "waitinfo" elements, only the first is read.
                var waitinfoNode = waitinfoNodes.First();
                returnValue.Count = waitinfoNode.GetElementAsInt("count");
                returnValue.ChargeFlag = waitinfoNode.GetElementAsBool("charge_flag");
                returnValue.ChargeCount = waitinfoNode.GetElementAsInt("charge_count");
                returnValue.StartTime = waitinfoNode.GetElementAsDateTime("start_time");
                // stream_status is compared as text: "0" maps to Waiting, "1" to Unknown and "2"
                // to StartPossible. Any other text, such as "3", maps to Undefined.
                var streamStatus = waitinfoNode.GetElementAsString("stream_status");
                switch (streamStatus)
                {
                    case "0":
                        returnValue.StreamStatus = NicoLiveBroadcastWaitInfoStreamStatus.Waiting;
                        break;
                    case "1":
                        returnValue.StreamStatus = NicoLiveBroadcastWaitInfoStreamStatus.Unknown;
                        break;
                    case "2":
                        returnValue.StreamStatus = NicoLiveBroadcastWaitInfoStreamStatus.StartPossible;
                        break;
                    default:
                        returnValue.StreamStatus = NicoLiveBroadcastWaitInfoStreamStatus.Undefined;
                        break;
                }
                // RemainTime is stored as read, with no unit conversion here.
                returnValue.RemainTime = waitinfoNode.GetElementAsLong("remain_time");
                // Matching is exact and case-sensitive: "onair" maps to Onair and "closed" to
                // Closed, while for example "ONAIR" maps to Undefined.
                var currentStatus = waitinfoNode.GetElementAsString("currentstatus");
                switch (currentStatus)
                {
                    case "onair":
                        returnValue.CurrentStatus = NicoLiveBroadcastWaitInfoCurrentStatus.Onair;
                        break;
                    case "closed":
                        returnValue.CurrentStatus = NicoLiveBroadcastWaitInfoCurrentStatus.Closed;
                        break;
                    default:
                        returnValue.CurrentStatus = NicoLiveBroadcastWaitInfoCurrentStatus.Undefined;
                        break;
                }
            }
            return returnValue;
        }
    }
}
