namespace LibNiconico.NiconicoApi.Mylist
{
    /// <summary>
    /// マイリスト一貫を表すインスタンスです。
    /// </summary>
    public sealed class NicoMylistItem
    {
        /// <summary>
        /// 指定されたIDと名前にてインスタンスを作成します。
        /// </summary>
        /// <param name="id">マイリストのID</param>
        /// <param name="name">マイリストの名前</param>
        public NicoMylistItem(string id, string name)
        {
            // Id and name are stored unchecked and cannot change afterwards, since both setters
            // are private.
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// マイリストのIDを取得します。
        /// </summary>
        public string Id
        {
            get;
            private set;
        }

        /// <summary>
        /// マイリストの名前を取得します。
        /// </summary>
        public string Name
        {
            get;
            private set;
        }
    }
}
