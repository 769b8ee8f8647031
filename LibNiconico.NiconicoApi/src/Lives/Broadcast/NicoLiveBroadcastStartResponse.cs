/*
 * Reads the reply to a start request. Succeed is true when any element in the document, at any
 * depth, has a status attribute equal to "ok".
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// 放送開始リクエストに対するレスポンスを格納します。
    /// </summary>
    public class NicoLiveBroadcastStartResponse
    {
        internal NicoLiveBroadcastStartResponse(bool succeed)
        {
            Succeed = succeed;
        }
        /// <summary>
        /// リクエストが成功したか否か
        /// </summary>
        public bool Succeed
        {
            get;
            private set;
        }
        internal static NicoLiveBroadcastStartResponse Parse(XDocument document)
        {
            var list = document.Descendants().Where(node =>
            {
                // Casting a missing attribute to string yields null, so elements without a status
                // attribute are skipped instead of throwing.
                return (string)node.Attribute("status") == "ok";
            });
            return new NicoLiveBroadcastStartResponse(list.Count() > 0);
        }
    }
}
