/*
 * Base for POST requests with a form-encoded body; the constructor sets the matching content type.
 */
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Internal
{
	abstract public class NicoUrlEncodedPostAble : NicoPostAble
	{
		internal NicoUrlEncodedPostAble ()
		{
			ContentType = "application/x-www-form-urlencoded";
		}
	}
}
