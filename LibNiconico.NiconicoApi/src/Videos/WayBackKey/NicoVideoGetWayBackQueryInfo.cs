/*
 * Holds two integer range values, ResFrom and ResBefore, which are 0 by default; it builds no path
 * or query.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.WayBackKey
{
    public sealed class NicoVideoGetWayBackQueryInfo
    {
        public int ResFrom { get; set; }
        public int ResBefore { get; set; }
    }
}
