/*
 * Builds thread data for non-chat messages from a received XML element.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    ///     chatタグ以外のスレッドデータです。
    /// </summary>
    public sealed class NicoLiveThreadComment : NicoXmlSocketThreadComment
    {
        private NicoLiveThreadComment() {}

        /// <summary>
        ///     XMLからスレッドコメントを作成します。
        /// </summary>
        /// <param name="message">スレッドから送られてきたXMLのルート要素です。</param>
        /// <returns></returns>
        public static NicoLiveThreadComment Parse(XElement message) {
            // The private constructor leaves this as the only way to create one; the two-argument
            // Parse then fills the new instance from the element.
            var result = new NicoLiveThreadComment();
            Parse(result, message);
            return result;
        }
    }
}
