/*
 * Describes the target for adding one video to a mylist. It keeps the given id and turns it into a
 * path with an empty query through the NicoUrlAble overrides, and NicoMylistApiHelper sends it as
 * a GET.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Videos;

namespace LibNiconico.NiconicoApi.Mylist
{
    /// <summary>
    /// マイリストリクエスト情報に使用する為のクエリ情報です。
    /// <para>
    ///     不明な部分が多い為利用する場合一部内容の指定に失敗して要求が正常に解釈されない可能性が常時あることに注意してください。
    /// </para>
    /// </summary>
    public sealed class NicoMylistAddRequestQueryInfo : NicoUrlAble
    {
        /// <summary>
        ///  <para>
        ///     不明な部分が多い為利用する場合一部内容の指定に失敗して要求が正常に解釈されない可能性が常時あることに注意してください。
        /// </para>
        /// </summary>
        public NicoMylistAddRequestQueryInfo(string id)
        {
            // The id is set only here and the private setter keeps it fixed afterwards. A null id
            // is not rejected; string concatenation turns it into an empty segment.
            this.Id = id;
        }

        /// <summary>
        /// マイリスト追加を行うIDを取得します。
        /// <para>
        ///     不明な部分が多い為利用する場合一部内容の指定に失敗して要求が正常に解釈されない可能性が常時あることに注意してください。
        /// </para>
        /// </summary>
        public string Id
        {
            get;
            private set;
        }

        internal override string AsPath()
        {
            // For example, id "12345" gives "mylist_add/video/12345".
            return "mylist_add/video/" + Id;
        }

        internal override string AsQuery()
        {
            // The whole request is carried in the path, so no query string is added.
            return "";
        }
    }
}
