/*
 * Holds one chat comment read from an XML element. The protected constructor fills empty defaults,
 * and subclasses then pass the instance and the element to the static Parse, which overwrites
 * every property from the element's attributes and text. Setters are private, so only this class
 * assigns the values. CommentScoreRank is worked out from Score on each read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal
{
    public abstract class NicoChatCommentBase
    {
        /// <summary>
        /// 匿名コメントかどうか
        /// </summary>
        public bool IsAnonymous 
        {
            get;
            private set;
        }

        /// <summary>
        /// コメントの時間(日付)取得
        /// </summary>
        public DateTime Date
        {
            get;
            private set;
        }

        /// <summary>
        /// vpos（ボンバーゲームで使用されるべき数値）コメントが投稿された動画内の時間？
        /// </summary>
        public int Vpos
        {
            get;
            private set;
        }

        /// <summary>
        /// コマンド一覧
        /// 184やshitaba等。
        /// </summary>
        public IEnumerable<string> Mails
        {
            get;
            private set;
        }

        /// <summary>
        /// コメントNo
        /// </summary>
        public int No
        {
            get;
            private set;
        }

        /// <summary>
        /// コメント投稿者のプレミアム情報
        /// </summary>
        public NicoChatCommentUser Premium
        {
            get;
            private set;
        }

        public string UserId
        {
            get;
            private set;
        }

        /// <summary>
        /// コメント本文
        /// </summary>
        public string Body
        {
            get;
            private set;
        }

        /// <summary>
        /// コメントに対するユーザー評価。-10000のコメントは通常見えない
        /// </summary>
        public int Score
        {
            get;
            private set;
        }

        public string Locale
        {
            get;
            private set;
        }

        /// <summary>
        /// Thresholds are checked from the lowest up, so the first match wins: Score -12000 gives
        /// ManyNg, -5000 gives MediumNg (above -10000 but at most -4800), -1000 gives LittleNg, and
        /// -999 or 0 gives None.
        /// </summary>
        public NiconicoCommentScoreRank CommentScoreRank
        {
            get
            {
                if (Score <= -10000) {
                    return NiconicoCommentScoreRank.ManyNg;
                } else if (Score <= -4800) {
                    return NiconicoCommentScoreRank.MediumNg;
                } else if (Score <= -1000) {
                    return NiconicoCommentScoreRank.LittleNg;
                } else {
                    return NiconicoCommentScoreRank.None;
                }
            }
        }

        /// <summary>
        /// Defaults keep the strings, Mails and Premium non-null until Parse runs; Premium starts
        /// as type None with -1.
        /// </summary>
        protected NicoChatCommentBase()
        {
            IsAnonymous = false;
            Mails = new string[] { };
            Premium = new NicoChatCommentUser(NicoChatCommentUserType.None, -1);
            UserId = "";
            Body = "";
            Locale = "";
        }

        /// <summary>
        /// Static and protected, so a subclass can fill the base fields of an instance it has just
        /// built; each property is assigned independently of the others.
        /// </summary>
        protected static void Parse(NicoChatCommentBase comment, XElement message)
        {
            comment.No = message.GetAttributeAsInt("no");
            comment.IsAnonymous = message.GetAttributeAsBool("anonymity");
            // The date attribute is read as Unix time in seconds and converted with FromUnixTime.
            comment.Date = message.GetAttributeAsLong("date").FromUnixTime();
            comment.Vpos = message.GetAttributeAsInt("vpos");
            // Split on single spaces, so "184 shita" gives ["184", "shita"], and two spaces in a
            // row leave an empty entry between them.
            comment.Mails = message.GetAttributeAsString("mail").Split(' ');
            comment.Premium = NicoChatCommentUser.Craete(message.GetAttributeAsInt("premium"));
            comment.UserId = message.GetAttributeAsString("user_id");
            comment.Locale = message.GetAttributeAsString("locale");
            comment.Score = message.GetAttributeAsInt("score");
            // XElement.Value joins the text of the element and all its descendants.
            comment.Body = message.Value.GetValueAsString();
        }
    }
}
