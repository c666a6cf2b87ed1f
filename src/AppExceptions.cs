/*
 * Logs an exception or a message to the debug output, then stores it as a row in the errorlog
 * table of the application's SQLite database. Both ReportException overloads write the debug lines
 * themselves and pass the exception to ReportToDatabaseThread, which runs the insert on a new
 * thread so the caller does not wait for the database. ReportToDatabaseTask performs the same
 * insert but blocks until it finishes. Database failures in either path are caught inside the
 * worker.
 */
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace LorroTra
{
    public static class AppExceptions
    {
        /// <summary>
        /// Ecrit une erreur dans la console.
        /// </summary>
        public static void ReportException(System.Exception ex)
        {
            // Iinscrits dans la console l'erreur survenue.
            System.Diagnostics.Debug.WriteLine("Message");
            // A null exception still produces the header and separator lines; the database step
            // then ignores it.
            if (ex != null)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
                // Only the first inner exception's message is printed, not its stack trace or any
                // deeper inner exception.
                if (ex.InnerException != null)
                {
                    System.Diagnostics.Debug.WriteLine("Inner Exception");
                    System.Diagnostics.Debug.WriteLine(ex.InnerException.Message);
                }
            }
            System.Diagnostics.Debug.WriteLine("----------------------------------------------------------------------");

            // Enregistrement des erreurs dans la base.
            ReportToDatabaseThread(ex);
        }

        /// <summary>
        /// Ecrit une erreur dans la console.
        /// </summary>
        public static void ReportException(string message)
        {
            // Iinscrits dans la console l'erreur survenue.
            System.Diagnostics.Debug.WriteLine("Message");
            // Null, empty or whitespace-only messages print nothing between the header and
            // separator, yet are still passed on to the database step.
            if (!string.IsNullOrWhiteSpace(message))
            {
                System.Diagnostics.Debug.WriteLine(message);
            }
            System.Diagnostics.Debug.WriteLine("----------------------------------------------------------------------");

            // Enregistrement des erreurs dans la base.
            ReportToDatabaseThread(new System.Exception(message));
        }


        /// <summary>
        /// Runs the same insert as ReportToDatabaseThreadMethod on a task and waits, so the caller
        /// blocks until the row is committed or the error is caught; a null ex fails inside the try
        /// and nothing is stored.
        /// </summary>
        public static void ReportToDatabaseTask(System.Exception ex)
        {
            var t = new Task(() =>
            {
                try
                {
                    // create a new database connection:
                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(App.AppDBConnectionString))
                    {
                        // open the connection:
                        sqlite_conn.Open();
                        // Begin transaction
                        using (SQLiteTransaction tr = sqlite_conn.BeginTransaction())
                        {
                            // create a new SQL command:
                            using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                            {
                                // Let the SQLiteCommand object know our SQL-Query:
                                sqlite_cmd.CommandText = "INSERT INTO errorlog (errdate, errtext, errstack, errmachine, errconfig) VALUES (@errdate, @errtext, @errstack, @errmachine, @errconfig)";
                                sqlite_cmd.Parameters.AddWithValue("@errdate", LorroTra.X.DateTimeUtils.DateTimeSQLite(System.DateTime.Now));
                                // StackTrace is null for an exception that was never thrown, such
                                // as the one built by ReportException(string), so it is stored as
                                // an empty string.
                                sqlite_cmd.Parameters.AddWithValue("@errtext", (object)ex.Message ?? string.Empty);
                                sqlite_cmd.Parameters.AddWithValue("@errstack", (object)ex.StackTrace ?? string.Empty);
                                sqlite_cmd.Parameters.AddWithValue("@errmachine", (object)App.Token ?? string.Empty);
                                sqlite_cmd.Parameters.AddWithValue("@errconfig", App.IsConfig ? 1 : 0);
                                sqlite_cmd.ExecuteNonQuery();
                            }
                            tr.Commit(); // Commit transaction
                        }
                    }
                }
                catch (System.Exception e)
                {
                    string m = e.Message;
                }
            });
            t.Start();
            t.Wait();
        }

        /// <summary>
        /// Starts a dedicated thread for each report and returns at once; the exception object is
        /// passed as the thread's start argument.
        /// </summary>
        public static void ReportToDatabaseThread(System.Exception ex)
        {
            Thread obj = new Thread(ReportToDatabaseThreadMethod);
            obj.Start(ex);
        }

        public static void ReportToDatabaseThreadMethod(object obj)
        {
            // The start argument arrives as object, so anything null or not an Exception is
            // dropped without logging.
            if ((obj == null)) return;
            System.Exception ex = obj as System.Exception;
            if (ex == null) return;

            try
            {
                // create a new database connection:
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(App.AppDBConnectionString))
                {
                    // open the connection:
                    sqlite_conn.Open();
                    // Begin transaction
                    using (SQLiteTransaction tr = sqlite_conn.BeginTransaction())
                    {
                        // create a new SQL command:
                        using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                        {
                            // Let the SQLiteCommand object know our SQL-Query:
                            sqlite_cmd.CommandText = "INSERT INTO errorlog (errdate, errtext, errstack, errmachine, errconfig) VALUES (@errdate, @errtext, @errstack, @errmachine, @errconfig)";
                            sqlite_cmd.Parameters.AddWithValue("@errdate", LorroTra.X.DateTimeUtils.DateTimeSQLite(System.DateTime.Now));
                            sqlite_cmd.Parameters.AddWithValue("@errtext", (object)ex.Message ?? string.Empty);
                            sqlite_cmd.Parameters.AddWithValue("@errstack", (object)ex.StackTrace ?? string.Empty);
                            sqlite_cmd.Parameters.AddWithValue("@errmachine", (object)App.Token ?? string.Empty);
                            // errconfig is stored as 1 when App.IsConfig is true and 0 otherwise.
                            sqlite_cmd.Parameters.AddWithValue("@errconfig", App.IsConfig ? 1 : 0);
                            sqlite_cmd.ExecuteNonQuery();
                        }
                        // Commit only runs after the insert succeeds; if the insert throws, the
                        // transaction is disposed without commit and the row is not kept.
                        tr.Commit(); // Commit transaction
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any connection, SQL or commit error ends here, so a failure to log never
                // propagates from the worker thread.
                string m = e.Message;
            }
        }
    }
}
