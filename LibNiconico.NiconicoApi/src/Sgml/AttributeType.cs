namespace LibNiconico.NiconicoApi.Sgml
{
    #region enums

    /// <summary>
    /// エンティティまたは要素の属性の種類を表します。
    /// </summary>
    public enum AttributeType
    {
        /// <summary>
        /// declared value を CDATA に設定することを指定します。
        /// </summary>
        Default,

        /// <summary>
        /// declared value を属性に設定することを指定します。
        /// </summary>
        CDATA,

        /// <summary>
        /// declared value を文字実体の名前に設定することを指定します。
        /// </summary>
        ENTITY,

        /// <summary>
        /// declared value を文字実体の名前の一覧に設定することを指定します。
        /// </summary>
        ENTITIES,

        /// <summary>
        /// declared value を要素を一意に識別する種類のメタ記号に設定することを指定します。
        /// </summary>
        ID,

        /// <summary>
        /// declared value を要素を参照する種類のメタ記号に設定することを指定します。
        /// </summary>
        IDREF,

        /// <summary>
        /// declared value を要素を参照する種類のメタ記号の一覧に設定することを指定します。
        /// </summary>
        IDREFS,

        /// <summary>
        /// declared value をメタ記号名に設定することを指定します。
        /// </summary>
        NAME,

        /// <summary>
        /// declared value をメタ記号名の一覧に設定することを指定します。
        /// </summary>
        NAMES,

        /// <summary>
        /// declared value をメタ記号に設定することを指定します。
        /// </summary>
        NMTOKEN,

        /// <summary>
        /// declared value をメタ記号の一覧に設定することを指定します。
        /// </summary>
        NMTOKENS,

        /// <summary>
        /// declared value を符号に設定することを指定します。
        /// </summary>
        NUMBER,

        /// <summary>
        /// declared value を符号の一覧に設定することを指定します。
        /// </summary>
        NUMBERS,

        /// <summary>
        /// declared value をグループのメンバーである ID 値に設定することを指定します。
        /// </summary>
        NUTOKEN,

        /// <summary>
        /// declared value をグループのメンバーであるメタ記号の一覧に設定することを指定します。
        /// </summary>
        NUTOKENS,

        /// <summary>
        /// declared value を表記の種類を識別する符号に設定することを指定します。
        /// </summary>
        NOTATION,

        /// <summary>
        /// declared value を表記に設定することを指定します。
        /// </summary>
        ENUMERATION
    }

    #endregion enums
}
