/*
 * Wraps the XML reply to a login request. The shared base reads the status, error code and time,
 * and Parse takes the ticket element under nicovideo_user_response into an auth object.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertApiLoginResponse : NicoApiInfoXmlResponseBase<NicoAlertError>
	{
		/// <summary>
		/// Declared anew, this hides the base Succeed, which checks the status attribute. Through
		/// this type, success means a ticket was set.
		/// </summary>
		public bool Succeed
		{
			get { return Auth.IsSetAuth; }
		}

		internal NicoAlertApiLoginResponse(XDocument document) : base(document) { }

		internal NiconicoAlertAuth Auth { get; private set; }

		internal static NicoAlertApiLoginResponse Parse(XDocument document)
		{
			return new NicoAlertApiLoginResponse(document)
			{
				Auth = new NiconicoAlertAuth(document.Element("nicovideo_user_response").GetElementAsString("ticket"))
			};
		}

		protected override NicoAlertError ParseErrorCode(string code)
		{
			return NicoAlertError.Parse(code);
		}
	}
}
