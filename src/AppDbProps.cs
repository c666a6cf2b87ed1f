namespace LorroTra
{
    /// <summary>
    /// The SQL App.InitDatabase runs on every start: it makes the tables of the program's
    /// database that are not there yet.
    /// </summary>
    public static class AppDbProps
    {
        public const string Sql_CreateTableWebPages_255 = "CREATE TABLE IF NOT EXISTS WebPages (Id INTEGER PRIMARY KEY AUTOINCREMENT)";
        public const string Sql_CreateTableXlsSheets_257 = "CREATE TABLE IF NOT EXISTS XlsSheets (Id INTEGER PRIMARY KEY AUTOINCREMENT)";
        public const string Sql_CreateTableXlsTabs_258 = "CREATE TABLE IF NOT EXISTS XlsTabs (Id INTEGER PRIMARY KEY AUTOINCREMENT)";
        public const string Sql_CreateTableJobResponses_260 = "CREATE TABLE IF NOT EXISTS JobResponses (Id INTEGER PRIMARY KEY AUTOINCREMENT)";
        public const string Sql_CreateTableAppTask_261 = "CREATE TABLE IF NOT EXISTS AppTask (Id INTEGER PRIMARY KEY AUTOINCREMENT)";

        /// <summary>The events AppLogger writes, and the extra parameters its reports read beside them.</summary>
        public const string Sql_CreateTableAppEvents = "CREATE TABLE IF NOT EXISTS appevents (Id INTEGER PRIMARY KEY AUTOINCREMENT, Tstamp DATETIME, EventType TEXT, Param TEXT, Result INTEGER, Token TEXT, IsCfg INTEGER)";
        public const string Sql_CreateTableAppEventsAddControls = "CREATE TABLE IF NOT EXISTS appevents_addcontrols (Id INTEGER PRIMARY KEY AUTOINCREMENT, AppEventId INTEGER, AddControlParam TEXT)";
        /// <summary>The touches ClickCounterSettings counts, one row an hour.</summary>
        public const string Sql_CreateTableAppClickCounters = "CREATE TABLE IF NOT EXISTS AppClickCounters (Id INTEGER PRIMARY KEY AUTOINCREMENT, [Hour] INTEGER, [WeekDay] INTEGER, [Year] INTEGER, [Month] INTEGER, [Day] INTEGER, [Ticks] INTEGER)";
        /// <summary>The LAN and web commands LanConfigWatcher and MessageServer ran, each with its result.</summary>
        public const string Sql_CreateTableMessages = "CREATE TABLE IF NOT EXISTS messages (Id INTEGER PRIMARY KEY AUTOINCREMENT, Date DATETIME, MessageID TEXT, Command INTEGER, AfterExecutionAction INTEGER, IntParam INTEGER, BoolParam INTEGER, StringParam TEXT, Result INTEGER, AppToken TEXT)";
        /// <summary>The exceptions AppExceptions records, each with the machine's token and whether the configurator ran.</summary>
        public const string Sql_CreateTableErrorLog = "CREATE TABLE IF NOT EXISTS errorlog (Id INTEGER PRIMARY KEY AUTOINCREMENT, errdate DATETIME, errtext TEXT, errstack TEXT, errmachine TEXT, errconfig INTEGER)";
    }
}
