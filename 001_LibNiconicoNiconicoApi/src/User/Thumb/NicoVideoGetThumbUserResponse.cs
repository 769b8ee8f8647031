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

            // Any missing element or attribute throws inside this block; the catch swallows it,
            // leaving whichever of the two fields were not yet set as empty strings.
            try
            {
                var nicovideo_user_response = document.Element("html").Element("body");

                var userimg_r = from element in nicovideo_user_response.Descendants("div")
                              where (string)element.Attribute("class") == "user_img" && element.Element("a") != null
                              select element.Element("a");

                // An img without a src attribute makes .Value throw, which abandons both the image
                // and the name lookups.
                var elements_r = from element2 in userimg_r
                               where element2 != null && element2.Element("img") != null
                               select element2.Element("img").Attribute("src").Value;
                if (elements_r.Count() > 0)
                {
                    this.UserImagePath = elements_r.First();
                }


                // Takes the text of the first child element of the link, or the link's own text
                // when it holds only text.
                var last_res_body_inner = from element in nicovideo_user_response.Descendants("p")
                                          where element.Attribute("class") != null && element.Element("a") != null && element.Element("a").FirstNode != null
                                          select (element.Element("a").Elements().FirstOrDefault() ?? element.Element("a")).Value;
                if (last_res_body_inner.Count() > 0)
                {
                    this.UserName = last_res_body_inner.First();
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
