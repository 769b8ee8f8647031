/*
 * Reads a user's display name and image path from an HTML page loaded as an XDocument, and the
 * static Parse factory is the only way to build one. The image path is the src of the img inside a
 * link in the first div with class user_img. The name comes from the first p that has any class
 * attribute and holds a non-empty link. Either value stays an empty string when it isn't found.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.User.Thumb
{
    public sealed class NicoVideoGetThumbUserResponse
    {
        private NicoVideoGetThumbUserResponse(XDocument document)
        {
            this.UserImagePath = "";
            this.UserName = "";

            // Any exception while walking the document ends parsing at that point, and later
            // values keep the empty defaults set above. This covers a missing html or body
            // element, or an img without a src, which also skips the name lookup.
            try
            {
                var body = document.Element("html").Element("body");

                // Only divs whose class is exactly "user_img" match, because the cast compares the
                // whole attribute string. Divs without a link child are dropped here.
                var userImageLinks = from element in body.Descendants("div")
                              where (string)element.Attribute("class") == "user_img" && element.Element("a") != null
                              select element.Element("a");

                var userImagePaths = from link in userImageLinks
                               where link != null && link.Element("img") != null
                               select link.Element("img").Attribute("src").Value;
                if (userImagePaths.Count() > 0)
                {
                    this.UserImagePath = userImagePaths.First();
                }


                // Takes the text of the first child element of the link, or the link's own text
                // when it holds only text.
                var userNames = from element in body.Descendants("p")
                                          where element.Attribute("class") != null && element.Element("a") != null && element.Element("a").FirstNode != null
                                          select (element.Element("a").Elements().FirstOrDefault() ?? element.Element("a")).Value;
                if (userNames.Count() > 0)
                {
                    this.UserName = userNames.First();
                }
            }
            catch (Exception)
            {
            }
        }

        internal static NicoVideoGetThumbUserResponse Parse(XDocument document)
        {
            return new NicoVideoGetThumbUserResponse(document);
        }

        public string UserName { get; private set; }
        public string UserImagePath { get; private set; }
    }
}
