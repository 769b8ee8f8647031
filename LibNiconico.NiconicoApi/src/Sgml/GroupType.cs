namespace LibNiconico.NiconicoApi.Sgml
{
    #region enums

    /// <summary>
    /// contentspec のパーツの出現の接続詞を表します。
    /// </summary>
    public enum GroupType
    {
        /// <summary>
        /// どの区切り文字でも接続しません。
        /// </summary>
        None,
        /// <summary>
        /// グループのすべてのパーツを1回だけ出現させることを表すには、&amp; 区切り文字が使われます。
        /// </summary>
        And,
        /// <summary>
        /// どのパーツかを選択するには | 区切り文字が使われます。
        /// </summary>
        Or,
        /// <summary>
        /// グループのパーツが明確な順に出現することを表すには、表記「,」が分割記号として使われます。
        /// </summary>
        Sequence
    }

    #endregion enums
}
