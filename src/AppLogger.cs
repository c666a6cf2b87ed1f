/*
 * Writes application and watchdog events as rows of the appevents table in the local SQLite
 * database, sends lifecycle pings to the LorroTraWS web service, and reads stored rows back as
 * DataSets for reports. Report is the entry point. It pings for four lifecycle events whatever the
 * settings, then writes a row on a new thread only when Enabled is true and every bit of the event
 * is set in ActiveEvents. Watchdog events skip that filter and are written on a task the caller
 * waits for. The static query methods build SQL where clauses from a DateInterval and event or
 * report choices, which AppLoggerParams holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Media;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


using Ovl = LorroTra.C.A1;
using XDateTimeUtils = LorroTra.X.DateTimeUtils;
using XJson = LorroTra.X.Json;
using XS = LorroTra.X.String;
using XSys = LorroTra.X.Sys;
using XUI = LorroTra.X.UI;


namespace LorroTra
{
    public class AppLogger
    {
        bool _Enabled;
        /// <summary>
        /// Master switch for database writes only; the lifecycle pings in Report are sent even
        /// while this is false.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        AppLoggerEventType _ActiveEvents;
        /// <summary>
        /// Json.NET writes this as enum names rather than numbers. Report stores an
        /// AppLoggerEventType only when all of its bits are set here.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public AppLoggerEventType ActiveEvents
        {
            get { return _ActiveEvents; }
            set { _ActiveEvents = value; }
        }

        AppLoggerEventType _PreviewEvents;
        /// <summary>
        /// Also serialized as enum names by Json.NET.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public AppLoggerEventType PreviewEvents
        {
            get { return _PreviewEvents; }
            set { _PreviewEvents = value; }
        }

        /// <summary>
        /// Starts disabled with no active events, so until both are set Report does nothing beyond
        /// the lifecycle pings.
        /// </summary>
        public AppLogger()
        {
            _Enabled = false;
            _ActiveEvents = AppLoggerEventType.None;
            _PreviewEvents = AppLoggerEventType.None;
        }

        public void Report(AppLoggerEventType type, string param, bool result = false)
        {
            // These four event types are pinged before the Enabled check, so they reach the web
            // service even when local logging is off.
            switch (type)
            {
                case AppLoggerEventType.StartApp:
                case AppLoggerEventType.CloseApp:
                case AppLoggerEventType.RunConfigurator:
                case AppLoggerEventType.RegisterApp:
                     PingThread(type);
                    break;
                default:
                    break;
            }


            if (!_Enabled)
                return;

            // Worked example: with ActiveEvents = Navigate | BlockUrl, Navigate & ActiveEvents
            // equals Navigate and the event is logged. An event whose bit is missing gives a
            // different value and is dropped.
            if ((type & _ActiveEvents) == type)
            {
                if (param != null)
                {
                    // The trimmed, lower-cased copy is used only for this check; the row stores
                    // param exactly as given.
                    string tmp = param.Trim().ToLower();
                    if (type == AppLoggerEventType.Navigate)
                    {
                        // Navigations to about:blank or to blob: addresses are never written,
                        // whatever the case or surrounding spaces.
                        if (tmp == "about:blank" || tmp.StartsWith("blob:"))
                            return;
                    }
                }

                // Report returns before the row is written.
                ReportToDatabaseThread(type.ToString(), param, result);
            }
        }

        /// <summary>
        /// Watchdog events pass only the Enabled check: there is no ActiveEvents filter and no
        /// ping.
        /// </summary>
        public void Report(WatchDogLoggerEventType type, string param, bool result = false)
        {
            if (!_Enabled)
                return;
            
            {
                ReportToDatabaseTask(type.ToString(), param, result);
            }
        }

        /// <summary>
        /// Runs the insert on a task and blocks until it ends, so the row is written, or has
        /// failed, by the time this returns.
        /// </summary>
        public void ReportToDatabaseTask(string type, string param, bool result = false)
        {
            Task task = new Task(() =>
            {

                // запись в БД данных о событии
                try
                {
                    SQLiteConnection conn = new SQLiteConnection(App.AppDBConnectionString);
                    conn.Open();

                    // Only the first 1000 characters of param are stored, so a 1500-character URL
                    // keeps characters 0 to 999. A null param is stored as an empty string.
                    string hash = "";
                    if (param != null)
                    {
                        if (param.Length > 1000)
                            hash = param.Substring(0, 1000);
                        else
                            hash = param;
                    }

                    // The insert runs in its own transaction. Leaving the using blocks disposes
                    // the transaction and the connection, so the row counts only after Commit.
                    using (conn)
                    using (IDbTransaction trans = conn.BeginTransaction())
                    {
                        SQLiteCommand cmd = conn.CreateCommand();
                        cmd.CommandText = String.Format("insert into {0} (Tstamp,EventType,Param,Result,Token,IsCfg) values (@Tstamp, @Type, @Param, @Result, @Token, @IsCfg)", "appevents");
                        // The time stamp is taken when the insert runs, not when the event was
                        // reported.
                        cmd.Parameters.AddWithValue("@Tstamp", XDateTimeUtils.DateTimeSQLite(DateTime.Now));
                        cmd.Parameters.AddWithValue("@Type", type);
                        cmd.Parameters.AddWithValue("@Param", hash);
                        cmd.Parameters.AddWithValue("@Result", result);
                        cmd.Parameters.AddWithValue("@Token", App.Token);
                        // IsCfg is stored as 1 or 0 from App.IsConfig.
                        cmd.Parameters.AddWithValue("@IsCfg", App.IsConfig ? 1 : 0);
                        cmd.ExecuteNonQuery();

                        trans.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure drops the event; nothing is rethrown or reported to the caller.
                    string info = ex.Message;
                }

            });
            // Start followed by Wait makes the caller block until the work inside the task has
            // finished.
            task.Start();
            task.Wait();
        }

        /// <summary>
        /// Synchronous ping. It passes the fields to ws.Ping as separate arguments, a smaller set
        /// than PingThreadMethod sends.
        /// </summary>
        public void PingTask(AppLoggerEventType type)
        {
            Task task = new Task(() =>
            {

                try
                {
                    LorroTraWS.LorroTraWebService ws = new LorroTraWS.LorroTraWebService();
                    ws.Ping(DateTime.Now, App.Type.ToString(), type.ToString(), App.MAC, App.License.SerialNumber, App.Token, Environment.UserName);
                }
                catch (Exception ex)
                {
                    string info = ex.Message;
                }

            });
            task.Start();
            task.Wait();
        }
        
        /// <summary>
        /// Packs the event into an AppLoggerThreadParam for the thread's single object argument.
        /// </summary>
        public void ReportToDatabaseThread(string type, string param, bool result = false)
        {
            AppLoggerThreadParam p = new AppLoggerThreadParam() { EventType = type, Param = param, Result = result };

            // Each event gets its own thread. Rows from quick successive reports may land in any
            // order, each stamped when its own thread ran.
            System.Threading.Thread thread = new System.Threading.Thread(ReportToDatabaseThreadMethod);
            thread.Start(p);
        }

        /// <summary>
        /// Thread body for ReportToDatabaseThread. A null argument, or one that is not an
        /// AppLoggerThreadParam, returns with nothing written. Apart from that it does the same
        /// insert as ReportToDatabaseTask.
        /// </summary>
        public void ReportToDatabaseThreadMethod(object obj)
        {
            if (obj == null)
                return;

            AppLoggerThreadParam tp = obj as AppLoggerThreadParam;
            if (tp == null)
                return;

            // запись в БД данных о событии
            try
            {
                SQLiteConnection conn = new SQLiteConnection(App.AppDBConnectionString);
                conn.Open();

                string hash = "";
                if (tp.Param != null)
                {
                    if (tp.Param.Length > 1000)
                        hash = tp.Param.Substring(0, 1000);
                    else
                        hash = tp.Param;
                }

                using (conn)
                using (IDbTransaction trans = conn.BeginTransaction())
                {
                    SQLiteCommand cmd = conn.CreateCommand();
                    cmd.CommandText = String.Format("insert into {0} (Tstamp,EventType,Param,Result,Token,IsCfg) values (@Tstamp, @Type, @Param, @Result, @Token, @IsCfg)", "appevents");
                    cmd.Parameters.AddWithValue("@Tstamp", XDateTimeUtils.DateTimeSQLite(DateTime.Now));
                    cmd.Parameters.AddWithValue("@Type", tp.EventType);
                    cmd.Parameters.AddWithValue("@Param", hash);
                    cmd.Parameters.AddWithValue("@Result", tp.Result);
                    cmd.Parameters.AddWithValue("@Token", App.Token);
                    cmd.Parameters.AddWithValue("@IsCfg", App.IsConfig ? 1 : 0);
                    cmd.ExecuteNonQuery();

                    trans.Commit();
                }
            }
            catch (Exception ex)
            {
                string info = ex.Message;
            }
        }

 
        public void PingThread(AppLoggerEventType type)
        {
            // The enum is boxed to an object for the thread start and unboxed in PingThreadMethod.
            Thread thread = new Thread(PingThreadMethod);
            thread.Start(type);
        }

        /// <summary>
        /// Sends one lifecycle ping to the web service on its own thread. Failures inside the try
        /// are dropped.
        /// </summary>
        public void PingThreadMethod(object obj)
        {
            if (obj == null)
                return;

            // The unboxing cast sits outside the try, so an argument of any other type throws
            // here.
            AppLoggerEventType p = (AppLoggerEventType)obj;
               
            try
            {
               
                LorroTraWS.LorroTraWebService ws = new LorroTraWS.LorroTraWebService();

                // Machine, user, licence and runtime details are gathered under fixed key names
                // into one dictionary for a single payload.
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Tstamp", DateTime.Now);
                dic.Add("Type", App.Type.ToString());
                dic.Add("EventType", p.ToString());
                dic.Add("MAC", App.MAC);
                dic.Add("SerialNumber", App.License.SerialNumber);
                dic.Add("Token", App.Token);
                dic.Add("UserName", Environment.UserName);
                dic.Add("OSVersion", Environment.OSVersion.ToString());
                dic.Add("OSLanguage", System.Globalization.CultureInfo.CurrentCulture.EnglishName);
                dic.Add("NetVersion", Environment.Version.ToString());
                dic.Add("AppMode", App.ConfigMode.ToString());
                dic.Add("Version", XSys.AppVersion());


                // The dictionary is serialized to a JSON string, passed through XS.Encrypt with
                // Ovl.Ping, and sent as one string through Ping2.
                string s = XJson.SerializeToString(dic);

                string sEncrypted = XS.Encrypt(s, Ovl.Ping);
                ws.Ping2(sEncrypted);
            }
            catch (Exception ex)
            {
                string info = ex.Message;
            }
        }

        /// <summary>
        /// Uses the application's own database; the overload below takes any connection string.
        /// </summary>
        public static DataSet GetAppEventsDataSet(DateInterval di, DateTime dtFrom, DateTime dtTo, List<AppLoggerEventType> items)
        {
            return GetAppEventsDataSet(App.AppDBConnectionString, di, dtFrom, dtTo, items);
        }

        /// <summary>The events query on the database the connection string opens.</summary>
        public static DataSet GetAppEventsDataSet(string connectionString, DateInterval di, DateTime dtFrom, DateTime dtTo, List<AppLoggerEventType> items)
        {
            // Today: rows dated today, no later than now. Day: rows dated on dtFrom, no later than
            // now. Days: rows from dtFrom to dtTo inclusive, compared by date only. Any other
            // interval leaves no date clause, so every date matches.
            string conditiondate = "";
            if (di == DateInterval.Today)
            {
                DateTime n = DateTime.Now;
                conditiondate = "where Tstamp <= datetime('now', 'localtime') and date(Tstamp) = date('now', 'localtime')";
            }
            else if (di == DateInterval.Day)
            {
                DateTime n = dtFrom;
                conditiondate = String.Format("where Tstamp <= datetime('now', 'localtime') and date(Tstamp) = '{0}'", n.ToString("yyyy-MM-dd"));
            }
            else if (di == DateInterval.Days)
            {
                DateTime d1 = dtFrom;
                DateTime d2 = dtTo;
                conditiondate = String.Format("where date(Tstamp) >= date('{0}') and date(Tstamp) <= date('{1}')", d1.ToString("yyyy-MM-dd"), d2.ToString("yyyy-MM-dd"));
            }

            string conditionevent = "";
            // Worked example: items [Navigate, BlockUrl] builds " eventtype = 'Navigate' or
            // eventtype = 'BlockUrl' or". Trimming the last three characters and adding brackets
            // gives " ( eventtype = 'Navigate' or eventtype = 'BlockUrl')". items must not be
            // null, or foreach throws.
            foreach (AppLoggerEventType t in items)
            {
                conditionevent += String.Format(" eventtype = '{0}' or", t);

            }
            if (!String.IsNullOrWhiteSpace(conditionevent))
            {
                // Removes the trailing " or" left by the loop.
                if (conditionevent.EndsWith("or"))
                    conditionevent = conditionevent.Substring(0, conditionevent.Length - 3);
                conditionevent = " (" + conditionevent + ")";
            }

            // An empty items list adds no event filter. Otherwise the filter either starts the
            // where clause or is joined to the date clause with "and".
            if (!String.IsNullOrWhiteSpace(conditionevent))
            {
                if (String.IsNullOrWhiteSpace(conditiondate))
                    conditiondate = "where " + conditionevent;
                else
                    conditiondate = conditiondate + " and " + conditionevent;
            }


            // If a row in appevents_addcontrols is linked to the event, its addcontrolparam
            // replaces param in the output. The columns are named as AppEventsReport's grid reads
            // them; security_id, the time stamp as text, bands the rows of one second together.
            string q = String.Format(@"select date(tstamp) as day, time(tstamp) as time, eventtype as event, ifnull((select addcontrolparam from appevents_addcontrols where appevents_addcontrols.appeventid = appevents.Id),param) as params, result, iscfg, cast(tstamp as text) as security_id from appevents {0} order by tstamp desc", conditiondate);

            // The connection is opened only for the Fill and closed afterwards. The single select
            // gives the returned DataSet one table, newest rows first.
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();

            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = conn;

            DataSet ds = new DataSet();

            SQLiteDataAdapter adapter = new SQLiteDataAdapter(q, conn);
            adapter.Fill(ds);


            // закроем соединение
            conn.Close();

            return ds;
        }

        /// <summary>
        /// Lists each URL once, with the day and time it was last blocked or visited. The choice
        /// between BlockUrl and Navigate rows comes from reportType.
        /// </summary>
        public static DataSet GetWebBrowserUrlsDataSet(DateInterval di, DateTime dtFrom, DateTime dtTo, WebBrowserReportType reportType)
        {
            string cmdid = "";

            // Each URL is listed once, with the day and time it was last blocked or visited.
            if (reportType == WebBrowserReportType.BlockedPages)
                cmdid = "where eventtype='BlockUrl' ";
            else if (reportType == WebBrowserReportType.Pages)
                cmdid = "where eventtype='Navigate' ";

            // The date clauses are appended straight after the event condition, so they start with
            // "and".
            if (di == DateInterval.Today)
            {
                DateTime n = DateTime.Now;
                cmdid += "and Tstamp <= datetime('now', 'localtime') and date(Tstamp) = date('now', 'localtime')";
            }
            else if (di == DateInterval.Day)
            {
                DateTime n = dtFrom;
                cmdid += String.Format(" and quote(Tstamp) <= quote(datetime('now', 'localtime')) and date(Tstamp) = '{0}' ", n.ToString("yyyy-MM-dd"));
            }
            else if (di == DateInterval.Days)
            {
                DateTime d1 = dtFrom;
                DateTime d2 = dtTo;
                cmdid += String.Format(" and date(Tstamp) >= date('{0}') and date(Tstamp) <= date('{1}') ", d1.ToString("yyyy-MM-dd"), d2.ToString("yyyy-MM-dd"));
            }

            // Grouping by param folds repeated visits to one URL into one row. Sorting by
            // max(tstamp) descending puts the most recently seen URL first.
            string q = String.Format(@"select date(max(tstamp)) as Day, time(max(tstamp)) as Time, param as URL from appevents {0} group by param order by max(tstamp) desc", cmdid);

            // Always reads the application's own database; there is no connection-string overload
            // for this report.
            SQLiteConnection conn = new SQLiteConnection(App.AppDBConnectionString);
            conn.Open();

            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = conn;

            DataSet ds = new DataSet();

            SQLiteDataAdapter adapter = new SQLiteDataAdapter(q, conn);
            adapter.Fill(ds);


            // закроем соединение
            conn.Close();

            return ds;

        }

    }

    /// <summary>
    /// Holds the filter choices for the two report queries: interval, date range, event list and
    /// browser report type.
    /// </summary>
    public class AppLoggerParams
    {
        DateInterval _Interval;
        public DateInterval Interval
        {
            get { return _Interval; }
            set { _Interval = value; }
        }

        DateTime _DateFrom;
        public DateTime DateFrom
        {
            get { return _DateFrom; }
            set { _DateFrom = value; }
        }

        DateTime _DateTo;
        public DateTime DateTo
        {
            get { return _DateTo; }
            set { _DateTo = value; }
        }

        List<AppLoggerEventType> _Events;
        public List<AppLoggerEventType> Events
        {
            // The getter never returns null: a missing list is replaced by an empty one on first
            // read, and that empty list means no event filter.
            get
            {
                if (_Events == null)
                    _Events = new List<AppLoggerEventType>();

                return _Events;
            }

            set
            {
                _Events = value;
            }
        }

        WebBrowserReportType _WebBrowserReportType;
        public WebBrowserReportType WebBrowserReportType
        {
            get { return _WebBrowserReportType; }
            set { _WebBrowserReportType = value; }
        }

        /// <summary>
        /// Defaults: every date (Allways), no event filter, the visited pages report. DateFrom and
        /// DateTo stay at default(DateTime).
        /// </summary>
        public AppLoggerParams()
        {
            _Interval = DateInterval.Allways;
            _Events = null;
            _WebBrowserReportType = WebBrowserReportType.Pages;
        }
    }
}
