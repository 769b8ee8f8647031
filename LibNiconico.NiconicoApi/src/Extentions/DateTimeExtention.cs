/*
 * Extension methods converting between whole Unix seconds and DateTime, both measured from the UTC
 * Epoch field.
 */
using System;

namespace LibNiconico.NiconicoApi.Extentions
{
    /// <summary>
    /// DateTime拡張クラス
    /// UNIX時間(1970-01-01 UTCからの秒数)との相互変換
    /// </summary>
    internal static class DateTimeExtention
    {
        /// <summary>
        /// UNIX時間の起点
        /// </summary>
        internal static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// UNIX時間をローカル時刻に変換する
        /// </summary>
        internal static DateTime FromUnixTime(this long unixTime)
        {
            // The result has Local kind; for example 86400 becomes midnight of 1970-01-02 UTC,
            // then shifted into the machine's time zone.
            return Epoch.AddSeconds(unixTime).ToLocalTime();
        }

        /// <summary>
        /// 時刻をUNIX時間に変換する
        /// </summary>
        internal static long ToUnixTime(this DateTime dateTime)
        {
            // ToUniversalTime treats an Unspecified value as local, and the cast truncates toward
            // zero, so a moment 1.9 seconds after the epoch gives 1.
            return (long)(dateTime.ToUniversalTime() - Epoch).TotalSeconds;
        }
    }
}
