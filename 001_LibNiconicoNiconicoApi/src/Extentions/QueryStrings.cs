using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LibNiconico.NiconicoApi.Extentions
{
    /// 

    /// クエリパラメータをアドレスに付加するユーティリティークラス
    /// 
    public class QueryStrings : Dictionary<string, string>
    {
        /// <summary>
        /// 値の取得と設定
        /// 存在しないキーを読むとnull
        /// </summary>
        public new string this[string key]
        {
            get { return TryGetValue(key, out var value) ? value : null; }
            set { base[key] = value; }
        }

        /// 

        /// 付加文字列の取得
        /// 
        /// 付加文字列
        public override string ToString()
        {
            // Keys and values are both percent-escaped and joined with "&", with no leading "?";
            // an empty dictionary yields "".
            StringBuilder reg = new StringBuilder();
            string[] Keys = this.Keys.ToArray();
            for (int i = 0; i < Keys.Length; i++)
            {
                reg.Append(Uri.EscapeDataString(Keys[i]));
                reg.Append("=");
                reg.Append(Uri.EscapeDataString(this[Keys[i]]));
                if (i < Keys.Length - 1)
                {
                    reg.Append("&");
                }
            }
            return reg.ToString();
        }

        /// 

        /// クエリ文字列のパース
        /// 
        /// 文字列
        /// QueryStrings
        public static QueryStrings Parse(string value)
        {
            try
            {
                var strs = value.Split('&');
                var ret = new QueryStrings();
                foreach (var line in strs)
                {
                    // A pair without "=" is skipped, and anything after a second "=" is dropped; a
                    // repeated key makes Add throw, which surfaces as a NicoApiException.
                    var lines = line.Split('=');
                    if (lines.Length != 1)
                    {
                        ret.Add(Uri.UnescapeDataString(lines[0]), Uri.UnescapeDataString(lines[1]));
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                throw new LibNiconico.NiconicoApi.Exceptions.NicoApiException("クエリ文字列生成に失敗しました", ex);
            }
        }

    }
}
