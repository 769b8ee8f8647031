namespace LibNiconico.NiconicoApi.Sgml
{
    /// <summary>
    /// エンティティまたは要素の属性の出現の種類を表します。
    /// </summary>
    public enum AttributePresence
    {
        /// <summary>
        /// 指定が省略された場合、既定値が属性の値です。
        /// </summary>
        Default,

        /// <summary>
        /// 属性の値は常に指定された既定値です。
        /// </summary>
        Fixed,

        /// <summary>
        /// 属性の値は省略できません。
        /// </summary>
        Required,

        /// <summary>
        /// 指定が省略されている場合、属性の値はありません。
        /// </summary>
        Implied
    }
}
