/*
 * Sets default join-request values, res_from -100 and version 20061206; the alert client overrides
 * ResFrom with 0.
 */
namespace LibNiconico.NiconicoApi.Internal
{
    /// <summary>
    /// XmlSocketコメントサーバーとの接続に必要な拡張情報です。
    /// 接続要求のres_fromとversionを保持します。
    /// </summary>
    public class NicoXmlSocketCommentConnectionExtendInfo : NicoReceiveRequestBase
    {
        public NicoXmlSocketCommentConnectionExtendInfo()
        {
            ResFrom = -100;
            Version = "20061206";
        }
    }
}
