/*
 * Wraps DateTime parsing, formatting, differencing and offsetting in static helpers. The methods
 * that need the present moment read it from DateTime.Now, in local time. The formatters go through
 * ChangeDateStyle and the difference helpers go through DiffDate. The GetDateTimeOf family passes
 * the output of an AddDateTimeOf call into ChangeDateStyle. Nothing is stored between calls, so
 * each result reflects the moment of that call.
 */
using System;

namespace Comm.Helper
{
    public static class TimeHelper
    {
        public static bool CheckDateFormat(string strDate)
        {
            DateTime dtOut;
            // Parsing follows the current culture's date formats. Null or empty input returns
            // false rather than throwing.
            return DateTime.TryParse(strDate, out dtOut);
        }

        public static int SecondToMinute(int Second)
        {
            // Dividing as decimal keeps the fraction so that Ceiling can round up. 61 seconds is
            // 1.0166 and returns 2, 60 returns exactly 1, and -61 rounds toward zero to -1.
            decimal temp = (decimal)Second / 60;

            return Convert.ToInt32(Math.Ceiling(temp));
        }
        #region 时间日期处理

        /// <summary>
        /// 当前时间,返回HH:mm:ss格式.
        /// </summary>
        public static string GetTime()
        {
            return ChangeDateStyle("HH:mm:ss", System.DateTime.Now);
        }

        /// <summary>
        /// 常规标准时间格式.
        /// </summary>
        public static string GetDateTime()
        {
            return ChangeDateStyle("yyyy-MM-dd HH:mm:ss", System.DateTime.Now);
        }

        /// <summary>
        /// 常规标准时间格式带毫秒.
        /// </summary>
        public static string GetDateTimeF()
        {
            // Seven f digits print the full tick precision of DateTime. A colon, not a dot,
            // separates them from the seconds.
            return ChangeDateStyle("yyyy-MM-dd HH:mm:ss:fffffff", System.DateTime.Now);
        }

        /// <summary>
        /// 按照format格式转换时间,返回格式时间.
        /// </summary>
        public static string ChangeDateStyle(string format, DateTime dateStr)
        {
            return dateStr.ToString(format);
        }

        #endregion

        #region 时间差计算

        /// <summary>
        /// 时间差计算.
        /// </summary>
        public static TimeSpan DiffDate(DateTime bdiffdate, DateTime adiffdate)
        {
            // The result is the first date minus the second, so it is negative when the first date
            // is earlier.
            return bdiffdate - adiffdate;
        }

        /// <summary>
        /// 获取当前日期距离指定日期的差值，指定时间小于当前日期则为正.
        /// </summary>
        public static int DiffDateNewOfSecond(DateTime diffdate)
        {
            TimeSpan sp = DiffDate(System.DateTime.Now, diffdate);
            // Math.Round uses banker's rounding by default, so 2.5 seconds gives 2 and 3.5 gives
            // 4. An int can hold a count of seconds only for spans up to about 68 years.
            return (int)Math.Round(sp.TotalSeconds);
        }

        public static int DiffDateNewOfMinute(DateTime diffdate)
        {
            TimeSpan sp = DiffDate(System.DateTime.Now, diffdate);
            return (int)Math.Round(sp.TotalMinutes);
        }

        public static int DiffDateNewOfHour(DateTime diffdate)
        {
            TimeSpan sp = DiffDate(System.DateTime.Now, diffdate);
            return (int)Math.Round(sp.TotalHours);
        }

        public static int DiffDateNewOfDay(DateTime diffdate)
        {
            TimeSpan sp = DiffDate(System.DateTime.Now, diffdate);
            // With the same rounding, a 12-hour span is 0.5 days and gives 0, while 36 hours is
            // 1.5 days and gives 2.
            return (int)Math.Round(sp.TotalDays);
        }
        #endregion

        #region 添加时间（正数表示增加时间，负数表示减少时间）
        /// <summary>
        /// 添加时间（秒）.
        /// </summary>
        public static DateTime AddDateTimeOfSecond(DateTime date, int sec)
        {
            return date.AddSeconds(sec);
        }
        /// <summary>
        /// 添加时间（分）.
        /// </summary>
        public static DateTime AddDateTimeOfMinute(DateTime date, int minute)
        {
            return date.AddMinutes(minute);
        }
        /// <summary>
        /// 添加时间（时）.
        /// </summary>
        public static DateTime AddDateTimeOfHour(DateTime date, int hour)
        {
            return date.AddHours(hour);
        }
        /// <summary>
        /// 添加时间（天）.
        /// </summary>
        public static DateTime AddDateTimeOfDay(DateTime date, int day)
        {
            return date.AddDays(day);
        }

        /// <summary>
        /// 添加时间（月）.
        /// </summary>
        public static DateTime AddDateTimeOfMonth(DateTime date, int month)
        {
            // AddMonths keeps the day number but clamps it to the length of the target month, so
            // the 31st plus one month into a 30-day month gives the 30th.
            return date.AddMonths(month);
        }

        #endregion

        #region  加减时间 
        /// <summary>
        /// 对时间的加减处理
        /// </summary>
        public static string GetDateTimeOfSec(int sec)
        {
            // Only the clock time is formatted, so whole days in the offset are lost. An offset of
            // 90000 seconds, which is 25 hours, reads just one hour ahead of now.
            return ChangeDateStyle("HH:mm:ss", AddDateTimeOfSecond(System.DateTime.Now, sec));
        }

        public static string GetDateTimeOfMinute(int minute)
        {
            return ChangeDateStyle("HH:mm:ss", AddDateTimeOfMinute(System.DateTime.Now, minute));
        }

        public static string GetDateTimeOfHour(int hour)
        {
            return ChangeDateStyle("HH:mm:ss", AddDateTimeOfHour(System.DateTime.Now, hour));
        }

        public static string GetDateTimeOfDay(int day)
        {
            // Because the date part is dropped, any whole number of days returns the current time
            // of day unchanged.
            return ChangeDateStyle("HH:mm:ss", AddDateTimeOfDay(System.DateTime.Now, day));
        }
        #endregion
    }
}
