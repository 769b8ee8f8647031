/*
 * Reads a community's name and thumbnail from an XML element.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertCommunityInfo
	{
		public string Name { get; private set; }

		public string Thumbnail { get; private set; }

		/// <summary>
		/// Returns null rather than an empty object when the element is missing, so callers must
		/// check the result before use.
		/// </summary>
		internal static NicoAlertCommunityInfo Parse(XElement element)
		{
			if (element != null)
			{
				return new NicoAlertCommunityInfo()
				{
					Name = element.GetElementAsString("name"),
					Thumbnail = element.GetElementAsString("thumbnail"),
				};
			}
			else {
				return null;
			}
		}
	}
}
