/*
 * Reads the user id, user hash and message server from a getalertstatus root. The overload that
 * fills an existing instance lets NicoAlertAuthenticatedStatus reuse this parsing before it adds
 * its own fields.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertStatus
	{
		public string UserId { get; private set; }
		
		public string UserHash { get; private set; }
		
		public NicoAlertMessageServer MessageServer { get; private set; }
		
		internal NicoAlertStatus()
		{
			UserId = "";
			UserHash = "";
			MessageServer = new NicoAlertMessageServer();
		}

		internal static NicoAlertStatus Parse(XDocument document)
		{
			var status = new NicoAlertStatus();
			Parse(status, document);
			return status;
		}

		/// <summary>
		/// If the root is missing, the instance keeps its defaults. A missing ms element still
		/// yields a server object, not null.
		/// </summary>
		internal static void Parse(NicoAlertStatus instance, XDocument document)
		{
			var element = document.Element("getalertstatus");
			if (element != null)
			{
				instance.UserId = element.GetElementAsString("user_id");
				instance.UserHash = element.GetElementAsString("user_hash");
				instance.MessageServer = NicoAlertMessageServer.Parse(element.Element("ms"));
			}
		}
	}
}
