/*
 * Holds request settings, and the Accept-Language value defaults to "ja-JP" on construction.
 */
namespace LibNiconico.NiconicoApi.Utils
{
    internal sealed class NiconicoApiInfoGetCreateInfo
    {
        internal string AcceptLangage { get; set; }

        internal NiconicoApiInfoGetCreateInfo()
        {
            this.AcceptLangage = "ja-JP";
        }
    }
}
