// スタブ: 動画サイトのスタンドイン(NiconicoServer)が持つデータ。テストと例が登録し、呼び出しが書き換える。
using System;
using System.Collections.Generic;

namespace NiconicoServer
{
    /// <summary>アカウント</summary>
    public sealed class Account
    {
        public string Mail { get; set; }
        public string Password { get; set; }
        public string UserId { get; set; }
        public string Nickname { get; set; }
        public bool IsPremium { get; set; }
        public int Sex { get; set; }
        public List<Mylist> Mylists { get; } = new List<Mylist>();
    }

    /// <summary>マイリスト</summary>
    public sealed class Mylist
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<string> VideoIds { get; } = new List<string>();
    }

    /// <summary>動画</summary>
    public sealed class Video
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; } = "";
        public string UserId { get; set; }
        public long ThreadId { get; set; }
        public int LengthSeconds { get; set; }
        public DateTimeOffset FirstRetrieve { get; set; }
        public int ViewCounter { get; set; }
        public int CommentNum { get; set; }
        public int MylistCounter { get; set; }
        public List<VideoTag> Tags { get; } = new List<VideoTag>();
    }

    /// <summary>動画のタグ</summary>
    public sealed class VideoTag
    {
        public string Name { get; set; }
        public bool Category { get; set; }
        public bool Lock { get; set; }
    }
}

namespace NiconicoServer
{
    /// <summary>コミュニティ</summary>
    public sealed class Community
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public List<string> MemberIds { get; } = new List<string>();
    }

    /// <summary>生放送。スレッド番号は放送IDの番号から決まる</summary>
    public sealed class Live
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; } = "";
        public string CommunityId { get; set; }
        public string OwnerId { get; set; }
        public DateTimeOffset OpenTime { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public bool OnAir { get; set; }
        public bool Ended { get; set; }
        public List<Chat> Chats { get; } = new List<Chat>();
        /// <summary>
        /// The thread number is derived from the ID rather than stored: lv123 gives 1000000123.
        /// </summary>
        public string Thread => (1000000000L + long.Parse(Id.Substring(2))).ToString();
    }

    /// <summary>コメント。コメント番号はスレッド内の順番(1から)</summary>
    public sealed class Chat
    {
        public DateTimeOffset Date { get; set; }
        public string Mail { get; set; } = "";
        public string UserId { get; set; }
        public int Premium { get; set; }
        public int Vpos { get; set; }
        public string Body { get; set; }
    }
}
