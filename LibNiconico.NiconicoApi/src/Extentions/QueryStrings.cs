/*
 * Holds query parameters as a dictionary and converts between it and a key=value&key=value string.
 * ToString percent-encodes each key and value and joins the pairs, and Parse splits such a string
 * and decodes each piece into a new instance.
 */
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
            // Unlike the Dictionary indexer, reading a missing key gives null instead of throwing
            // KeyNotFoundException; setting a key adds it or overwrites it.
            get { return TryGetValue(key, out var value) ? value : null; }
            set { base[key] = value; }
        }

        /// 

        /// 付加文字列の取得
        /// 
        /// 付加文字列
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            string[] keys = this.Keys.ToArray();
            for (int i = 0; i < keys.Length; i++)
            {
                builder.Append(Uri.EscapeDataString(keys[i]));
                builder.Append("=");
                // Key and value are escaped separately, so {"a": "x y"} gives a=x%20y; a null
                // value makes Uri.EscapeDataString throw ArgumentNullException.
                builder.Append(Uri.EscapeDataString(this[keys[i]]));
                // The '&' goes only between pairs, so there is no trailing separator, and an empty
                // dictionary gives an empty string.
                if (i < keys.Length - 1)
                {
                    builder.Append("&");
                }
            }
            return builder.ToString();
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
                var pairs = value.Split('&');
                var ret = new QueryStrings();
                foreach (var pair in pairs)
                {
                    var keyValue = pair.Split('=');
                    // Pieces without '=' are skipped, so "a=1&flag" yields only a; only the first
                    // two '='-separated parts of a piece are used.
                    if (keyValue.Length != 1)
                    {
                        ret.Add(Uri.UnescapeDataString(keyValue[0]), Uri.UnescapeDataString(keyValue[1]));
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Any failure, including a duplicate key rejected by Dictionary.Add or a null
                // input, is rethrown as NicoApiException with the cause attached.
                throw new LibNiconico.NiconicoApi.Exceptions.NicoApiException("クエリ文字列生成に失敗しました", ex);
            }
        }

    }
}
