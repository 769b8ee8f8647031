using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertMessageServer
	{
		public string Addr { get; private set; }

		public int Port { get; private set; }

		public string Thread { get; private set; }

		internal NicoAlertMessageServer()
		{
			Addr = "";
			Port = -1;
		}

		/// <summary>
		/// A null element leaves the defaults, an empty address and port -1, so callers can detect
		/// a missing server.
		/// </summary>
		internal static NicoAlertMessageServer Parse(XElement element)
		{
			var r = new NicoAlertMessageServer();
			if (element != null)
			{
				r.Addr = element.GetElementAsString("addr");
				r.Port = element.GetElementAsInt("port");
				r.Thread = element.GetElementAsString("thread");
			}
			return r;
		}
	}
}
