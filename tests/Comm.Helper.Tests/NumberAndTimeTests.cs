/*
 * Pins the output of the number, date and year helpers with fixed cases. These tests need no web
 * context, so they run directly rather than inside the test site.
 */
using System;
using System.Linq;
using Xunit;

namespace Comm.Helper.Tests
{
    public class NumberAndTimeTests
    {
        /// <summary>
        /// The cases cover zeros inside and across the 万 and 亿 groups, such as 1005 giving a single
        /// 零 between 仟 and 伍, and a 13-digit amount that expects an empty string.
        /// </summary>
        [Theory]
        [InlineData("0", "零元整")]
        [InlineData("0.5", "伍角整")]
        [InlineData("10.5", "壹拾元伍角整")]
        [InlineData("10.01", "壹拾元零壹分")]
        [InlineData("1005", "壹仟零伍元整")]
        [InlineData("10005", "壹万零伍元整")]
        [InlineData("101000", "壹拾万零壹仟元整")]
        [InlineData("100010000", "壹亿零壹万元整")]
        [InlineData("100000001", "壹亿零壹元整")]
        [InlineData("100000100", "壹亿零壹佰元整")]
        [InlineData("1234567890123", "")]
        public void ToUpperWritesTheAmountInCapitals(string amount, string capitals)
        {
            Assert.Equal(capitals, NumberHelper.ToUpper(decimal.Parse(amount)));
        }

        [Fact]
        public void TimeHelpers()
        {
            // Seconds round up to whole minutes: 61 gives 2, 60 gives 1, and -61 gives -1 rather
            // than -2.
            Assert.Equal(new[] { 2, 1, 0, -1 }, new[] { 61, 60, 0, -61 }.Select(TimeHelper.SecondToMinute));
            Assert.True(TimeHelper.CheckDateFormat("2026-02-28"));
            // February 30 is rejected, so the check covers calendar validity, not only the
            // pattern.
            Assert.False(TimeHelper.CheckDateFormat("2026-02-30"));
            Assert.Equal("2026-12-14 08:05", TimeHelper.ChangeDateStyle("yyyy-MM-dd HH:mm", new DateTime(2026, 12, 14, 8, 5, 0)));
            // Negative when the first date is earlier, so the result is first minus second.
            Assert.True(TimeHelper.DiffDate(new DateTime(2026, 1, 1), new DateTime(2026, 1, 2)) < TimeSpan.Zero);
            // January 31 plus one month lands on February 28, because 2026 is not a leap year.
            Assert.Equal(new DateTime(2026, 2, 28), TimeHelper.AddDateTimeOfMonth(new DateTime(2026, 1, 31), 1));

            // Captured once; the helpers measure from the current time, so 3 days ago gives 3 and
            // 90 minutes ahead gives -90, and the window from -1 to +2 seconds allows for time
            // spent running.
            DateTime now = DateTime.Now;
            Assert.Equal(3, TimeHelper.DiffDateNewOfDay(now.AddDays(-3)));
            Assert.Equal(-90, TimeHelper.DiffDateNewOfMinute(now.AddMinutes(90)));
            Assert.InRange(DateTime.Parse(TimeHelper.GetDateTime()), now.AddSeconds(-1), now.AddSeconds(2));
        }

        [Fact]
        public void YearsAndMonths()
        {
            int year = DateTime.Now.Year;
            // Expects 61 years, running from 30 before to 30 after the current year.
            Assert.Equal(Enumerable.Range(year - 30, 61), JosnHelper.GetYear());
            Assert.Equal(Enumerable.Range(1, 12), JosnHelper.GetMonth());
        }
    }
}
