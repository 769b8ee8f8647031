/*
 * Describes the getplayerstatus request and turns its XML reply into a tree of read-only objects.
 * The query class supplies a fixed path and a query string built from an id and a language code.
 * NicoGetPlayerStatusResponse.Parse takes the returned XDocument, finds its getplayerstatus root
 * and passes it to NicoPlayerStatus.Parse. That method lets each nested section class parse its
 * own child element: stream, user, rtmp, ms and twitter. Every section parser returns an object
 * built by its internal constructor when the lookup yields null, so parsed sections are never
 * null. Properties have private setters and are filled only through object initializers inside
 * these parsers.
 */
using System;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.PlayerStatus
{
    /// <summary>
    /// Describes a getplayerstatus request by supplying the relative path and the query string
    /// separately through the NicoUrlAble overrides.
    /// </summary>
    public sealed class NicoGetPlayerStatusQueryInfo : NicoUrlAble
    {
        /// <summary>
        /// 取得対象のID。
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 映像のコメントの言語コードを指定する。
        /// 指定した国の方が上部に来るようになる。
        /// 言語コードは、en-us,ja-jpなどの2つのアルファベットがで構成されたものを指定する。
        /// デフォルトはja-jp
        /// </summary>
        public string LanguageCode { get; set; }

        /// <summary>
        /// クエリ情報を生成するよ
        /// </summary>
        /// <param name="id">取得対象のID</param>
        /// <param name="languageCode">欲しいコメントの言語コード</param>
        public NicoGetPlayerStatusQueryInfo(string id, string languageCode)
        {
            Id = id;
            LanguageCode = languageCode;
        }
        /// <summary>
        /// デフォルト引数でクエリ情報を生成するよ
        /// </summary>
        /// <param name="id"></param>
        public NicoGetPlayerStatusQueryInfo(string id)
            : this(id, "ja-jp")
        {
        }

        /// <summary>
        /// The path is constant, so only the query changes with Id and LanguageCode.
        /// </summary>
        internal override string AsPath()
        {
            return "api/getplayerstatus";
        }
        /// <summary>
        /// URLのクエリ部分の生成に頑張るよ
        /// </summary>
        /// <returns></returns>
        internal override string AsQuery()
        {
            // Values are inserted verbatim by String.Format without escaping, so they must already
            // be valid inside a query. Example: new NicoGetPlayerStatusQueryInfo("lv123") gives
            // "v=lv123&languagecode=ja-jp", because the one-argument constructor fills in ja-jp.
            return String.Format("v={0}&languagecode={1}", Id, LanguageCode);
        }
    }

    public sealed class NicoGetPlayerStatusResponse : NicoApiInfoXmlResponseBase
    {
        /// <summary>
        /// This constructor has no access modifier and is therefore private, which makes Parse the
        /// only way to build a response.
        /// </summary>
        NicoGetPlayerStatusResponse(XDocument baseDocument)
            : base(baseDocument)
        {
        }
        public NicoPlayerStatus PlayerStatus { get; private set; }

        /// <summary>
        /// Xmlを解析する頑張るよ
        /// </summary>
        /// <param name="baseDocument"></param>
        /// <returns></returns>
        internal static NicoGetPlayerStatusResponse Parse(XDocument baseDocument)
        {
            var result = new NicoGetPlayerStatusResponse(baseDocument);

            // Looks up the getplayerstatus root element and builds every section from it. The
            // whole document has already gone to the base constructor.
            result.PlayerStatus = NicoPlayerStatus.Parse(baseDocument.Element("getplayerstatus"));

            return result;
        }
    }

    /// <summary>
    /// Root of the parsed status. Each of its five sections is a nested class that reads one child
    /// element of getplayerstatus.
    /// </summary>
    public sealed class NicoPlayerStatus
    {
        public sealed class InternalClasses
        {
            public sealed class Stream
            {

                public string Id { get; private set; }
                public string Title { get; private set; }
                public string Description { get; private set; }
                public string ProviderType { get; private set; }
                public string DefaultCommunity { get; private set; }
                /// <summary>
                /// 1だと国際化配信
                /// </summary>
                public int International { get; private set; }
                /// <summary>
                /// 自分が放送してる場合true
                /// </summary>
                public bool IsOwner { get; private set; }
                public string OwnerId { get; private set; }
                public string OwnerName { get; private set; }
                /// <summary>
                /// タイムシフト予約したものはこのフラグが立つかもしれない
                /// </summary>
                public bool IsReserved { get; private set; }
                public int WatchCount { get; private set; }
                public int CommentCount { get; private set; }
                public DateTime BaseTime { get; private set; }
                public DateTime OpenTime { get; private set; }
                public DateTime StartTime { get; private set; }
                public DateTime EndTime { get; private set; }
                public string TwitterTag { get; private set; }

                /// <summary>
                /// Defaults used when no stream element is found: the fields assigned here get
                /// empty strings, zeros, false and default DateTime values.
                /// </summary>
                internal Stream()
                {
                    Id = "";
                    Title = "";
                    Description = "";
                    ProviderType = "";
                    DefaultCommunity = "";
                    International = 0;
                    IsOwner = false;
                    IsReserved = false;
                    WatchCount = 0;
                    CommentCount = 0;
                    BaseTime = new DateTime();
                    OpenTime = new DateTime();
                    StartTime = new DateTime();
                    EndTime = new DateTime();
                    TwitterTag = "";
                }

                /// <summary>
                /// A single static parser delegate is shared by all Stream parses. The object
                /// initializer runs after the internal constructor, so each property read here
                /// overwrites the default set there. The four time fields are read as long integers
                /// and converted through FromUnixTime.
                /// </summary>
                static Func<XElement, Stream > parse = (item) => new Stream
              {
                  Id = item.GetElementAsString("id"),
                  Title = item.GetElementAsString("title"),
                  Description = item.GetElementAsString("description"),
                  ProviderType = item.GetElementAsString("provider_type"),
                  DefaultCommunity = item.GetElementAsString("default_community"),
                  IsOwner = item.GetElementAsBool("is_owner"),
                  OwnerId = item.GetElementAsString("owner_id"),
                  OwnerName = item.GetElementAsString("owner_name"),
                  IsReserved = item.GetElementAsBool("is_reserved"),
                  WatchCount = item.GetElementAsInt("watch_count"),
                  CommentCount = item.GetElementAsInt("comment_count"),
                  // BaseTimeは放送サーバーのリアルタイムらしいです
                  BaseTime = item.GetElementAsLong("base_time").FromUnixTime(),
                  StartTime = item.GetElementAsLong("start_time").FromUnixTime(),
                  EndTime = item.GetElementAsLong("end_time").FromUnixTime(),
                  OpenTime = item.GetElementAsLong("open_time").FromUnixTime(),
                  International = item.GetElementAsInt("international"),
                  TwitterTag = item.GetElementAsString ("twitter_tag"),
              };
                /// <summary>
                /// 要素が無い場合は空のStreamを返す
                /// </summary>
                /// <param name="element"></param>
                /// <returns></returns>
                internal static Stream Parse(XElement element)
                {
                    // The extension Parse finds the stream child of the given element and applies
                    // the delegate. A null result is replaced with a default Stream, so this
                    // method does not return null.
                    return element.Parse("stream", parse) ?? new Stream();
                }
            }
            public class Twitter
            {
                public bool LiveEnabled { get; private set; }
                public int VipModeCount { get; private set; }
                public Uri LiveApiUrl { get; private set; }

                internal static Twitter Parse(XElement element)
                {
                    // Follows the same pattern as the other sections: find the twitter child, read
                    // its values, and fall back to the constructor's defaults (disabled, a count
                    // of zero, a null URL) when the lookup yields null.
                    return element.Parse("twitter", (item) => new Twitter
                    {
                        LiveEnabled = item.GetElementAsBool("live_enabled"),
                        VipModeCount = item.GetElementAsInt("vip_mode_count"),
                        LiveApiUrl = item.GetElementAsUri("live_api_url"),
                    }) ?? new Twitter();
                }

                internal Twitter()
                {
                    LiveEnabled = false;
                    VipModeCount = 0;
                    LiveApiUrl = null;
                }
            }
            /// <summary>
            /// Account data for the viewer. Age, sex and prefecture are read as integers, and the
            /// Twitter sub-record is nested inside the user element rather than the root.
            /// </summary>
            public sealed class User
            {
                public sealed class InternalClasses
                {
                    /// <summary>
                    /// 未調査なものがある
                    /// </summary>
                    public sealed class TwitterInfo
                    {
                        public string Status { get; private set; }
                        /// <summary>
                        /// ツイッターのID
                        /// </summary>
                        public string ScreenName { get; private set; }
                        /// <summary>
                        /// ツイッターのフォロワー数？
                        /// </summary>
                        public int FollowersCount { get; private set; }
                        /// <summary>
                        ///ツイッターVIPの場合
                        /// </summary>
                        public bool IsVip { get; private set; }
                        /// <summary>
                        /// ツイッターのプロフィール画像
                        /// </summary>
                        public Uri ProfileImageUrl { get; private set; }
                        public bool AfterAuth { get; private set; }
                        public string TweetToken { get; private set; }

                        internal TwitterInfo()
                        {
                            Status = "";
                            ScreenName = "";
                            FollowersCount = 0;
                            IsVip = false;
                            ProfileImageUrl = null;
                            AfterAuth = false;
                            TweetToken = "";
                        }

                        /// <summary>
                        /// Like the sibling parsers, this returns a default object both for a null
                        /// element and when no twitter_info child is found.
                        /// </summary>
                        internal static TwitterInfo Parse(XElement element)
                        {
                            if (element == null)
                            {
                                return new TwitterInfo();
                            }

                            // twitter_info is searched for under the element passed in, which
                            // User.Parse supplies as the user element, not the getplayerstatus
                            // root.
                            return element.Parse("twitter_info", (item) => new TwitterInfo
                            {
                                Status = item.GetElementAsString("status"),
                                ScreenName = item.GetElementAsString("screen_name"),
                                FollowersCount = item.GetElementAsInt("folowers_count"),
                                IsVip = item.GetElementAsBool("is_vip"),
                                ProfileImageUrl = item.GetElementAsUri("profile_image_url"),
                                AfterAuth = item.GetElementAsBool("after_auth"),
                                TweetToken = item.GetElementAsString("tweet_token"),
                            }) ?? new TwitterInfo();
                        }
                    }
                }

                public string UserId { get; private set; }
                public string NickName { get; private set; }
                public bool IsPremium { get; private set; }
                public int UserAge { get; private set; }
                public int UserSex { get; private set; }
                public string UserDomain { get; private set; }
                public int UserPrefecture { get; private set; }
                public string UserLanguage { get; private set; }
                public string RoomLabel { get; private set; }
                public int RoomSeetNo { get; private set; }
                public bool IsJoin { get; private set; }

                /// <summary>
                /// Always set to a TwitterInfo object: the constructor creates one, and
                /// TwitterInfo.Parse returns either a parsed or a default object.
                /// </summary>
                public InternalClasses.TwitterInfo TwitterInfo { get; private set; }

                internal static User Parse(XElement element)
                {
                    // Child names mix snake_case (user_id, room_seetno) with camelCase (userAge,
                    // userSex, userDomain), and each must match the XML exactly, or that property
                    // is filled from a missing element.
                    return element.Parse("user", (item) => new User
                    {
                        UserId = item.GetElementAsString("user_id"),
                        NickName = item.GetElementAsString("nickname"),
                        IsPremium = item.GetElementAsBool("is_premium"),
                        UserAge = item.GetElementAsInt("userAge"),
                        UserSex = item.GetElementAsInt("userSex"),
                        UserDomain = item.GetElementAsString("userDomain"),
                        UserPrefecture = item.GetElementAsInt("userPrefecture"),
                        UserLanguage = item.GetElementAsString("userLanguage"),
                        RoomLabel = item.GetElementAsString("room_label"),
                        RoomSeetNo = item.GetElementAsInt("room_seetno"),
                        IsJoin = item.GetElementAsBool("is_join"),
                        TwitterInfo = InternalClasses.TwitterInfo.Parse(item),
                    }) ?? new User();

                }

                internal User()
                {

                    UserAge = 0;
                    UserDomain = "";
                    UserId = "";
                    NickName = "";
                    IsPremium = false;
                    UserSex = 0;
                    UserPrefecture = 0;
                    UserLanguage = "";
                    IsJoin = false;
                    RoomLabel = "";
                    RoomSeetNo = 0;
                    // The parsed path gives a default TwitterInfo as well.
                    TwitterInfo = new InternalClasses.TwitterInfo();
                }
            }
            /// <summary>
            /// RTMP connection data. In the default object Url stays null and Ticket is an empty
            /// string, so check Url before using it.
            /// </summary>
            public sealed class Rtmp
            {
                public Uri Url { get; private set; }
                public string Ticket { get; private set; }

                internal static Rtmp Parse(XElement element)
                {
                    return element.Parse("rtmp", (item) => new Rtmp
                    {
                        Url = item.GetElementAsUri("url"),
                        Ticket = item.GetElementAsString("ticket"),
                    }) ?? new Rtmp();
                }
                internal Rtmp()
                {
                    Url = null;
                    Ticket = "";
                }
            }
            /// <summary>
            /// コメントサーバーの情報
            /// </summary>
            public sealed class MessageServer
            {
                public string Addr { get; private set; }
                public int Port { get; private set; }
                /// <summary>
                /// スレッドキーだと推察しています
                /// </summary>
                public long Thread { get; private set; }
                internal static MessageServer Parse(XElement element)
                {
                    // Reads the ms child, with Port as an int and Thread as a long. A missing ms
                    // section yields Addr "" and Port 0, which callers can test for before
                    // connecting.
                    return element.Parse("ms", (item) => new MessageServer
                    {
                        Addr = item.GetElementAsString("addr"),
                        Port = item.GetElementAsInt("port"),
                        Thread = item.GetElementAsLong("thread"),
                    }) ?? new MessageServer();
                }

                internal MessageServer()
                {
                    Addr = "";
                    Port = 0;
                    Thread = 0L;
                }
            }
        }

        /// <summary>
        /// All five sections are non-null whether they come from the constructor or from Parse,
        /// since each section parser falls back to a default object.
        /// </summary>
        public InternalClasses.Stream Stream { get; private set; }
        public InternalClasses.User User { get; private set; }
        public InternalClasses.Rtmp Rtmp { get; private set; }
        public InternalClasses.MessageServer Ms { get; private set; }
        public InternalClasses.Twitter Twitter { get; private set; }

        /// <summary>
        /// Also runs before the object initializer in Parse, where these defaults are replaced
        /// straight away by the parsed sections.
        /// </summary>
        internal NicoPlayerStatus()
        {
            Stream = new InternalClasses.Stream();
            User = new InternalClasses.User();
            Rtmp = new InternalClasses.Rtmp();
            Ms = new InternalClasses.MessageServer();
            Twitter = new InternalClasses.Twitter();
        }

        /// <summary>
        /// Each section parser receives the same getplayerstatus element and finds its own child.
        /// The assignment order therefore does not matter, and a missing section only gives that
        /// section its defaults without affecting the others.
        /// </summary>
        internal static NicoPlayerStatus Parse(XElement element)
        {
            return new NicoPlayerStatus
            {
                Stream = InternalClasses.Stream.Parse(element),
                User = InternalClasses.User.Parse(element),
                Rtmp = InternalClasses.Rtmp.Parse(element),
                Ms = InternalClasses.MessageServer.Parse(element),
                Twitter = InternalClasses.Twitter.Parse(element),
            };
        }


    }
}
