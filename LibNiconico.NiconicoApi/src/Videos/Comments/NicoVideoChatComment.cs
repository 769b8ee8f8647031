/*
 * Parses one chat element into a video comment. It creates an empty instance and hands it, with
 * the element, to the inherited two-argument Parse to fill.
 */
using LibNiconico.NiconicoApi.Internal;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
    public sealed class NicoVideoChatComment : NicoChatCommentBase
    {
        internal NicoVideoChatComment()
        {
        }


        public static NicoVideoChatComment Parse(XElement message)
        {
            var result = new NicoVideoChatComment();
            Parse(result, message);
            return result;
        }
    }
}
