/*
 * Holds a stream's title, description, provider type and default community, read from a streaminfo
 * element.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertStreamInfo
	{
		public string Title { get; private set; }

		public string Description { get; private set; }

		public string ProviderType { get; private set; }

		public string DefaultCommunity { get; private set; }

		/// <summary>
		/// Returns null when the element is missing. A reply without streaminfo leaves the caller
		/// holding null rather than empty fields.
		/// </summary>
		internal static NicoAlertStreamInfo Parse(XElement element)
		{
			if (element != null)
			{
				return new NicoAlertStreamInfo()
				{
					Title = element.GetElementAsString("title"),
					Description = element.GetElementAsString("description"),
					ProviderType = element.GetElementAsString("provider_type"),
					DefaultCommunity = element.GetElementAsString("default_community")
				};
			}
			else {
				return null;
			}
		}
	}
}
