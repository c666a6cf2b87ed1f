/*
 * Maps a DateTime onto the program's own DaysOfWeek and HoursOfDay enums, with one switch case per
 * value. Each method returns the matching member, or None for input outside the covered range.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class DateTimeExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DaysOfWeek GetDaysOfWeek(this DateTime dt)
        {
            // All seven System.DayOfWeek values have a case, listed in no calendar order; the
            // order has no effect because every case returns.
            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Sunday: { return DaysOfWeek.Sunday; }
                case DayOfWeek.Friday: { return DaysOfWeek.Friday; }
                case DayOfWeek.Monday: { return DaysOfWeek.Monday; }
                case DayOfWeek.Saturday: { return DaysOfWeek.Saturday; }
                case DayOfWeek.Thursday: { return DaysOfWeek.Thursday; }
                case DayOfWeek.Tuesday: { return DaysOfWeek.Tuesday; }
                case DayOfWeek.Wednesday: { return DaysOfWeek.Wednesday; }
                // Reached only when DayOfWeek holds a value outside Sunday to Saturday, which a
                // DateTime's own DayOfWeek never does.
                default: { return DaysOfWeek.None; }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HoursOfDay GetHoursOfDay(this DateTime dt)
        {
            // A DateTime's Hour is always 0 to 23, so every real date lands in a case: 14:30 gives
            // Hour14, and midnight gives Hour0.
            switch (dt.Hour)
            {
                case 0: { return HoursOfDay.Hour0; }
                case 1: { return HoursOfDay.Hour1; }
                case 2: { return HoursOfDay.Hour2; }
                case 3: { return HoursOfDay.Hour3; }
                case 4: { return HoursOfDay.Hour4; }
                case 5: { return HoursOfDay.Hour5; }
                case 6: { return HoursOfDay.Hour6; }
                case 7: { return HoursOfDay.Hour7; }
                case 8: { return HoursOfDay.Hour8; }
                case 9: { return HoursOfDay.Hour9; }
                case 10: { return HoursOfDay.Hour10; }
                case 11: { return HoursOfDay.Hour11; }
                case 12: { return HoursOfDay.Hour12; }
                case 13: { return HoursOfDay.Hour13; }
                case 14: { return HoursOfDay.Hour14; }
                case 15: { return HoursOfDay.Hour15; }
                case 16: { return HoursOfDay.Hour16; }
                case 17: { return HoursOfDay.Hour17; }
                case 18: { return HoursOfDay.Hour18; }
                case 19: { return HoursOfDay.Hour19; }
                case 20: { return HoursOfDay.Hour20; }
                case 21: { return HoursOfDay.Hour21; }
                case 22: { return HoursOfDay.Hour22; }
                case 23: { return HoursOfDay.Hour23; }
                // Unreachable for any DateTime, since Hour never leaves 0 to 23.
                default: { return HoursOfDay.None; }
            }
        }
    }
}
