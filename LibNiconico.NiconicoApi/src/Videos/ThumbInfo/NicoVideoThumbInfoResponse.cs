/*
 * Pairs the raw getthumbinfo document, handed to NicoApiInfoXmlResponseBase, with the
 * NicoVideoThumbInfo parsed from it.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Utils;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Videos.ThumbInfo
{
    /// <summary>
    /// /api/getthumbinfo/{videoId} の動画情報取得結果を提供します。
    /// </summary>
    public sealed class NicoVideoThumbInfoResponse : NicoApiInfoXmlResponseBase
    {
        private NicoVideoThumbInfoResponse(XDocument document)
            : base(document)
        {
                
        }

        /// <summary>
        /// 動画情報を取得します。
        /// </summary>
        public NicoVideoThumbInfo Thumb { get; private set; }

        internal static NicoVideoThumbInfoResponse Parse(XDocument document)
        {
            // The base constructor runs before the object initializer, so whatever it does with
            // the document happens before NicoVideoThumbInfo.Parse. If it throws, thumb parsing
            // never starts.
            return new NicoVideoThumbInfoResponse(document)
            {
                Thumb = NicoVideoThumbInfo.Parse(document)
            };
        }
    }
}
