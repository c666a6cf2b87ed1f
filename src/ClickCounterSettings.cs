/*
 * Records clicks as per-hour counters in the AppClickCounters SQLite table and builds report
 * datasets from them. A click is reported through ReportClickTask, which waits for the write, or
 * through ReportClickThread, which returns at once. Both do nothing unless Enabled is set, and
 * both run reportClickThread. That method opens its own connection and inserts or increments the
 * row for the current year, month, day and hour. GetClickCountersDataSet turns a DateInterval and
 * dates into a WHERE fragment with named parameters, reads the click total, then fills a dataset
 * for the requested report type. Errors during the write and in the queries are passed to
 * App.ReportException, and ClickCounerParams carries the same report inputs as properties.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Data.SQLite;
using System.Windows;

namespace LorroTra
{
    /// <summary>
    /// Chooses the date filter in GetClickCountersDataSet: Allways adds none, Today uses the
    /// current date, Day uses the date of dtFrom and Days the inclusive range from dtFrom to dtTo.
    /// </summary>
    public enum DateInterval
    {
        Allways,
        Today,
        Day,
        Days
    }

    /// <summary>
    /// Pairs the switch that gates click recording with the static code that writes and reads the
    /// counters.
    /// </summary>
    public class ClickCounterSettings
    {
        /// <summary>
        /// Backing field for Enabled; it is false by default, so no clicks are recorded until it is
        /// set.
        /// </summary>
        bool enabled;
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        #region ReportClick
        /// <summary>
        /// Runs the write on a new task and blocks until it finishes, so the caller continues only
        /// after the counter row is stored or the failure has been reported.
        /// </summary>
        public void ReportClickTask() 
        {
            if (!Enabled)
                return;
            Task reportClickTask = new Task(() => reportClickThread());
            reportClickTask.Start();
            reportClickTask.Wait();
        }

        /// <summary>
        /// Starts the write on a new thread and returns at once; calls in quick succession each
        /// open their own connection and transaction.
        /// </summary>
        public void ReportClickThread() 
        {
            if (!Enabled)
                return;
            ThreadStart reportClickThreadStart = new ThreadStart(reportClickThread);
            Thread thread = new Thread(reportClickThreadStart);
            thread.Start();
        }

        /// <summary>
        /// Adds one click to the row for the current hour. The method does not check Enabled
        /// itself; the two public wrappers do. Any exception, including a failed Open, is caught
        /// and passed to App.ReportException, so callers never see it.
        /// </summary>
        private void reportClickThread() 
        {
            try
            {
                SQLiteConnection dbConnection = new SQLiteConnection(App.AppDBConnectionString);
                dbConnection.Open();
                // The time is read once, so the lookup and the write use the same hour and date
                // even when the call runs across an hour boundary.
                DateTime dt = DateTime.Now;
                // DayOfWeek numbers Sunday as 0 through Saturday as 6, so a Wednesday is stored as
                // 3; the WeekDays report groups on this stored number.
                int dayOfWeak = (int)dt.DayOfWeek;
                // The count and the write run in one transaction so that the existence check and
                // the insert or update see the same state. The connection is closed after it.
                using (dbConnection)
                using (SQLiteTransaction transactionsec = dbConnection.BeginTransaction())
                {
                    // One command object serves both statements, and its parameters are cleared
                    // between them.
                    SQLiteCommand command = dbConnection.CreateCommand();
                    command.CommandText = @"SELECT Count(Ticks) 
                                    FROM  AppClickCounters 
                                    WHERE [Hour] = @hour AND Format(Year) = @year AND Format(Month) = @month AND Format(Day) = @day;";
                    // The lookup passes year, month and day as text to compare with the
                    // Format(...) expressions, while the insert and update below pass them as
                    // integers.
                    command.Parameters.AddWithValue("@hour", dt.Hour);
                    command.Parameters.AddWithValue("@year", dt.Year.ToString());
                    command.Parameters.AddWithValue("@month", dt.Month.ToString());
                    command.Parameters.AddWithValue("@day", dt.Day.ToString());
                    int count = 0;
                    // Count gives 0 when no row matches, which selects the insert branch.
                    count = Convert.ToInt32(command.ExecuteScalar());
                    // Without this the write would also carry the lookup's parameters, including a
                    // second @hour.
                    command.Parameters.Clear();
                    // When no row is found for this hour, a new one is created with one tick;
                    // otherwise the existing hour row is incremented by one.
                    if (count == 0)
                    {
                        // A new row starts at one tick and also stores the weekday, which the
                        // update never changes.
                        command.CommandText = @"INSERT INTO AppClickCounters
                                    ([Hour],[WeekDay],[Year],[Month],[Day],[Ticks])
                                    VALUES
                                    (@hour,@weekDay,@year,@month,@day,@ticks);";
                        command.Parameters.AddWithValue("@hour", dt.Hour);
                        command.Parameters.AddWithValue("@weekDay", dayOfWeak);
                        command.Parameters.AddWithValue("@year", dt.Year);
                        command.Parameters.AddWithValue("@month", dt.Month);
                        command.Parameters.AddWithValue("@day", dt.Day);
                        command.Parameters.AddWithValue("@ticks", 1);
                    }
                    else
                    { 
                        // Only Ticks changes; the WHERE matches the same hour row that the lookup
                        // counted.
                        command.CommandText = @"UPDATE AppClickCounters
                                                                    SET Ticks = Ticks + 1
                                                                    WHERE [Hour] = @hour AND [Year] = @year AND [Month] = @month AND [Day] = @day";
                        command.Parameters.AddWithValue("@hour", dt.Hour);
                        command.Parameters.AddWithValue("@year", dt.Year);
                        command.Parameters.AddWithValue("@month", dt.Month);
                        command.Parameters.AddWithValue("@day", dt.Day);
                    }
                    command.ExecuteNonQuery();
                    // Both statements take effect together only at this commit; an exception
                    // before it skips the commit, and the transaction is disposed uncommitted.
                    transactionsec.Commit();
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// Copies every name/value pair onto the command. One dictionary serves every query of a
        /// call; SQLite binds a named parameter to all of its occurrences, so the fragment repeated
        /// in the outer query and in the subqueries needs each name only once. With Allways the
        /// dictionary is empty and nothing is added.
        /// </summary>
        private static void AddParameters(SQLiteCommand command, Dictionary<string, object> parameters)
        {
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                command.Parameters.AddWithValue(parameter.Key, parameter.Value);
            }
        }

        /// <summary>
        /// Returns one table grouped by the chosen report type (the group as To_Group, its clicks as
        /// Counter; Hours as one row of hour columns) and sets totalClicks to the sum of the
        /// matching rows' ticks. Total returns null after computing the total; other failures
        /// return the dataset as filled so far.
        /// </summary>
        public static System.Data.DataSet GetClickCountersDataSet(DateInterval di,DateTime dtFrom,DateTime dtTo, ClickCounterReportType report_type, out int totalClicks)
        {
            // Filled by one of the report branches; it is returned empty when the total query
            // fails.
            System.Data.DataSet dataset = new System.Data.DataSet();

            SQLiteConnection dbConnection = new SQLiteConnection(App.AppDBConnectionString);
            // The connection is opened before the try, so a failure here reaches the caller
            // instead of App.ReportException; the finally below closes it on every return from the
            // try.
            dbConnection.Open();

            // Stays empty for Allways, so every query reads all rows. Each branch's fragment
            // starts with AND so that it can follow the WHERE 1 used by the queries.
            string whereIntervalCondition = "";
            Dictionary<string, object> intervalParameters = new Dictionary<string, object>();
            DateTime wicDateTime;
            if (di == DateInterval.Today)
            {
                // Read at call time, so the same Today request covers a different date after
                // midnight.
                wicDateTime = DateTime.Now;
                // Today filters on the current date, passed like Day's.
                whereIntervalCondition = @" AND (Year = @year) AND (Month = @month) AND (Day = @day) ";
                intervalParameters["@year"] = wicDateTime.Year;
                intervalParameters["@month"] = wicDateTime.Month;
                intervalParameters["@day"] = wicDateTime.Day;
            }
            else if (di == DateInterval.Day)
            {
                wicDateTime = dtFrom;
                whereIntervalCondition = @" AND (Year = @year) AND (Month = @month) AND (Day = @day) ";
                // Day takes only the date part of dtFrom.
                intervalParameters["@year"] = wicDateTime.Year;
                intervalParameters["@month"] = wicDateTime.Month;
                intervalParameters["@day"] = wicDateTime.Day;
            }
            else if (di == DateInterval.Days)
            {
                DateTime dtIntFrom = dtFrom;
                DateTime dtIntTo = dtTo;
                // Days compares the zero-padded yyyy-MM-dd text built from Year, Month and Day
                // against yyyy-MM-dd strings, so both ends are inclusive.
                whereIntervalCondition = @" AND (@dateFrom <= printf('%04d-%02d-%02d', Year, Month, Day)) AND (printf('%04d-%02d-%02d', Year, Month, Day) <= @dateTo) ";
                // Zero padding makes text order follow date order; for example, month 3 prints as
                // 03 and sorts before 10, which unpadded text would not.
                intervalParameters["@dateFrom"] = dtIntFrom.ToString("yyyy-MM-dd");
                intervalParameters["@dateTo"] = dtIntTo.ToString("yyyy-MM-dd");
            }

            // Set before the try, so the out value is 0 if the total query fails.
            totalClicks = 0;

            try
            {
                try
                {
                    // WHERE 1 is always true, which lets the fragment be appended or left empty.
                    // Total gives 0.0 rather than NULL when no rows match, so the conversion
                    // yields 0.
                    String sqlQuery = String.Format(@"SELECT Total(Ticks) FROM AppClickCounters WHERE 1 {0}", whereIntervalCondition);
                    SQLiteCommand command = new SQLiteCommand();
                    command.CommandText = sqlQuery;
                    command.Connection = dbConnection;
                    AddParameters(command, intervalParameters);
                    totalClicks = Convert.ToInt32(command.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    App.ReportException(ex);
                    return dataset;
                }
                // Each report branch returns from inside the try, so the finally closes the
                // connection after the dataset is filled.
                if (report_type == ClickCounterReportType.Days)
                {
                    try
                    {
                        // PercentTotal divides each group's sum by the click total of the same
                        // interval and truncates to an integer, e.g. 37 of 120 gives 30.
                        String sqlQuery = String.Format(@"SELECT printf('%04d-%02d-%02d', Year, Month, Day) as To_Group,
                                    sum(Ticks) as Counter,
                                    CAST((sum(Ticks) * 1.0 / (SELECT Total(Ticks) FROM AppClickCounters WHERE 1 {0})) * 100 as int) as PercentTotal
                                    FROM AppClickCounters 
                                    WHERE 1 {0}
                                    GROUP BY Year,Month,Day", whereIntervalCondition);
                        SQLiteCommand command = new SQLiteCommand();
                        command.Connection = dbConnection;
                        SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(sqlQuery, dbConnection);
                        AddParameters(dataAdapter.SelectCommand, intervalParameters);
                        // Gives one row per calendar day that has clicks; days without rows do not
                        // appear.
                        dataAdapter.Fill(dataset);
                        return dataset;
                    }
                    catch (Exception ex)
                    {
                        App.ReportException(ex);
                        return dataset;
                    }
                }
                else if (report_type == ClickCounterReportType.Hours)
                {
                    try
                    {
                        // AvgClicks divides the hour's sum by the number of distinct days that
                        // have a row for that hour within the interval; for example, 30 ticks
                        // spread over 4 days gives 7.5 before formatting. Nullif turns a zero day
                        // count into NULL instead of dividing by it.
                        String sqlQuery = String.Format(@" SELECT [Hour],
                                    sum(Ticks) as Total,
                                    CAST((sum(Ticks) * 1.0 / (SELECT Total(Ticks) FROM AppClickCounters WHERE 1 {0})) * 100 as int) as PercentTotal, 
                                    (Format(1.0*sum(Ticks) / Nullif((select Count(distinct daytime.Year || '-' || daytime.Month || '-' || daytime.Day)
                                                               FROM AppClickCounters daytime
                                                               WHERE daytime.[Hour] = AppClickCounters.[Hour] {0}),0),'0.00')) as AvgClicks
                                    FROM AppClickCounters 
                                    WHERE 1 {0}
                                    GROUP BY [Hour]", whereIntervalCondition);
                        SQLiteCommand command = new SQLiteCommand();
                        command.Connection = dbConnection;
                        command.CommandText = sqlQuery;
                        SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(sqlQuery, dbConnection);
                        AddParameters(dataAdapter.SelectCommand, intervalParameters);
                        dataAdapter.Fill(dataset);
                        // ClickCounterReport reads the hours as one row with a column per hour,
                        // "00" to "23", holding each hour's total.
                        System.Data.DataTable hours = new System.Data.DataTable();
                        // Every column defaults to 0, so hours with no rows read as 0 in the new
                        // row.
                        for (int h = 0; h < 24; h++) hours.Columns.Add(h.ToString("00"), typeof(long)).DefaultValue = 0L;
                        System.Data.DataRow hoursRow = hours.NewRow();
                        hours.Rows.Add(hoursRow);
                        foreach (System.Data.DataRow row in dataset.Tables[0].Rows)
                            hoursRow[Convert.ToInt32(row["Hour"])] = Convert.ToInt64(row["Total"]);
                        System.Data.DataSet hoursSet = new System.Data.DataSet();
                        hoursSet.Tables.Add(hours);
                        return hoursSet;
                    }
                    catch (Exception ex)
                    {
                        App.ReportException(ex);
                        return dataset;
                    }
                }
                else if (report_type == ClickCounterReportType.Months)
                {
                    try
                    {
                        // Groups by year and month, with To_Group as zero-padded year-month text.
                        // AvgClicks divides the month's clicks by the number of distinct days in
                        // that month that have rows inside the interval.
                        String sqlQuery = String.Format(@"SELECT printf('%04d-%02d', Year, Month) as To_Group, 
                                    sum(Ticks) as Counter,
                                    CAST((sum(Ticks) * 1.0 / (SELECT Total(Ticks) FROM AppClickCounters WHERE 1 {0})) * 100 as int) as PercentTotal, 
                                    (Format(1.0*sum(Ticks) / Nullif((select Count(distinct subMonths.Year || '-' || subMonths.Month || '-' || subMonths.Day)
                                                                FROM AppClickCounters subMonths
                                                                WHERE subMonths.Month = AppClickCounters.Month AND subMonths.Year = AppClickCounters.Year {0}),0),'0.00')) as AvgClicks
                                    FROM AppClickCounters 
                                    WHERE 1 {0}
                                    GROUP BY Year,Month", whereIntervalCondition);
                        SQLiteCommand command = new SQLiteCommand();
                        command.Connection = dbConnection;
                        SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(sqlQuery, dbConnection);
                        AddParameters(dataAdapter.SelectCommand, intervalParameters);
                        dataAdapter.Fill(dataset);
                        return dataset;
                    }
                    catch (Exception ex)
                    {
                        App.ReportException(ex);
                        return dataset;
                    }
                }
                else if (report_type == ClickCounterReportType.WeekDays)
                {
                    try
                    {
                        // To_Group is the stored weekday number, with 0 for Sunday as written by
                        // reportClickThread. AvgClicks divides by the number of distinct dates
                        // that fall on that weekday, giving the average per active day of that
                        // kind.
                        String sqlQuery = String.Format(@"SELECT [WeekDay] as To_Group,
                                    sum(Ticks) as Counter,
                                    CAST((sum(Ticks) * 1.0 / (SELECT Total(Ticks) FROM AppClickCounters WHERE 1 {0})) * 100 as int) as PercentTotal, 
                                    (Format(1.0 * sum(Ticks) / Nullif((select Count(distinct subWeekDays.Year || '-' || subWeekDays.Month || '-' || subWeekDays.Day)
                                                        FROM AppClickCounters subWeekDays
                                                        WHERE subWeekDays.[WeekDay] = AppClickCounters.[WeekDay] {0}),0),'0.00')) as AvgClicks
                                    FROM AppClickCounters 
                                    WHERE 1 {0}
                                    GROUP BY [WeekDay]", whereIntervalCondition);
                        SQLiteCommand command = new SQLiteCommand();
                        command.Connection = dbConnection;
                        SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(sqlQuery, dbConnection);
                        AddParameters(dataAdapter.SelectCommand, intervalParameters);
                        dataAdapter.Fill(dataset);
                        return dataset;
                    }
                    catch (Exception ex)
                    {
                        App.ReportException(ex);
                        return dataset;
                    }
                }
                else if (report_type == ClickCounterReportType.Total) 
                {
                    return null;
                }
            }
            finally
            {
                // Runs after every return inside the try, including the early ones from the catch
                // blocks.
                if (dbConnection != null)
                    dbConnection.Close();
            }
            // Reached only when report_type matches none of the branches above.
            return null;
        }
        #endregion

    }

    /// <summary>
    /// Carries the inputs of GetClickCountersDataSet as properties. With the defaults Allways and
    /// Total, that method would apply no date filter and return null after setting the total.
    /// </summary>
    public class ClickCounerParams
    {
        private DateInterval interval = DateInterval.Allways;
        public DateInterval Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        /// <summary>
        /// DateFrom and DateTo matter only for Day, which uses DateFrom alone, and for Days; the
        /// other intervals ignore them.
        /// </summary>
        private DateTime dateFrom;
        public DateTime DateFrom
        {
            get { return dateFrom; }
            set { dateFrom = value; }
        }

        private DateTime dateTo;
        public DateTime DateTo
        {
            get { return dateTo; }
            set { dateTo = value; }
        }

        ClickCounterReportType report_type = ClickCounterReportType.Total;
        public ClickCounterReportType ReportType
        {
            get { return report_type; }
            set { report_type = value; }
        }
    }
}
