/*
 * Describes the alert API login request: a form-encoded POST to secure/login with
 * site=nicolive_antenna as the query string. The body carries the mail and password pair as UTF-8
 * bytes. The matching content type is set by the base constructor.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using System.Text;

namespace LibNiconico.NiconicoApi.Alert
{
	internal class NicoAlertApiLoginQueryInfo : NicoUrlEncodedPostAble
	{
		internal string Mail { get; private set; }
		internal string Password { get; private set; }

		internal NicoAlertApiLoginQueryInfo (string mail, string password)
		{
			Mail = mail;
			Password = password;
		}

		internal override byte[] AsPostData()
		{
			var qs = new QueryStrings();
			qs.Add(PostName.MAIL, Mail);
			qs.Add(PostName.PASSWORD, Password);

			return Encoding.UTF8.GetBytes(qs.ToString());
		}

		internal override string AsPath()
		{
			return "secure/login";
		}

		internal override string AsQuery()
		{
			return "site=nicolive_antenna";
		}

		private static class PostName
		{
			internal const string MAIL = "mail";
			internal const string PASSWORD = "password";
		}
	}
}
