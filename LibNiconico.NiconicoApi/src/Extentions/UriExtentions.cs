/*
 * Takes the last segment of a URL's path as a video ID or a live-broadcast ID. Both public methods
 * share one rule and throw InvalidCastException when that segment is empty or missing.
 */
using System;

namespace LibNiconico.NiconicoApi.Extentions
{
    /// 

    /// Uri拡張メソッド
    /// 
    internal static class UriExtentions
    {
        /// 

        /// URLから動画ID文字列を抽出する
        /// 
        /// 
        /// <exception cref="System.InvalidCastException">URLから文字列の抽出に失敗した場合</exception>
        internal static string GetVideoId(Uri uri)
        {
            return GetIdBase(uri);
        }

        /// 

        /// URLから生放送lvID文字列を抽出する
        /// 
        /// 
        /// <exception cref="System.InvalidCastException">URLから文字列の抽出に失敗した場合</exception>
        internal static string GetLiveId(Uri uri)
        {
            return GetIdBase(uri);
        }

        /// 

        /// IDを取得する基本処理
        /// 
        /// 
        /// <exception cref="System.InvalidCastException">URLから文字列の抽出に失敗した場合</exception>
        private static string GetIdBase(Uri uri)
        {
            // AbsolutePath leaves out the query and fragment; /watch/abc123 splits into "", watch
            // and abc123, and the last piece is returned.
            var segments = uri.AbsolutePath.Split('/');
            if (segments.Length > 1)
            {
                var ret = segments[segments.Length - 1];
                // A trailing slash leaves an empty last segment, so /watch/abc123/ is rejected
                // instead of yielding abc123.
                if (ret.Length > 0)
                {
                    return ret;
                }
                else
                {
                    throw new InvalidCastException("URLのパス中に適切な動画IDを取得することができませんでした");
                }
            }
            else
            {
                throw new InvalidCastException("URLのパス中に適切な動画IDを取得することができませんでした");
            }
        }
    }
}
