/*
 * Wraps the reply to an authenticated alert status request and parses the full status, including
 * profile and communities. It builds a client for the message server only when the status
 * attribute mapped to ok; otherwise AlertClient is null.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertStatusResponse : NicoApiInfoXmlResponseBase<NicoAlertError>
	{
		private NicoAlertStatusResponse(XDocument document) : base(document)
		{
			AlertStatus = NicoAlertAuthenticatedStatus.Parse(document);

			AlertClient = Succeed ? new NiconicoAlertClient(new NiconicoAlertConnectionInfo(AlertStatus.MessageServer)) : null;
		}

		public NicoAlertAuthenticatedStatus AlertStatus { get; private set; }

		public INiconicoAlertClient AlertClient { get; private set; }

		protected override NicoAlertError ParseErrorCode(string code)
		{
			return NicoAlertError.Parse(code);
		}

		internal static NicoAlertStatusResponse Parse(XDocument document)
		{
			return new NicoAlertStatusResponse(document);
		}
	}
}
