using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Utils
{
    /// <summary>
    /// エラーコードを提供します。
    /// </summary>
    public enum NicoErrorCode
    {
        /// <summary>
        /// どれにも適さない状態を表します。
        /// </summary>
        None,

        /// <summary>
        /// 生放送が終了している状態を表します,
        /// 公式番組の場合、再度予約している可能性があります。
        /// </summary>
        Closed,

        /// <summary>
        /// ログインをしていない状態を表します。
        /// </summary>
        NotLogin,

        /// <summary>
        /// 番組情報が見つからない状態を表します。
        /// </summary>
        NotFound,

        /// <summary>
        /// 閲覧するスレッドが間違えている状態を表します。
        /// </summary>
        InvalidThread,

        /// <summary>
        /// API を解析に失敗した状態を表します。
        /// </summary>
        InvalidV1,

        /// <summary>
        /// 定義されていないエラーが発生した状態を表します
        /// </summary>
        UnknownError,

        /// <summary>
        /// 未定義
        /// </summary>
        Unknown,

        /// <summary>
        /// メンテナンスモードを表します。
        /// </summary>
        Maintenance,

        /// <summary>
        /// 削除されたことを表します。
        /// </summary>
        Deleted,

        /// <summary>
        /// 満員の状態を表します
        /// </summary>
        Full,

        /// <summary>
        /// 視聴権限がない状態を表します。
        /// </summary>
        PermissionDenied,

        /// <summary>
        /// 権限がない状態を表します。（制限がついたユーザーなど）
        /// </summary>
        NotPermitted,

        /// <summary>
        /// コミュニティのメンバーではないことを表します。
        /// </summary>
        RequireCommunityMember,

        /// <summary>
        /// コミュニティ入室制限が掛かっていることを表します。
        /// </summary>
        AccessLocked,

        /// <summary>
        /// 視聴モードが cinema ではないことを表します。
        /// </summary>
        ComingSoon,

        /// <summary>
        /// 生放送の視聴にチケットが必要な状態を表します。 
        /// タイムシフト視聴機能が実装されて以降は基本的に出ないエラーです。
        /// </summary>
        RequireAcceptPrintTimeShiftTicket,

        /// <summary>
        /// タイムシフトの視聴にチケットが必要な状態を表します。
        /// </summary>
        TSArchive,

        /// <summary>
        /// ユーザーが指定したタイムシフトの視聴要求が失敗したことを表します。
        /// </summary>
        UserTimeShift,

        /// <summary>
        /// 定義されていないエラー 
        /// </summary>
        Undefined
    }
}
