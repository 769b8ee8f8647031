/*
 * Parses XML chat elements from a live broadcast's comment stream into comment objects. Each Parse
 * creates an instance through a private constructor and lets the base class's static Parse fill
 * the shared fields from the element. For chat comments it then also reads the "yourpost" and
 * "name" attributes.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;


namespace LibNiconico.NiconicoApi.Lives.Comments
{
    /// <summary>
    /// 生放送のコメント情報を表します。
    /// </summary>
    public sealed class NicoLiveChatComment : NicoXmlSocketChatComment
    {
        private NicoLiveChatComment() { }
        /// <summary>
        /// ユーザ名。取りたいならAPIが用意されてます。
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// ログイン者が自分であるか否か
        /// </summary>
        public bool YourPost
        {
            get;
            private set;
        }
        /// <summary>
        /// <see cref="XElement"/>から<see cref="NicoLiveChatComment"/>のインスタンスを生成します。
        /// </summary>
        /// <param name="message"><see cref="NicoLiveChatComment"/>のインスタンスを生成する<see cref="XElement"/></param>
        /// <returns>生成された<see cref="NicoLiveChatComment"/>のインスタンス</returns>
        public static NicoLiveChatComment Parse(XElement message)
        {
            var returnValue = new NicoLiveChatComment();
            // Base fields are filled first, and the two attributes read below are all that live
            // chat comments add.
            NicoXmlSocketChatComment.Parse(returnValue, message);
            // Converting the attributes is left to the GetAttributeAs extension helpers.
            returnValue.YourPost = message.GetAttributeAsBool("yourpost");
            returnValue.Name = message.GetAttributeAsString("name");
            
            return returnValue;
        }
    }

    /// <summary>
    /// 生放送のコメント結果情報
    /// </summary>
    public sealed class NicoLiveChatResultComment : NicoXmlSocketChatResultComment
    {
        /// <summary>
        /// Private, so instances come only from Parse.
        /// </summary>
        private NicoLiveChatResultComment() { }
        /// <summary>
        /// <see cref="XElement"/>から<see cref="NicoLiveChatResultComment"/>のインスタンスを生成します。
        /// </summary>
        /// <param name="message"><see cref="NicoLiveChatResultComment"/>のインスタンスを生成する<see cref="XElement"/></param>
        /// <returns>生成された<see cref="NicoLiveChatResultComment"/>のインスタンス</returns>
        public static NicoLiveChatResultComment Parse(XElement message)
        {
            var returnValue = new NicoLiveChatResultComment();
            // Result comments add no fields of their own, so the base parse is all that runs.
            NicoXmlSocketChatResultComment.Parse(returnValue, message);
            return returnValue;
        }
    }
}
