using System;

namespace LorroTra
{
    /// <summary>
    /// The hours of a day as flags, so a schedule can hold several.
    /// </summary>
    [Flags]
    public enum HoursOfDay
    {
        None = 0,
        Hour0 = 1 << 0,
        Hour1 = 1 << 1,
        Hour2 = 1 << 2,
        Hour3 = 1 << 3,
        Hour4 = 1 << 4,
        Hour5 = 1 << 5,
        Hour6 = 1 << 6,
        Hour7 = 1 << 7,
        Hour8 = 1 << 8,
        Hour9 = 1 << 9,
        Hour10 = 1 << 10,
        Hour11 = 1 << 11,
        Hour12 = 1 << 12,
        Hour13 = 1 << 13,
        Hour14 = 1 << 14,
        Hour15 = 1 << 15,
        Hour16 = 1 << 16,
        Hour17 = 1 << 17,
        Hour18 = 1 << 18,
        Hour19 = 1 << 19,
        Hour20 = 1 << 20,
        Hour21 = 1 << 21,
        Hour22 = 1 << 22,
        Hour23 = 1 << 23
    }
}
