/*
 * Holds the server's answer to a posted chat comment: its number, a result status and the thread
 * id. Subclasses call Parse to fill these from the element's attributes. The internal setters also
 * let code in this assembly change them.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal
{
    public abstract class NicoChatResultComment
    {
        /// <summary>
        /// コメントに指定したコメントNo(コメ番)
        /// </summary>
        public int No
        {
            get;
            internal set;
        }

        /// <summary>
        /// コメント投稿結果
        /// </summary>
        public NicoChatResultStatus Status
        {
            get;
            internal set;
        }

        /// <summary>
        /// コメント送信時に指定したthread要求id
        /// </summary>
        public string Thread
        {
            get;
            internal set;
        }

        protected NicoChatResultComment()
        {
            No = 0;
            // Until Parse runs, Status is None with -1, and No and Thread are empty.
            Status = new NicoChatResultStatus(NicoChatResultStatusCode.None, -1);
            Thread = "";
        }

        protected static void Parse(NicoChatResultComment chatResult, XElement message) {
            chatResult.No = message.GetAttributeAsInt("no");
            // The numeric status attribute is turned into a status object by
            // NicoChatResultStatus.Create.
            chatResult.Status = NicoChatResultStatus.Create(message.GetAttributeAsInt("status"));
            chatResult.Thread = message.GetAttributeAsString("thread");
        }
    }
}
