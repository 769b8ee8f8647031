/*
 * Extracts the wayback key from a key-value response, defaulting to an empty string.
 */
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.WayBackKey
{
    public sealed class NicoVideoGetWayBackKeyResponse
    {
        public string WayBackKey = "";

        public NicoVideoGetWayBackKeyResponse(QueryStrings querys)
        {

        }

        /// <summary>
        /// If the indexer yields null for "waybackkey", WayBackKey is set to an empty string.
        /// </summary>
        public static NicoVideoGetWayBackKeyResponse Parse(QueryStrings queryString)
        {
            return new NicoVideoGetWayBackKeyResponse(queryString)
            {
				WayBackKey = queryString["waybackkey"] ?? ""
            };
        }
    }
}
