/*
 * Converts a video length written as minutes:seconds into a TimeSpan, where minutes may exceed 59;
 * for example, "125:30" gives 2 hours, 5 minutes and 30 seconds.
 */
using System;

namespace LibNiconico.NiconicoApi.Extentions
{
    static class TimeSpanExtension
    {
        internal static TimeSpan ParseFromNicoVideoLength(this string value)
        {
            var vals = value.Split(':');
            if (vals.Length != 2) throw new InvalidCastException("適切な位置に区切り文字が存在しません");
            var totalMinutes = int.Parse(vals[0]);
            var hours = totalMinutes / 60;
            var minutes = totalMinutes % 60;
            return new TimeSpan(hours, minutes, int.Parse(vals[1]));
        }
    }
}
