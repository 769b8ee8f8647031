/*
 * Wraps the reply to an alert info request. The base reads the status, error and time. The
 * constructor then parses the alert status and builds a client for its message server.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertInfoResponse : NicoApiInfoXmlResponseBase<NicoAlertError>
	{
		private NicoAlertInfoResponse(XDocument document) : base(document)
		{
			AlertStatus = NicoAlertStatus.Parse(document);

			// The base constructor has already set Status, so AlertClient is null whenever the
			// status is not ok.
			AlertClient = Succeed ? new NiconicoAlertClient(new NiconicoAlertConnectionInfo(AlertStatus.MessageServer)) : null;
		}

		public NicoAlertStatus AlertStatus { get; private set; }

		public INiconicoAlertClient AlertClient { get; private set; }

		protected override NicoAlertError ParseErrorCode(string code)
		{
			return NicoAlertError.Parse(code);
		}

		internal static NicoAlertInfoResponse Parse(XDocument document)
		{
			return new NicoAlertInfoResponse(document);
		}
	}
}
