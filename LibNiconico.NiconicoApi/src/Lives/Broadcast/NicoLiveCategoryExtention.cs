/*
 * Holds the two public types used to create a broadcast slot. CategoryExtention turns
 * PrimaryCategory and SecondaryCategory values into the tag text the form expects, and throws for
 * values outside its switch. NicoLiveBroadcastCreateQueryInfo collects the title, description,
 * community, tags, categories, visibility and twitter settings, starting from the defaults set in
 * its constructor. AsPostData turns these into multipart form data, using GetName for the category
 * tags, and the data is posted to the "editstream" path. DefaultCommunity must be set before
 * AsPostData is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Lives.Broadcast
{
    /// <summary>
    /// <see cref="PrimaryCategory"/>及び、<see cref="SecondaryCategory"/>で使用される拡張メソッドを提供します。
    /// </summary>
    public static class CategoryExtention
    {
        /// <summary>
        /// <see cref="PrimaryCategory"/>に対応するタグ名を取得します。
        /// </summary>
        /// <param name="primaryCategory">対応するタグ名を取得する<see cref="PrimaryCategory"/></param>
        /// <returns><paramref name="primaryCategory"/>に対応するタグ名</returns>
        public static string GetName(this PrimaryCategory primaryCategory)
        {
            // Each listed member maps to one tag name and None maps to an empty string. A value
            // cast from an unlisted number throws ArgumentException.
            switch (primaryCategory)
            {
                case PrimaryCategory.General:
                    return "一般(その他)";
                case PrimaryCategory.Politics:
                    return "政治";
                case PrimaryCategory.Animal:
                    return "動物";
                case PrimaryCategory.Cooking:
                    return "料理";
                case PrimaryCategory.TriedToPlay:
                    return "演奏してみた";
                case PrimaryCategory.TriedToSing:
                    return "歌ってみた";
                case PrimaryCategory.TriedDancing:
                    return "踊ってみた";
                case PrimaryCategory.TriedToDraw:
                    return "描いてみた";
                case PrimaryCategory.Course:
                    return "講座";
                case PrimaryCategory.Game:
                    return "ゲーム";
                case PrimaryCategory.VideoIntrodaction:
                    return "動画紹介";
                case PrimaryCategory.R18:
                    return "R18";
                case PrimaryCategory.None:
                    return "";
                default:
                    throw new ArgumentException();
            }
        }
        /// <summary>
        /// Works like the primary overload: None gives an empty string, and any value outside the
        /// four listed cases throws ArgumentException.
        /// </summary>
        public static string GetName(this SecondaryCategory secondaryCategory)
        {
            switch (secondaryCategory)
            {
                case SecondaryCategory.None:
                    return "";
                case SecondaryCategory.OutFace:
                    return "顔出し";
                case SecondaryCategory.AssaultWait:
                    return "凸待ち";
                case SecondaryCategory.CruiseWait:
                    return "クルーズ待ち";
                default:
                    throw new ArgumentException();
            }
        }
    }

    /// <summary>
    /// 生放送枠取得のためのクエリ情報を保持します。
    /// </summary>
    public class NicoLiveBroadcastCreateQueryInfo : NicoMultPartPostAble
    {
        /// <summary>
        /// 生放送枠のタイトル
        /// </summary>
        public string Title
        {
            get;
            set;
        }
        /// <summary>
        /// 生放送枠の概要
        /// </summary>
        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// 予約したコミュニティの情報
        /// </summary>
        public NicoLiveBroadcastableCommunityInfo DefaultCommunity
        {
            get;
            set;
        }
        /// <summary>
        /// 生放送に設定されるタグのリストを取得します。
        /// </summary>
        public NicoLiveTagList Tags
        {
            get;
            private set;
        }
        /// <summary>
        /// 公開範囲
        /// </summary>
        public NicoLivePublicStatus PublicStatus
        {
            get;
            set;
        }
        /// <summary>
        /// 第一カテゴリ
        /// </summary>
        public PrimaryCategory PrimaryCategory
        {
            get;
            set;
        }
        /// <summary>
        /// 第二カテゴリのリストを取得します。
        /// </summary>
        public HashSet<SecondaryCategory> SecondaryCategorys
        {
            get;
            private set;
        }
        /// <summary>
        /// タイムシフトを使用するか否か
        /// </summary>
        public bool TimeShiftEnabled
        {
            get;
            set;
        }
        /// <summary>
        /// ニコニ広告を配信するか否か
        /// </summary>
        public bool AdEnable
        {
            get;
            set;
        }
        /// <summary>
        /// twitterタグをデフォルトで自動的にツイートするか否か。
        /// </summary>
        public bool TwitterDisabled
        {
            get;
            set;
        }
        /// <summary>
        /// Backing field for TwitterTag. The constructor sets it to an empty string directly, a
        /// value the setter itself would reject.
        /// </summary>
        private string twtterTag;
        /// <summary>
        /// twitterのハッシュタグを表す文字列
        /// </summary>
        /// <exception cref="ArgumentException">'#'が前置されていない場合、発生します。</exception>
        /// <exception cref="ArgumentNullException">引数がnull、あるいは長さが0以下の文字列の場合に発生します。</exception>
        public string TwitterTag
        {
            get
            {
                return twtterTag;
            }
            set
            {
                // Null or empty input throws ArgumentNullException, so the tag cannot be cleared
                // through this setter.
                if (value == null || value.Length <= 0)
                {
                    throw new ArgumentNullException();
                }
                // Counts every '#' in the value. Two or more throw, exactly one is allowed only as
                // the first character, and a value with none gets one prepended. For example,
                // "abc" becomes "#abc" and "#abc" is kept, while "a#bc" and "##abc" throw
                // ArgumentException.
                var hashMarks = value.ToCharArray().Where(character =>
                    {
                        return character == '#';
                    });
                var hashCount = hashMarks.Count();
                if (hashCount >= 2)
                    throw new ArgumentException();
                if (hashCount == 1)
                {
                    if (value[0] == '#')
                    {
                        twtterTag = value;
                        return;
                    }
                    else
                    {
                        throw new ArgumentException();
                    }
                }
                else
                {
                    twtterTag = "#" + value;
                }
            }
        }

        /// <summary>
        /// Defaults are an empty title, description and twitter tag, no community, visible to all,
        /// no primary category, timeshift off, ads on and TwitterDisabled true.
        /// </summary>
        public NicoLiveBroadcastCreateQueryInfo()
        {
            DefaultCommunity = null;
            Description = "";
            PublicStatus = NicoLivePublicStatus.All;
            PrimaryCategory = PrimaryCategory.None;
            SecondaryCategorys = new HashSet<SecondaryCategory>();
            Tags = new NicoLiveTagList();
            TimeShiftEnabled = false;
            AdEnable = true;
            TwitterDisabled = true;
            Title = "";
            twtterTag = "";
        }
        internal override byte[] AsPostData()
        {
            // Checked first, so ArgumentNullException is thrown before any field is built.
            if (DefaultCommunity == null)
                throw new ArgumentNullException("DefaultCommunityが設定されていません");
            var returnValue = new MultiPartFormData();
            // Fields are added in this fixed order, each through MultiPartFormData.Add.
            returnValue.Add("is_wait", "");
            returnValue.Add("usecoupon", "");
            returnValue.Add("title", Title);
            returnValue.Add("description", Description);
            returnValue.Add("default_community", DefaultCommunity.CommunityId);
            // The primary category is always sent under "tags[]", even when it is None, which adds
            // an empty "tags[]" value. Each secondary category follows under the same name in the
            // set's enumeration order, which HashSet does not define.
            returnValue.Add(tags_name, PrimaryCategory.GetName());
            foreach (var secCategory in SecondaryCategorys)
            {
                returnValue.Add(tags_name, secCategory.GetName());
            }
            {
                // Tag fields are numbered from 1. Tags[0] named "game" is sent as livetags1, plus
                // taglock1 with the lock label if it is locked; later tags use livetags2,
                // livetags3 and so on.
                for (var i = 0; i < Tags.Count; i++)
                {
                    var tag = Tags[i];
                    var number = i + 1;
                    returnValue.Add(livetags + number, tag.TagName);
                    if (tag.TagLock)
                    {
                        returnValue.Add(taglock + number, "ロックする");
                    }
                }
                returnValue.Add("all_remain_point", "0");
                returnValue.Add("reserved", "");
                returnValue.Add("extension", "");
                returnValue.Add("charge_type", "is_reserved");
                // Only CommunityOnly adds a public_status field, with "2"; every other value sends
                // no public_status field at all.
                switch (PublicStatus)
                {
                    case NicoLivePublicStatus.CommunityOnly:
                        returnValue.Add(public_status_name, "2");
                        break;
                }
                // Each boolean setting is sent as "1" or "0".
                returnValue.Add("ad_enable", AdEnable ? "1" : "0");
                returnValue.Add("timeshift_enabled", TimeShiftEnabled ? "1" : "0");
                returnValue.Add("twitter_disabled", TwitterDisabled ? "1" : "0");
                // The same TwitterTag value, "" by default, is sent under two field names.
                returnValue.Add("input_twitter_tag", TwitterTag);
                returnValue.Add("twitter_tag", TwitterTag);
                returnValue.Add("submit_ok", "確認する");
            }
            // The multipart body text is encoded to UTF-8 bytes for the post.
            return Encoding.UTF8.GetBytes(returnValue.ToString());
        }
        internal override string AsPath()
        {
            return "editstream";
        }

        internal override string AsQuery()
        {
            return "";
        }

        /// <summary>
        /// Field names shared by the repeated or numbered entries added in AsPostData.
        /// </summary>
        const string public_status_name = "public_status";
        const string tags_name = "tags[]";
        const string livetags = "livetags";
        const string taglock = "taglock";
    }
}
