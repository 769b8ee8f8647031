/*
 * Wraps the XML returned for a thumbnail request without reading or checking any of its content.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Videos.Thumb
{
    /// <summary>
    /// GET : http://ext.nicovideo.jp/thumb/{videoId} の応答
    /// </summary>
    public sealed class NicoVideoThumbResponse
    {
        /// <summary>
        /// 応答を取得します。
        /// </summary>
        public XDocument Thumb { get; private set; }

        private NicoVideoThumbResponse(XDocument document)
        {
            Thumb = document;
        }

        /// <summary>
        /// This is the only way to get an instance, since the constructor is private; the document
        /// is stored as given, null included.
        /// </summary>
        internal static NicoVideoThumbResponse Parse(XDocument document)
        {
            return new NicoVideoThumbResponse(document);
        }
    }
}
