namespace LibNiconico.NiconicoApi.Internal
{
	/// <summary>
	/// URIの情報
	/// </summary>
	internal sealed class NicoUriCrateInfo
	{
		internal NicoUriCrateInfo()
		{
			this.Path = "";
			// -1 marks that no explicit port is set.
			this.Port = -1;
			this.extraValue = "";
		}

		/// <summary>
		/// パス
		/// </summary>
		internal string Path;

		/// <summary>
		/// ポート
		/// </summary>
		internal int Port;

		internal string extraValue;
	}
}
