namespace LibNiconico.NiconicoApi.Mylist
{
	/// <summary>
	/// マイリスト登録処理結果
	/// </summary>
	public class NicoMylistAddResult
	{
		/// <summary>
		/// 指定した値で、<see cref="LibNiconico.NiconicoApi.Mylist.NicoMylistAddResult"/> クラスの
		/// 新しいインスタンスを初期化します
		/// </summary>
		/// <param name="succeed">
		/// 登録成否
		/// </param>
		/// <param name="resultCode">
		/// 結果コード
		/// </param>
		/// <param name="description">
		/// 説明文
		/// </param>
		internal NicoMylistAddResult(bool succeed, NicoMylistAddResultCode resultCode, string description)
		{
			// Succeed and ResultCode are set separately, so a caller can build a result where they
			// disagree; the parsers in this library always pair true with Succeed.
			Succeed = succeed;
			Description = description;
			ResultCode = resultCode;
		}
	
		/// <summary>
		/// 登録の成否を取得または内部設定します
		/// </summary>
		public bool Succeed { get; private set; }
		
		/// <summary>
		/// 説明文を取得または内部設定します
		/// </summary>
		public string Description { get; private set; }
		
		/// <summary>
		/// 結果コードを取得または内部設定します
		/// </summary>
		public NicoMylistAddResultCode ResultCode { get; private set; }
	}
}
