using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Utils
{
    /// <summary>
    /// NicoApiResponseXml, NicoApiResponseInfo クラスに起因するエラーコードを表します。
    /// </summary>
    public enum NicoApiResponseStatusCode
    {
        /// <summary>
        /// どれにも適さない状態を表します。
        /// </summary>
        None,

        /// <summary>
        /// 一致を表します。
        /// </summary>
        OK,

        /// <summary>
        /// 不正を表します。
        /// </summary>
        Fail,

        /// <summary>
        /// 未定義を表します。
        /// </summary>
        Undefined
    }
}
