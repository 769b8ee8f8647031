/*
 * Turns the tags sections under a video info XML element into NicoVideoTags groups. Each group
 * holds its domain attribute and a sequence of NicoVideoTag values, and each tag carries its text
 * plus category and lock flags read from attributes.
 */
using LibNiconico.NiconicoApi.Extentions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Videos.ThumbInfo
{
    /// <summary>
    /// 動画に設定されているタグを提供します。
    /// </summary>
    public sealed class NicoVideoTag
    {
        /// <summary>
        /// 大カテゴリタグかを取得します。
        /// </summary>
        public bool Category { get; internal set; }

        /// <summary>
        /// 動画製作者以外による削除を禁止したタグかを取得します。
        /// </summary>
        public bool Lock { get; internal set; }

        /// <summary>
        /// タグを取得します。
        /// </summary>
        public string Tag { get; internal set; }

        /// <summary>
        /// <see cref="LibNiconico.NiconicoApi.Videos.ThumbInfo.NicoVideoTag"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public NicoVideoTag()
        {

        }
    }

    /// <summary>
    /// 動画に設定されているタグ情報を提供します。
    /// </summary>
    public sealed class NicoVideoTags
    {
        /// <summary>
        /// タグのドメインを取得します。
        /// </summary>
        public string Domein { get; internal set; }

        /// <summary>
        /// タグを取得します。
        /// </summary>
        public IEnumerable<NicoVideoTag> Value { get; internal set; }

        internal NicoVideoTags()
        {
            // Gives Domein a non-null default for instances not filled by the initializer in
            // Parse.
            Domein = "";
        }

        internal static IEnumerable<LibNiconico.NiconicoApi.Videos.ThumbInfo.NicoVideoTags> Parse(XElement element)
        {
            // A null element yields null rather than an empty sequence, so code enumerating the
            // result must check for null first.
            if (element == null)
            {
                return null;
            }
            // Descendants matches at any depth, so every tags element below the given one becomes
            // its own group. Select is deferred, so the XML is read and new NicoVideoTag objects
            // are built each time the result is enumerated, not here.
            return element.Descendants("tags").Select(tagsElement => new NicoVideoTags()
            {
                Domein = tagsElement.GetAttributeAsString("domain"),
                Value = tagsElement.Descendants("tag").Select(tagElement => new NicoVideoTag()
                {
                    Category = tagElement.GetAttributeAsBool("category"),
                    Lock = tagElement.GetAttributeAsBool("lock"),
                    Tag = tagElement.Value
                })
            });
        }
    }
}
