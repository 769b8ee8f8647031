/*
 * Describes the login request: a URL-encoded POST to secure/login with an empty query string,
 * whose body carries the mail address and password as form fields.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using System.Text;

namespace LibNiconico.NiconicoApi.Login
{
    internal class NicoLoginQueryInfo : NicoUrlEncodedPostAble
    {
        internal NicoLoginQueryInfo(string mail, string password)
        {
            this.Mail = mail;
            this.Password = password;
        }

        internal override byte[] AsPostData()
        {
            // The fields are gathered in QueryStrings, and its string form is turned into UTF-8
            // bytes for the request body.
            var query = new QueryStrings();
            query.Add(PostName.MAIL, this.Mail);
            query.Add(PostName.PASSWORD, this.Password);
            return Encoding.UTF8.GetBytes(query.ToString());
        }

        internal override string AsPath()
        {
            return "secure/login";
        }

        internal override string AsQuery()
        {
            return "";
        }


        internal string Mail
        {
            get;
            set;
        }

        internal string Password
        {
            get;
            set;
        }


        /// <summary>
        /// Form field names for the login body, kept in one place so AsPostData uses the same names
        /// each time.
        /// </summary>
        private static class PostName
        {
            internal const string MAIL = "mail";
            internal const string PASSWORD = "password";
        }
    }
}
