/*
 * Holds the message server address, port and thread read from an ms element.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertMessageServer
	{
		public string Addr { get; private set; }

		public int Port { get; private set; }

		public string Thread { get; private set; }

		/// <summary>
		/// Without an element, Addr stays empty, Port stays -1 and Thread stays null. Parse never
		/// returns null.
		/// </summary>
		internal NicoAlertMessageServer()
		{
			Addr = "";
			Port = -1;
		}

		internal static NicoAlertMessageServer Parse(XElement element)
		{
			var server = new NicoAlertMessageServer();
			if (element != null)
			{
				server.Addr = element.GetElementAsString("addr");
				server.Port = element.GetElementAsInt("port");
				server.Thread = element.GetElementAsString("thread");
			}
			return server;
		}
	}
}
