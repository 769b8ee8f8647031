/*
 * Adds a request body and its content type to the URL parts.
 */
namespace LibNiconico.NiconicoApi.Internal
{
	abstract public class NicoPostAble : NicoUrlAble
	{
		protected internal string ContentType { get; set; }
		
		internal abstract byte[] AsPostData();
	}
}
