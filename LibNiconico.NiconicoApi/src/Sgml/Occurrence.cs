namespace LibNiconico.NiconicoApi.Sgml
{
    #region enums

    /// <summary>
    /// contentspec のパーツの出現回数を表します。
    /// </summary>
    public enum Occurrence
    {
        /// <summary>
        /// 必ず1回出現します。
        /// </summary>
        Required,

        /// <summary>
        /// 0回または1回出現します。
        /// </summary>
        Optional,

        /// <summary>
        /// 0回以上出現します。
        /// </summary>
        ZeroOrMore,

        /// <summary>
        /// 1回以上出現します。
        /// </summary>
        OneOrMore
    }

    #endregion enums
}
