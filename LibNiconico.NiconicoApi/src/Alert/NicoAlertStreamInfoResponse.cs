/*
 * Wraps the reply to a stream info request. The base constructor reads the status, error and time.
 * Parse then reads the request id and the stream and community sections from the getstreaminfo
 * root.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertStreamInfoResponse : NicoApiInfoXmlResponseBase<NicoAlertError>
	{
		private NicoAlertStreamInfoResponse(XDocument document) : base(document)
		{

		}

		public string RequestId { get; private set; }

		public NicoAlertStreamInfo AlertStreamInfo { get; private set; }

		public NicoAlertCommunityInfo AlertCommunityInfo { get; private set; }

		protected override NicoAlertError ParseErrorCode(string code)
		{
			return NicoAlertError.Parse(code);
		}

		internal static NicoAlertStreamInfoResponse Parse(XDocument document)
		{
			var instance = new NicoAlertStreamInfoResponse(document);

			var element = document.Element("getstreaminfo");
			instance.RequestId = element.GetElementAsString("request_id");
			// Either section is null when its element is absent.
			instance.AlertStreamInfo = NicoAlertStreamInfo.Parse(element.Element("streaminfo"));
			instance.AlertCommunityInfo = NicoAlertCommunityInfo.Parse(element.Element("communityinfo"));
			return instance;
		}
	}
}
