namespace WindowsCommonStorage
{
    /// <summary>
    /// ファイルおよびディレクトリの削除後の動作を指定します。
    /// </summary>
    public enum CommonStorageDeleteOption
    {
        /// <summary>
        /// アイテムが削除できる場合、デフォルトアクションが使用されます。
        /// </summary>
        Default = 0,

        /// <summary>
        /// PermanentDeleteは、アイテムが削除キャッシュ、または再ごみ箱に送られる両方異なるように、それらの削除されていることを確認します。
        /// </summary>
        PermanentDelete = 1,
    }
}
