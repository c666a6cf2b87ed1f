using System;

namespace LorroTra.X
{
    public static class DateTimeUtils
    {

        /// <summary>
        /// Compares only the time of day and ignores the date: 23:00 on one day compares greater
        /// than 01:00 on the next.
        /// </summary>
        public static int CompareTime(DateTime dt1, DateTime dt2)
        {
            if (dt1.TimeOfDay > dt2.TimeOfDay)
                return 1;
            else if (dt1.TimeOfDay < dt2.TimeOfDay)
                return -1;

            return 0;
        }

        /// <summary>
        /// SQLite's canonical YYYY-MM-DD HH:MM:SS form (e.g. "2024-03-05 09:07:02"), which its date
        /// and time functions read.
        /// </summary>
        public static string DateTimeSQLite(DateTime datetime)
        {
            return string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", datetime.Year, datetime.Month, datetime.Day,
                datetime.Hour, datetime.Minute, datetime.Second);
        }
    }
}
