using System.Net;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Login
{
	/// <summary>
	/// ニコニコ動画へのログイン処理のレスポンスを格納するクラスです
	/// </summary>
	public class NicoLoginResponse
	{
		/// <summary>
		/// <see cref="LibNiconico.NiconicoApi.Login.NicoLoginResultCode"/>を指定して、
		/// <see cref="LibNiconico.NiconicoApi.Login.NicoLoginResponse"/> クラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="resultCode">
		/// ログイン結果コード
		/// </param>
		/// <param name="auth">
		/// 認証済みセッション
		/// </param>
		private NicoLoginResponse(NicoLoginResultCode resultCode, NiconicoAuth auth)
		{
			ResultCode = resultCode;
			Auth = auth;
		}
		
		/// <summary>
		/// ログインに成功したかどうかを示します
		/// </summary>
		public bool Succeed
		{
			// True only for NicoLoginResultCode.Succeed; any other code, including Failed, reads
			// as false.
			get
			{
				return ResultCode == NicoLoginResultCode.Succeed;
			}
		}
		
		/// <summary>
		/// 結果コードを取得、または内部設定します
		/// </summary>
		internal NicoLoginResultCode ResultCode { get; private set; }
		
		/// <summary>
		/// ログイン認証セッションを取得または内部設定します
		/// </summary>
		internal NiconicoAuth Auth { get; private set; }

		/// <summary>
		/// Cookie情報からNicoLoginResponseを生成する
		/// </summary>
		/// <param name="cookieContainer">
		/// Cookie情報
		/// </param>
		/// <returns>
		/// <see cref="LibNiconico.NiconicoApi.Login.NicoLoginResponse"/>
		/// </returns>
		internal static NicoLoginResponse Parse(CookieContainer cookieContainer)
		{
			// Login success is decided only from the cookies, not from the response body; on
			// failure Auth stays null, so callers must check Succeed before using Auth.
			if (NiconicoAuth.IsLoggedIn(cookieContainer))
			{
				var auth = new NiconicoAuth();
				auth.SetUserSession(cookieContainer);
				return new NicoLoginResponse(NicoLoginResultCode.Succeed, auth);
			}
			return new NicoLoginResponse(NicoLoginResultCode.Failed, null);
		}
	}
}
