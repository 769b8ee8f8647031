/*
 * Maps the thumb element of a getthumbinfo reply onto a read-only object. Parse hands a factory to
 * an extension on the document root, passing the name "thumb". The factory fills each property
 * from the child element with the matching snake_case name, such as comment_num for CommentNum,
 * through typed getter extensions. Length goes through its own helper so a conversion failure
 * surfaces as an XML parse exception, and Tags is delegated to NicoVideoTags.Parse. Every setter
 * is private and the constructor is private, so instances come only from Parse.
 */
using LibNiconico.NiconicoApi.Exceptions;
using LibNiconico.NiconicoApi.Extentions;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Videos.ThumbInfo
{
    /// <summary>
    /// 動画情報を提供します。
    /// </summary>
    public sealed class NicoVideoThumbInfo
    {
        /// <summary>
        /// 動画IDを取得します。
        /// </summary>
        public string VideoId { get; private set; }

        /// <summary>
        /// タイトルを取得します。
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 動画説明文を取得します。
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// サムネイル画像のURLを取得します。
        /// </summary>
        public Uri ThumbnailUrl { get; private set; }

        /// <summary>
        /// 動画投稿日時を取得します。
        /// </summary>
        public DateTime FirstRetrieve { get; private set; }

        /// <summary>
        /// 動画再生時間を取得します。
        /// </summary>
        public TimeSpan Length { get; private set; }

        /// <summary>
        /// 動画タイプを取得します。
        /// </summary>
        public string MovieType { get; private set; }

        /// <summary>
        /// 高画質動画のサイズを取得します。
        /// </summary>
        public int SizeHigh { get; private set; }

        /// <summary>
        /// 低画質動画のサイズを取得します。
        /// </summary>
        public int SizeLow { get; private set; }

        /// <summary>
        /// 動画の再生数を取得します。
        /// </summary>
        public int ViewCounter { get; private set; }

        /// <summary>
        /// 動画のコメント数を取得します。
        /// </summary>
        public int CommentNum { get; private set; }

        /// <summary>
        /// マイリスト数を取得します。
        /// </summary>
        public int MyListCounter { get; private set; }

        /// <summary>
        /// 最新のコメントを取得します。
        /// </summary>
        public string LastResBody { get; private set; }

        /// <summary>
        /// 動画視聴ページへのURLを取得します。
        /// </summary>
        public Uri WatchUrl { get; private set; }

        /// <summary>
        /// サムネイルタイプを取得します。
        /// </summary>
        public string ThumbType { get; private set; }

        /// <summary>
        /// 埋め込みを許可しているかを取得します。
        /// </summary>
        public bool Embeddable { get; private set; }

        /// <summary>
        /// 生放送での再生が禁止されているかを取得します。
        /// </summary>
        public bool NoLivePlay { get; private set; }

        /// <summary>
        /// 作成者IDを取得します。
        /// </summary>
        public string UserId { get; private set; }

        /// <summary>
        /// 動画に設定されているタグのドメイン及びすべてのタグを取得します。
        /// </summary>
        public IEnumerable<NicoVideoTags> Tags { get; private set; }

        /// <summary>
        /// Reads the named element as a string and converts it with ParseFromNicoVideoLength. Only
        /// InvalidCastException is caught; it is replaced by the exception from
        /// NicoApiException.CreateXmlParseException, built from the element name and the original
        /// exception. Any other exception type passes through unchanged.
        /// </summary>
        private static TimeSpan ParseNicoVideoLength(XElement element, string name)
        {
            try
            {
                return element.GetElementAsString(name).ParseFromNicoVideoLength();
            }
            catch (InvalidCastException e)
            {
                throw NicoApiException.CreateXmlParseException(name, e);
            }
        }

        internal static NicoVideoThumbInfo Parse(XDocument document)
        {
            // Object initializer assignments run in the order written, so a failure in one getter
            // stops the rest. For example, a first_retrieve value that fails to convert throws
            // before length, the counters or the tags are read. Of these fields, only length gets
            // the local exception wrapping from ParseNicoVideoLength.
            return document.Root.Parse<NicoVideoThumbInfo>("thumb", item => new NicoVideoThumbInfo()
            {
                VideoId = item.GetElementAsString("video_id"),
                CommentNum = item.GetElementAsInt("comment_num"),
                Description = item.GetElementAsString("description"),
                Embeddable = item.GetElementAsBool("embeddable"),
                FirstRetrieve = item.GetElementAsDateTime("first_retrieve"),
                LastResBody = item.GetElementAsString("last_res_body"),
                Length = ParseNicoVideoLength(item, "length"),
                MovieType = item.GetElementAsString("movie_type"),
                MyListCounter = item.GetElementAsInt("mylist_counter"),
                NoLivePlay = item.GetElementAsBool("no_live_play"),
                SizeHigh = item.GetElementAsInt("size_high"),
                SizeLow = item.GetElementAsInt("size_low"),
                ThumbnailUrl = item.GetElementAsUri("thumbnail_url"),
                ThumbType = item.GetElementAsString("thumb_type"),
                Title = item.GetElementAsString("title"),
                UserId = item.GetElementAsString("user_id"),
                ViewCounter = item.GetElementAsInt("view_counter"),
                WatchUrl = item.GetElementAsUri("watch_url"),
                Tags = NicoVideoTags.Parse(item)
            });
        }

        /// <summary>
        /// All state is set by the initializer in Parse, so this constructor leaves every property
        /// at its default until then.
        /// </summary>
        private NicoVideoThumbInfo()
        {
                
        }
    }
}
