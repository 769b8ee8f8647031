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
