/*
 * Base for requests, supplying path and query string separately.
 */
namespace LibNiconico.NiconicoApi.Internal
{
	abstract public class NicoUrlAble
	{
		internal abstract string AsPath();
		internal abstract string AsQuery();
	}
}
