using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
    internal class NicoAlertStreamInfoQueryInfo : NicoUrlAble
    {
        /// <summary>
        /// contructor
        /// </summary>
        /// <param name="id">lv number</param>
        internal NicoAlertStreamInfoQueryInfo(string id)
        {
            Id = id;
        }

        /// <summary>
        /// lv number
        /// </summary>
        internal string Id { get; private set; }

        /// <summary>
        /// url as path
        /// </summary>
        /// <returns>url as path</returns>
        internal override string AsPath() {
            // Id is appended as given, so a null Id leaves the path as just "api/getstreaminfo/".
            return "api/getstreaminfo/" + Id;
        }

        /// <summary>
        /// url as query
        /// </summary>
        /// <returns>url ad query</returns>
        internal override string AsQuery() {
            // This request carries no query parameters, only the path.
            return "";
        }
    }
}
