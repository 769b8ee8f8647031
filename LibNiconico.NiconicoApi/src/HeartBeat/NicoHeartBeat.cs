/*
 * Holds the viewer count, comment count and ticket read from a heartbeat XML document. Parse fills
 * them from the children of the heartbeat root; Time is not set here and is copied in by
 * NicoHeartBeatResponse.
 */
using System;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.HeartBeat
{
    public sealed class NicoHeartBeat
    {
        /// 

        /// 現在の視聴者数
        /// 
        public int WatchCount { get; private set; }
        /// 

        /// 現在のコメント数
        /// 
        public int CommentCount { get; private set; }
        /// 

        /// 現在のチケット
        /// 
        public string Ticket { get; private set; }
        /// 

        /// 現在のサーバータイム
        /// 
        public DateTime Time { get; internal set; }

        /// 

        /// XMLデータからNicoHeartBeatを作成する
        /// 
        /// 
        /// NicoHeartBeat
        public static NicoHeartBeat Parse(XDocument document)
        {
            // If the root is not named heartbeat, element is null and each getter fails with an
            // XML parse NicoApiException; missing children give 0 or "".
            var element = document.Element("heartbeat");
            return new NicoHeartBeat()
            {
                WatchCount = element.GetElementAsInt("watchCount"),
                CommentCount = element.GetElementAsInt("commentCount"),
                Ticket = element.GetElementAsString("ticket"),
            };
        }
    }
}
