/*
 * Builds a multipart/form-data body from name/value pairs in insertion order, and a name may
 * appear more than once because this is a list. ToString writes one part per pair, each opened by
 * the fixed Boundary, then the closing delimiter; the request's Content-Type must name the same
 * Boundary.
 */
using System.Collections.Generic;

namespace LibNiconico.NiconicoApi.Extentions
{
    /// 

    /// マルチパートフォームクラス
    /// 
    internal class MultiPartFormData : List<KeyValuePair<string, string>>
    {
        /// 

        /// バウンダリー
        /// 
        internal string Boundary { get; private set; }

        /// 

        /// データ部テンプレート
        /// 
        /// 1:バウンダリー
        /// 2:引数名
        /// 3:データ部
        private const string FORMDATA_TEMPLATE = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n";

        /// 

        /// コンストラクタ
        /// 
        internal MultiPartFormData()
        {
            Boundary = "BOUNDARY";
        }

        /// 

        /// パラメータ追加
        /// 
        /// パラメータ名
        /// パラメータ値
        public void Add(string key, string val)
        {
            this.Add(new KeyValuePair<string, string>(key, val));
        }

        /// 

        /// マルチパートフォームデータ取得
        /// 
        /// マルチパートフォームデータ
        public override string ToString()
        {
            string ret = "";
            foreach (KeyValuePair<string, string> param in this)
            {
                // For Add("a", "1") the part is --BOUNDARY, a Content-Disposition line naming a, a
                // blank line, then 1, with each line ended by CRLF.
                ret += string.Format(FORMDATA_TEMPLATE, Boundary, param.Key, param.Value);
            }

            // The closing delimiter is always added, so an empty list yields only --BOUNDARY-- and
            // CRLF.
            ret += "--" + Boundary + "--\r\n";

            return ret;
        }
    }
}
