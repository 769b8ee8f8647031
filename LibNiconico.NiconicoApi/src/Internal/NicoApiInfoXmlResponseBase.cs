/*
 * Fixes the error type of the generic XML response base to NicoApiError, so response classes such
 * as NicoHeartBeatResponse all inherit one way of turning result codes into errors.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal
{
    /// 

    /// 標準レスポンスのXMLパースを行う基底クラス
    /// 派生クラスによって、エラーコードの解析方法が異なる場合はこちらのクラスで対応するほうが良い
    /// 
    public class NicoApiInfoXmlResponseBase : NicoApiInfoXmlResponseBase<NicoApiError>
    {
        /// 

        /// コンストラクタ
        /// 
        /// ドキュメント
        internal NicoApiInfoXmlResponseBase(XDocument document)
            : base(document)
        {
        }

        /// 

        /// エラーコードの解析
        /// 
        /// エラーコード
        /// エラーコードのenum値
        protected override NicoApiError ParseErrorCode(string code)
        {
            // The raw result code string from the response is mapped by
            // NicoApiError.CreateFromResultCode.
            return NicoApiError.CreateFromResultCode(code);
        }
    }
}
