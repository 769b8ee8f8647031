namespace LibNiconico.NiconicoApi.Sgml
{
    #region enums

    /// <summary>
    /// 文字実体の種類を表します。
    /// </summary>
    public enum LiteralType
    {
        /// <summary>
        /// 文字実体の追解析の種類を指定します。
        /// </summary>
        CDATA,

        /// <summary>
        /// SGML文字実体解析の種類を指定します。
        /// </summary>
        SDATA,

        /// <summary>
        /// SGMLエンティティ (ESIS の形式の種類) を解析する際の文字列を指定します。
        /// </summary>
        PI
    }

    #endregion enums
}
