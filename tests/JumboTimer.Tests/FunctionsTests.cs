using System;
using JumboTimer;
using Xunit;

namespace JumboTimer.Tests
{
    // The rules in Functions that load no WPF type, so they run on any machine.
    public class FunctionsTests
    {
        [Theory]
        [InlineData(2, 5, 0, 0, "2 days")]
        [InlineData(1, 0, 0, 0, "1 day")]
        [InlineData(0, 1, 5, 30, "1 hour, 5 minutes")]
        [InlineData(0, 2, 0, 0, "2 hours")]
        [InlineData(0, 0, 5, 3, "5 minutes and 3 seconds")]
        [InlineData(0, 0, 1, 0, "1 minute")]
        [InlineData(0, 0, 0, 1, "1 second")]
        [InlineData(0, 0, 0, 0, "0 seconds")]
        public void TimeSpanIsWorded(int days, int hours, int minutes, int seconds, string expected)
        {
            Assert.Equal(expected, Functions.DateTimeStringFromTimeSpan(new TimeSpan(days, hours, minutes, seconds)));
        }

        [Fact]
        public void RepeatStepsToTheNextDateThatIsNotPast()
        {
            DateTime now = DateTime.Now;
            DateTime future = now.AddHours(1);
            DateTime lastFriday = now.Date.AddDays(-14 - ((int)now.DayOfWeek + 2) % 7).AddHours(9);
            try
            {
                WindowManager.Repeat = RepeatMode.Daily;
                Assert.Equal(future, Functions.NextValidDateTime(future));
                DateTime daily = Functions.NextValidDateTime(now.AddDays(-3).AddMinutes(1));
                Assert.True(daily >= now && daily < now.AddDays(1));

                WindowManager.Repeat = RepeatMode.Workdays;
                DateTime workday = Functions.NextValidDateTime(lastFriday);
                Assert.True(workday >= now && workday < now.AddDays(4));
                Assert.NotEqual(DayOfWeek.Saturday, workday.DayOfWeek);
                Assert.NotEqual(DayOfWeek.Sunday, workday.DayOfWeek);
                Assert.Equal(9, workday.Hour);

                WindowManager.Repeat = RepeatMode.Weekly;
                DateTime weekly = Functions.NextValidDateTime(lastFriday);
                Assert.Equal(DayOfWeek.Friday, weekly.DayOfWeek);
                Assert.True(weekly >= now && weekly < now.AddDays(7));

                // 31 January steps to 28 February and keeps the 28th from then on.
                WindowManager.Repeat = RepeatMode.Monthly;
                DateTime monthly = Functions.NextValidDateTime(new DateTime(2023, 1, 31, 12, 0, 0));
                Assert.Equal(28, monthly.Day);
                Assert.True(monthly >= now && monthly < now.AddMonths(1));

                WindowManager.Repeat = RepeatMode.Yearly;
                DateTime yearly = Functions.NextValidDateTime(new DateTime(2020, 3, 1));
                Assert.Equal(new DateTime(now.Year + 1 - (now < new DateTime(now.Year, 3, 1) ? 1 : 0), 3, 1), yearly);
            }
            finally
            {
                WindowManager.Repeat = RepeatMode.Daily;
            }
        }

        [Fact]
        public void SecondsTickAtMostOncePerClockSecond()
        {
            // Starts early in a second that is not the zeroth, so both calls fall in it.
            while (DateTime.Now.Millisecond > 500 || DateTime.Now.Second == 0)
                System.Threading.Thread.Sleep(10);

            // With an interval of one, every new second is a tick.
            Assert.True(Functions.TickSeconds(1));
            Assert.False(Functions.TickSeconds(1));

            // With an interval of two, every second new second is a tick, wherever in the minute.
            int ticks = 0;
            for (int i = 0; i < 4; i++)
            {
                int second = DateTime.Now.Second;
                while (DateTime.Now.Second == second)
                    System.Threading.Thread.Sleep(10);
                if (Functions.TickSeconds(2))
                    ticks++;
            }
            Assert.Equal(2, ticks);
        }
    }
}
