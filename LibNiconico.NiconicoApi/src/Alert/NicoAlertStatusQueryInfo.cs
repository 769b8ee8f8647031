/*
 * Names the alert status request: a form-encoded POST to api/getalertstatus with an empty query
 * string. The body's only field is the ticket given to the constructor, sent as UTF-8 bytes.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using System.Text;

namespace LibNiconico.NiconicoApi.Alert
{
	internal class NicoAlertStatusQueryInfo : NicoUrlEncodedPostAble
	{
		private string ticket;

		internal NicoAlertStatusQueryInfo(string ticket)
		{
			this.ticket = ticket;
		}

		internal override byte[] AsPostData()
		{
			var qs = new QueryStrings();
			qs["ticket"] = ticket;

			return Encoding.UTF8.GetBytes(qs.ToString());
		}

		internal override string AsPath()
		{
			return "api/getalertstatus";
		}

		internal override string AsQuery()
		{
			return "";
		}
	}
}
