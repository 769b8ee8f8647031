namespace WindowsCommonStorage
{
    /// <summary>
    /// 存在するオブジェクトと同じ名前になる場合にシステムが行うアクションを指定します。
    /// </summary>
    public enum CommonNameCollisionOption
    {
        /// <summary>
        /// 競合が発生した場合、システムは一意の名前を割り当てます。
        /// </summary>
        GenerateUniqueName=0,

        /// <summary>
        /// 競合が発生した場合、システムは既存のオブジェクトを置き換えます。
        /// </summary>
        ReplaceExisting,

        /// <summary>
        /// 競合が発生した場合、メソッドは失敗します。
        /// </summary>
        FailIfExists,
    }
}
