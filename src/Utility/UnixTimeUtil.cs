/*
 * Converts between DateTime and Unix timestamps held as decimal strings, in seconds when lv is 1
 * and in milliseconds for any other lv.
 */
using System;

namespace Jalrano.Notice.Utility
{
    public class UnixTimeUtil
    {
        /// <summary>
        /// 时间戳转为C#格式时间
        /// </summary>
        /// <param name="unix"></param>
        /// <returns></returns>
        public static DateTime UnixToDt(string unix, int lv = 1)
        {
            DateTimeOffset dateTimeOffset;
            if (lv == 1)
            {
                // long.Parse throws on a non-numeric string. For "1000", lv 1 gives 1000 s after
                // the epoch and lv 2 gives 1 s, returned in local time.
                dateTimeOffset = DateTimeOffset.FromUnixTimeSeconds(long.Parse(unix));
            }
            else
            {
                dateTimeOffset = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(unix));
            }
            return dateTimeOffset.LocalDateTime;
        }

        /// <summary>
        /// C#格式时间转为时间戳
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string DtToUnix(DateTime time, int lv = 1)
        {
            // The cast reads a Local or Unspecified DateTime with the local offset and a Utc one
            // with zero offset, so DateTime.Now still yields the UTC-based count.
            var offset = (DateTimeOffset)time;
            long unix;
            if (lv == 1)
            {
                unix = offset.ToUnixTimeSeconds();
            }
            else
            {
                unix = offset.ToUnixTimeMilliseconds();
            }
            return unix.ToString();
        }
    }
}
