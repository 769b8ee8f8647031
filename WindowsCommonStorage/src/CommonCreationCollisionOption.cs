namespace WindowsCommonStorage
{
    /// <summary>
    /// 存在するファイルやフォルダと同じ名前になる場合にシステムが行うアクションを指定します。
    /// </summary>
    public enum CommonCreationCollisionOption
    {
        /// <summary>
        /// 競合が存在する場合は、常に一意のファイル名が作成されます。
        /// </summary>
        GenerateUniqueName = 0,

        /// <summary>
        /// 存在する項目が今作成している項目と競合する場合は、存在する項目を置き換えます。
        /// </summary>
        ReplaceExisting = 1,

        /// <summary>
        /// 競合が存在する場合は、新しいオブジェクトが作成されません。
        /// </summary>
        FailIfExists = 2,

        /// <summary>
        /// 競合が存在する場合は、既存のオブジェクトが開きます。 
        /// </summary>
        OpenIfExists = 3,
    }
}
