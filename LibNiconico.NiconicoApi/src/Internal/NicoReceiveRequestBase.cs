namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// ニコニコ内部API コメサバ受信要求抽象クラス
	/// </summary>
	public abstract class NicoReceiveRequestBase
	{
		/// <summary>
		/// 受信開始時点のレス
		/// </summary>
		public int ResFrom { get; set; }

		/// <summary>
		/// バージョン（謎）
		/// </summary>
		public string Version { get; set; }
	}
}
