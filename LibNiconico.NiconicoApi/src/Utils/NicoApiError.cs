/*
 * Turns a result code string from the service into an error that holds an enum value, the original
 * string and a Japanese description. The constructor is private, so CreateFromResultCode is the
 * only way to build one. It matches the code case-insensitively. Any unlisted code falls back to
 * Undefined and keeps the text in both the base code and the message.
 */
namespace LibNiconico.NiconicoApi.Utils
{
	public class NicoApiError
	{
        /// <summary>
        /// Keeps the code exactly as received, before lowercasing, and GetBaseCode returns it.
        /// </summary>
        private string baseCode;

        private NicoApiError(NicoErrorCode resultcode, string baseCode, string description)
		{
            Code = resultcode;
            this.baseCode = baseCode;
            Description = description;
        }

        public NicoErrorCode Code { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// 基のエラーコードを取得します。
        /// </summary>
        public string GetBaseCode()
        {
            return this.baseCode;
        }

        internal static NicoApiError CreateFromResultCode(string resultCode)
        {
            // resultCode must not be null, because ToLower is called on it. Lowercasing makes
            // "NotFound" and "NOTFOUND" both map to NotFound, while GetBaseCode still returns the
            // original casing.
            switch (resultCode.ToLower())
            {
                // An empty string maps to None, not to Undefined.
                case "":
                    return new NicoApiError(NicoErrorCode.None, resultCode, "エラーコードが設定されていません");

                case "closed":
                    return new NicoApiError(NicoErrorCode.Closed, resultCode, "放送が終了しています");
                case "notlogin":
                    return new NicoApiError(NicoErrorCode.NotLogin, resultCode, "ログインされていません");
                case "notfound":
                    return new NicoApiError(NicoErrorCode.NotFound, resultCode, "対象コンテンツが見つかりません");
                case "invalid_thread":
                    return new NicoApiError(NicoErrorCode.InvalidThread, resultCode, "有効なIDではありません");
                // invalid_thread and invalid_v1 have the same description but stay separate enum
                // values, so callers must check Code to tell them apart.
                case "invalid_v1":
                    return new NicoApiError(NicoErrorCode.InvalidV1, resultCode, "有効なIDではありません");

                case "unknown_error":
                    return new NicoApiError(NicoErrorCode.UnknownError, resultCode, "不明なエラーです");
                // unknown_error and unknown likewise share one description and map to different
                // enum values.
                case "unknown":
                    return new NicoApiError(NicoErrorCode.Unknown, resultCode, "不明なエラーです");
                case "maintenance":
                    return new NicoApiError(NicoErrorCode.Maintenance, resultCode, "ニコニコがメンテナンス中です");
                case "deleted":
                    return new NicoApiError(NicoErrorCode.Deleted, resultCode, "放送が削除されています");
                case "full":
                    return new NicoApiError(NicoErrorCode.Full, resultCode, "満員です");
                case "permission_denied":
                    return new NicoApiError(NicoErrorCode.PermissionDenied, resultCode, "接続が許可されていません");
                case "not_permitted":
                    return new NicoApiError(NicoErrorCode.NotPermitted, resultCode, "終了しているか、BANされています");
                case "require_community_member":
                    return new NicoApiError(NicoErrorCode.RequireCommunityMember, resultCode, "コミュニティ限定放送です");
                case "access_locked":
                    return new NicoApiError(NicoErrorCode.AccessLocked, resultCode, "許可されていないアクセスです");
                case "comingsoon":
                    return new NicoApiError(NicoErrorCode.ComingSoon, resultCode, "放送が開始されていません");
                case "require_accept_print_timeshift_ticket":
                    return new NicoApiError(NicoErrorCode.RequireAcceptPrintTimeShiftTicket, resultCode, "タイムシフト視聴権がありません");
                case "tsarchive":
                    return new NicoApiError(NicoErrorCode.TSArchive, resultCode, "有料放送のアーカイブのため視聴権がありません");
                case "usertimeshift":
                    return new NicoApiError(NicoErrorCode.UserTimeShift, resultCode, "非コミュニティメンバーのため視聴できません");

                // Any other code, for example "foo", gives Undefined with a description that
                // embeds "foo" as it was received.
                default:
                    return new NicoApiError(NicoErrorCode.Undefined, resultCode, "不明なエラーコード " + resultCode + " が返されました");
            }

        }
	}
}
