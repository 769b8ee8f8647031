/*
 * Reads the reply to an end request the same way as the start reply: Succeed is true when at least
 * one element anywhere carries status "ok".
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// 生放送終了リクエストに対するレスポンス情報
    /// </summary>
    public class NicoLiveBroadcastStopResponse
    {
        /// <summary>
        /// 成功したか否か
        /// </summary>
        public bool Succeed
        {
            get;
            private set;
        }
        internal NicoLiveBroadcastStopResponse(bool succeed)
        {
            Succeed = succeed;
        }
        internal static NicoLiveBroadcastStopResponse Parse(XDocument document)
        {
            var elements = document.Descendants().Where(node =>
                {
                    // Elements with no status attribute never count, because the null test fails
                    // before the comparison.
                    var attr = node.Attribute("status");
                    return attr != null && (string)attr == "ok";
                });
            return new NicoLiveBroadcastStopResponse(elements.Count() > 0);
        }
    }
}
