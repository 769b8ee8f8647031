/*
 * Plain settings holder whose three public properties start from defaults set in the constructor
 * and can be changed freely.
 */
namespace LibNiconico.NiconicoApi.Lives.WayBackKey
{
    /// <summary>
    ///     WayBackKeyを取得するためのクエリ情報のリクエストクラスです。
    /// </summary>
    public sealed class NicoLiveGetWayBackRequestQueryInfo
    {
        public int ResFrom { get; set; }

        public int Scores { get; set; }

        public string Version { get; set; }

        public NicoLiveGetWayBackRequestQueryInfo() {
            // Starts at -1000; no range is enforced.
            ResFrom = -1000;
            Scores = 1;
            Version = "20061206";
        }
    }
}
