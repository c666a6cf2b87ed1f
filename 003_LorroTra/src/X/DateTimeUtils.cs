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
        /// Fields are not zero-padded (e.g. "2024-3-5 9:7:2"), so the result is not in SQLite's
        /// canonical YYYY-MM-DD HH:MM:SS form.
        /// </summary>
        public static string DateTimeSQLite(DateTime datetime)
        {
            return string.Format("{0}-{1}-{2} {3}:{4}:{5}", datetime.Year, datetime.Month, datetime.Day,
                datetime.Hour, datetime.Minute, datetime.Second);
        }
    }
}
