/*
 * Hides the base Parse with a version that returns this type. It creates an instance and passes
 * it, with the element, to the inherited two-argument Parse.
 */
using LibNiconico.NiconicoApi.Internal;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
    public sealed class NicoVideoChatResultComment : NicoChatResultComment
    {
        public static new NicoVideoChatResultComment Parse(XElement message)
        {
            var result = new NicoVideoChatResultComment();
            Parse(result, message);
            return result;
        }
    }
}
