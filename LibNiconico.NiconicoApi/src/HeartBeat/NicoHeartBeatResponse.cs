/*
 * Wraps a heartbeat XML document in the standard API response base and attaches the parsed
 * NicoHeartBeat; Parse is the only way to create one.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.HeartBeat
{
    public sealed class NicoHeartBeatResponse : NicoApiInfoXmlResponseBase
    {
        public NicoHeartBeat HeartBeat { get; private set; }

        /// 

        /// コンストラクタ
        /// 
        /// XDocument
        private NicoHeartBeatResponse(XDocument document)
            : base(document)
        {
        }

        /// 

        /// パース
        /// 
        /// Xドキュメント
        /// パースしたオブジェクト
        internal static NicoHeartBeatResponse Parse(XDocument document)
        {
            var ret = new NicoHeartBeatResponse(document);
            ret.HeartBeat = NicoHeartBeat.Parse(document);
            // This must follow the line above, because Parse creates a new NicoHeartBeat; the time
            // is taken from the inherited response fields.
            ret.HeartBeat.Time = ret.Time;
            return ret;
        }
    }
}
