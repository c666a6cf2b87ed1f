using System;
using Xunit;

namespace LorroTra.Tests
{
    /// <summary>
    /// The player's schedule. PlayerControl (a WPF UserControl) asks PlayerSchedule.VerifyDate
    /// every second whether to play; that runs here. The events (PlayerEvent holds a Background,
    /// a WPF type) do not load under Mono: their order is followed in code.
    /// </summary>
    public class PlayerTests
    {
        // 2024-01-01 is a Monday.
        static readonly DateTime Monday = new DateTime(2024, 1, 1);

        [Fact]
        public void ADefaultSchedulePlaysAtAnyTime()
        {
            // Its dates (now) are there but not enabled; no day or hour is chosen.
            var schedule = new PlayerSchedule();
            Assert.True(schedule.VerifyDate(new DateTime(2001, 6, 3, 3, 0, 0)));
        }

        [Theory]
        [InlineData(-1, false)]
        [InlineData(0, true)]
        [InlineData(120, true)]
        [InlineData(121, false)]
        public void ScheduleKeepsToItsDatesBoundsIncluded(int minutesAfterStart, bool plays)
        {
            var schedule = new PlayerSchedule
            {
                StartDateEnabled = true, StartDate = Monday.AddHours(10),
                EndDateEnabled = true, EndDate = Monday.AddHours(12)
            };
            Assert.Equal(plays, schedule.VerifyDate(Monday.AddHours(10).AddMinutes(minutesAfterStart)));
        }

        [Theory]
        [InlineData(0, 8, 30, true)]    // Monday 8:30
        [InlineData(1, 8, 30, false)]   // Tuesday: not a chosen day
        [InlineData(0, 10, 0, false)]   // Monday 10:00: not a chosen hour
        public void ScheduleKeepsToItsDaysAndHours(int daysAfterMonday, int hour, int minute, bool plays)
        {
            var schedule = new PlayerSchedule
            {
                DaysOfWeek = DaysOfWeek.Monday | DaysOfWeek.Friday,
                HoursOfDay = HoursOfDay.Hour8 | HoursOfDay.Hour9
            };
            Assert.Equal(plays, schedule.VerifyDate(Monday.AddDays(daysAfterMonday).AddHours(hour).AddMinutes(minute)));
        }
    }
}
