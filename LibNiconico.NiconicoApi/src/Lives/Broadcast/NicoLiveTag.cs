using System.Collections.Generic;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// 放送のタグ情報
    /// </summary>
    public class NicoLiveBradcastTag
    {
        /// <summary>
        /// 指定したタグ名で<see cref="NicoLiveBradcastTag"/>を初期化します。
        /// </summary>
        /// <param name="tagName">タグの名称</param>
        public NicoLiveBradcastTag(string tagName):this(tagName,false) {}
        /// <summary>
        /// 指定したタグ名及び、同タグをロックするか否かを表す値で<see cref="NicoLiveBradcastTag"/>を初期化します。
        /// </summary>
        /// <param name="tagName">タグの名称</param>
        /// <param name="tagLock">同タグをロックするか否か</param>
        public NicoLiveBradcastTag(string tagName,bool tagLock)
        {
            TagName = tagName;
            TagLock = tagLock;
        }
        /// <summary>
        /// タグの名称を取得します。
        /// </summary>
        public string TagName
        {
            get;
            private set;
        }
        /// <summary>
        /// タグをロックするか否かを表す値を取得します。
        /// </summary>
        public bool TagLock
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// タグのリスト
    /// </summary>
    public class NicoLiveTagList : List<NicoLiveBradcastTag>
    {
        /// <summary>
        /// 指定したタグ名で<see cref="NicoLiveBradcastTag"/>を<see cref="NicoLiveTagList"/>の末尾に挿入します。
        /// </summary>
        /// <param name="tagName">タグの名称</param>
        public void Add(string tagName) { Add(tagName, false); }
        /// <summary>
        /// 指定したタグ名及び、同タグをロックするか否かを表す値で<see cref="NicoLiveBradcastTag"/>を<see cref="NicoLiveTagList"/>の末尾に挿入します。
        /// </summary>
        /// <param name="tagName">タグの名称</param>
        /// <param name="tagLock">同タグをロックするか否か</param>
        public void Add(string tagName,bool tagLock)
        {
            // Calls the base List.Add overload that takes a tag object, not this method again.
            Add(new NicoLiveBradcastTag(tagName, tagLock));
        }
    }
}
