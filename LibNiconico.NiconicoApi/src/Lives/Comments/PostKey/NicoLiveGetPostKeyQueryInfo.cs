/*
 * Describes the request for a live post key: AsPath gives api/getpostkey, and AsQuery builds the
 * query from the thread, the block number and four integer flags.
 */
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Lives.Constant;
using LibNiconico.NiconicoApi.Lives.WatchPage;

namespace LibNiconico.NiconicoApi.Lives.Comments.PostKey
{
    /// <summary>
    ///     ニコ生の投稿キーを取得するためのクエリのクラスです。
    /// </summary>
    internal sealed class NicoLiveGetPostKeyQueryInfo : NicoUrlAble
    {
        internal string Thread { get; set; }

        public int BlockNo { get; set; }

        internal int UseLc { get; set; }

        internal int LangFlag { get; set; }

        internal int LocaleFlag { get; set; }

        internal int SeatFlag { get; set; }

        internal string UserId { get; set; }

        internal NicoLiveHistory History { get; set; }

        /// <summary>
        /// Shorthand that sets UseLc, LangFlag, LocaleFlag and SeatFlag all to 1; use the longer
        /// constructor to choose each one.
        /// </summary>
        internal NicoLiveGetPostKeyQueryInfo(string thread, int blockNo, NicoLiveHistory history, string userId)
            : this(thread, blockNo, history, userId, 1, 1, 1, 1) {}

        internal NicoLiveGetPostKeyQueryInfo(string thread, int blockNo, NicoLiveHistory history, string userId, int useLc, int langFlag, int localFlag, int seatFlag) {
            Thread = thread;
            BlockNo = blockNo;
            UseLc = useLc;
            LangFlag = langFlag;
            LocaleFlag = localFlag;
            SeatFlag = seatFlag;
            History = history;
            UserId = userId;
        }

        internal override string AsPath() {
            return "api/getpostkey";
        }

        internal override string AsQuery() {
            // Each pair goes into QueryStrings, whose ToString produces the final text. For
            // example, thread "123" and block 4 with the default flags add six pairs in this
            // order: thread, block_no, uselc, lang_flag, locale_flag and seat_flag.
            var queryStrings = new QueryStrings();
            // Thread is a string, so a null Thread makes this ToString call throw.
            queryStrings.Add("thread", Thread.ToString());
            queryStrings.Add("block_no", BlockNo.ToString());
            queryStrings.Add("uselc", UseLc.ToString());
            queryStrings.Add("lang_flag", LangFlag.ToString());
            queryStrings.Add("locale_flag", LocaleFlag.ToString());
            queryStrings.Add("seat_flag", SeatFlag.ToString());
            return queryStrings.ToString();
        }
    }
}
