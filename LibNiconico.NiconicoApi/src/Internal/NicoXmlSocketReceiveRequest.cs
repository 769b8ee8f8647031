namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API XmlSocketコメサバ受信要求クラス
	/// </summary>
	public sealed class NicoXmlSocketReceiveRequest : NicoReceiveRequestBase
    {
	}
}
