/*
 * XML-socket layer for thread messages; it adds no fields, and its Parse hands the element
 * straight to NicoThreadCommentBase.Parse.
 */
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Internal
{
    /// <summary>
    /// ニコニコ内部API XmlSocketコメサバ スレッドコメント用抽象クラス
    /// </summary>
    public abstract class NicoXmlSocketThreadComment : NicoThreadCommentBase
    {
        #region 内部メソッド

        protected static void Parse(NicoXmlSocketThreadComment threadComment, XElement message)
        {
            NicoThreadCommentBase.Parse(threadComment, message);
        }

        #endregion
    }
}
