namespace LibNiconico.NiconicoApi.Internal
{
    /// <summary>
    /// コメント及びニックネームで項目に ◆◇ が表示されるかを表します。
    /// </summary>
    public enum NiconicoCommentScoreRank
    {
        /// <summary>
        /// どの項目でも ◆◇ は表示されません。
        /// </summary>
        None,

        /// <summary>
        /// 全ての項目に ◆ が表示されます。
        /// </summary>
        ManyNg,

        /// <summary>
        /// コメント及びニックネーム項目で ◆ が表示されます。
        /// </summary>
        MediumNg,

        /// <summary>
        /// コメントのみ ◆ が表示されます。
        /// </summary>
        LittleNg,
    }
}
