/*
 * A broadcast tag's name and its lock flag, which only code in this library can create.
 */
namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// 放送タグに関する情報
    /// </summary>
    public class NicoLiveBradcastTag
    {
        /// <summary>
        /// The setters are private, so the name and lock flag stay fixed from construction on.
        /// </summary>
        internal NicoLiveBradcastTag(string tagName, bool tagLock)
        {
            this.TagName = tagName;
            this.TagLock = tagLock;
        }

        #region プロパティ

        /// <summary>
        /// タグ名
        /// </summary>
        public string TagName { get; private set; }

        /// <summary>
        /// ロックが掛かっているかどうか
        /// </summary>
        public bool TagLock { get; private set; }

        #endregion
    }
}
