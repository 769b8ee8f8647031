namespace WindowsCommonStorage
{
    /// <summary>
    /// IStorageItem のタイプを識別する値を指定します。
    /// </summary>
    public enum CommonStorageItemTypes
    {
        /// <summary>
        /// 型情報が使用できないことを示します。
        /// </summary>
        None = 0,

        /// <summary>
        /// IStorageFile タイプを示します。
        /// </summary>
        File = 1,
        
        /// <summary>
        /// IStorageFolder タイプを示します。
        /// </summary>
        Folder = 2,
    }
}
