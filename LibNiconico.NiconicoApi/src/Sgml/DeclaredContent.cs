namespace LibNiconico.NiconicoApi.Sgml
{
    #region enums

    /// <summary>
    /// 要素の宣言した内容を表します。
    /// </summary>
    public enum DeclaredContent
    {
        /// <summary>
        /// 宣言した内容は標準構文に従います。
        /// </summary>
        Default,
        /// <summary>
        /// 宣言した内容は1個以上の文字列から始まります。
        /// </summary>
        CDATA,
        /// <summary>
        /// CDATA と同様で、character reference または general entity だけが認識されます。
        /// </summary>
        RCDATA,
        /// <summary>
        /// 内容は始めません。空の要素として解釈されます。
        /// </summary>
        EMPTY
    }

    #endregion enums
}
