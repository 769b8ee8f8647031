namespace LibNiconico.NiconicoApi.Sgml
{
    #region enums

    /// <summary>
    /// 解析時に大文字と小文字を折り畳むかを表します。
    /// </summary>
    public enum CaseFolding
    {
        /// <summary>
        /// 文字列の解析中に、大文字と小文字を折り畳みません。
        /// </summary>
        None,

        /// <summary>
        /// 文字列の解析中に、小文字を大文字に折り畳みます。
        /// </summary>
        ToUpper,

        /// <summary>
        /// 文字列の解析中に、大文字を小文字に折り畳みます。
        /// </summary>
        ToLower
    }

    #endregion enums
}
