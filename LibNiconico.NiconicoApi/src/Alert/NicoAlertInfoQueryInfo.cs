/*
 * Names the alert info request: path api/getalertinfo, an empty query string and no body.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
	internal class NicoAlertInfoQueryInfo : NicoUrlAble
	{
		internal override string AsPath()
		{
			return "api/getalertinfo";
		}

		internal override string AsQuery()
		{
			return "";
		}
	}
}
