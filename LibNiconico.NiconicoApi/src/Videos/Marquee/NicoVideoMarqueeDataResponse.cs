/*
 * Wraps a marquee XML document in the shared XML response base. Parse only calls the constructor,
 * and all reading of the document is left to that base.
 */
using System.Xml.Linq;

using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Marquee
{
	public sealed class NicoVideoMarqueeDataResponse : NicoApiInfoXmlResponseBase
	{
		internal NicoVideoMarqueeDataResponse(XDocument baseDocument)
			: base(baseDocument)
		{
		}

		static internal NicoVideoMarqueeDataResponse Parse(XDocument baseDocument)
		{
			return new NicoVideoMarqueeDataResponse(baseDocument);
		}
	}
}
