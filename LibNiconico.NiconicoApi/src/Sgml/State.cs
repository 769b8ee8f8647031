namespace LibNiconico.NiconicoApi.Sgml
{
    #region enums

    /// <summary>
    /// 解析状態を表します。
    /// </summary>
    internal enum State
    {
        /// <summary>
        /// 読み込みを開始していません。
        /// </summary>
        Initial,

        /// <summary>
        /// マークアップを読み込んでいます。
        /// </summary>
        Markup,

        /// <summary>
        /// 終了タグを読み込んでいます。
        /// </summary>
        EndTag,

        /// <summary>
        /// 属性名を読み込んでいます。
        /// </summary>
        Attr,

        /// <summary>
        /// 属性値を読み込んでいます。
        /// </summary>
        AttrValue,

        /// <summary>
        /// 要素のプレーンテキストを読み込んでいます。
        /// </summary>
        Text,

        /// <summary>
        /// 不自然な解析を行っています。
        /// 属性値または属性が終わっていない場合で、Gt トークンや EndTag が来るのを待っています。
        /// </summary>
        PartialTag,

        /// <summary>
        /// 難易度が高い解析を行っています。
        /// </summary>
        AutoClose,


        /// <summary>
        /// CDATA を読み込んでいます。
        /// </summary>
        CData,

        /// <summary>
        /// 少し不自然な解析を行っています。
        /// 始まりとかけた state から開始された後で終わっている状態でタグを待っています。
        /// </summary>
        PartialText,

        /// <summary>
        /// タグを読み込んでいます。
        /// </summary>
        PseudoStartTag,

        /// <summary>
        /// ストリームの 終端まで解析を要求しています。
        /// </summary>
        Eof
    }

    #endregion enums
}
