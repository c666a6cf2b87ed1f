/*
 * Polls a management web service on a background timer and carries out the commands it returns for
 * this application. Each tick, ServerTimerEvent sends an encrypted credential set, decrypts the
 * reply and passes each message by its command to a helper; UI-bound work goes through the WPF
 * dispatcher. The Send helpers each build their own client and credentials, post their payload
 * back under the command's MessageID, and turn a null or failed reply into false. Every handled
 * command then gets a row in the local SQLite messages table through SendMessageConfirmation,
 * whatever the outcome. Between helpers, no state passes except the static App members they read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;
using System.Windows.Threading;
using Json = LorroTra.X.Json;
using System.IO;
using LorroTra.WebConfigWS;

namespace LorroTra
{
    /// <summary>
    /// Polls the management service every 5 seconds, runs each command it returns and records each
    /// outcome in the local messages table.
    /// </summary>
    internal class MessageServer
    {
        /// <summary>
        /// Created and started in the constructor, stopped and restarted around each poll by
        /// ServerTimerEvent, and disposed by Stop; it is the class's only field.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// Polling begins as soon as the object is built, and the first poll runs one interval,
        /// 5000 ms, after construction. Without a SynchronizingObject, Elapsed is raised on a
        /// thread-pool thread, which is why the handler marshals UI work through the dispatcher.
        /// </summary>
        public MessageServer()
        {
            this.timer = new System.Timers.Timer();
            timer.Interval = 5000;
            timer.Elapsed += ServerTimerEvent;
            timer.Start();
        }

        /// <summary>
        /// Ends the polling for good: a poll under way can no longer restart the disposed timer.
        /// </summary>
        public void Stop()
        {
            this.timer.Dispose();
        }

        /// <summary>
        /// Runs one poll. It calls the service only when web configuration is enabled and a server
        /// URL is set; otherwise it just restarts the timer. Because the setting is checked again
        /// on every tick, turning it on later takes effect at a following tick without recreating
        /// the server.
        /// </summary>
        private void ServerTimerEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer is stopped for the whole poll and restarted at the end, so a slow service
            // call never overlaps the next tick; any exception is caught below, so the restart is
            // always reached.
            this.timer.Stop();
            if (App.UserSettings.WebConfig.Enabled && !X.String.IsEmpty(App.UserSettings.WebConfig.ServerUrl))
            {
                // A fresh client is built for each poll and pointed at the URL from settings;
                // every Send helper below builds its own client the same way.
                WebConfigWS.WebConfigClient webConfigClient = new WebConfigWS.WebConfigClient();
                webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;
                try
                {
                    // All eight credential fields are read from the static App state at call time,
                    // so a changed login or setting is used from the next request on.
                    WebConfigParam wcp = new WebConfigParam();
                    wcp.CustomerID = App.UserSettings.WebConfig.CustomerID;
                    wcp.Login = App.WebConfigLogin.WebConfigUser.Login;
                    wcp.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                    wcp.Password = App.WebConfigLogin.WebConfigUser.Password;
                    wcp.System_MAC = LorroTra.X.Sys.MAC;
                    wcp.AppToken = App.Token;
                    wcp.AppID = (int)App.Type;
                    wcp.SerialNumber = App.License.SerialNumber;

                    // Every request carries the same credential set, serialized and encrypted with
                    // WEB_PARAM_PASSWORD; replies are decrypted with WEB_RESULT_PASSWORD.
                    string sMessage = webConfigClient.GetKioskMessage(Json.SecureSerializeToString(wcp, WebConfigConst.WEB_PARAM_PASSWORD));
                    // A null return is handled below; an exception from decryption or parsing
                    // lands in the catch and ends this poll.
                    WebConfigResult webConfigResult = Json.SecureDeserializeFromString<WebConfigResult>(sMessage, WebConfigConst.WEB_RESULT_PASSWORD);

                    // A null result or Result == false means no commands are run this tick.
                    if (webConfigResult != null && webConfigResult.Result)
                    {
                        // Shared by all cases and written inside the dispatcher lambdas; this
                        // works because Dispatcher.Invoke runs each lambda to completion before
                        // the loop moves to the next message.
                        bool result = false;
                        // Messages are handled one at a time in list order. Any exception that
                        // reaches this level ends the loop, so the remaining messages of that poll
                        // are skipped.
                        foreach (WebConfigMessage wcm in webConfigResult.Messages)
                        {
                            // A command not listed here matches no case, so it gets no action and
                            // no confirmation row.
                            switch (wcm.Command)
                            {
                                case WebConfigCommand.SendSettings:
                                case WebConfigCommand.SendSettingsWithUserFiles:
                                    // Runs directly on the timer thread, unlike the cases below;
                                    // the poll's reply is passed on for use by the user-file
                                    // upload.
                                    result = SendMessage(wcm, webConfigResult);

                                    SendMessageConfirmation(wcm, result);
                                    break;
                                case WebConfigCommand.UpdateSettings:
                                case WebConfigCommand.UpdateSettingsWithUserFiles:
                                    // Settings work runs on the UI thread; the confirmation is
                                    // recorded before RestartApp, so the outcome is in the
                                    // database even though the app restarts right after.
                                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                                        {
                                            result = UpdateSettings(wcm, webConfigResult);
                                            SendMessageConfirmation(wcm, result);

                                            App.RestartApp();
                                        }));
                                    break;
                                case WebConfigCommand.SendScreenCapture:
                                    // The screenshot captures App.MainWindow, so it must run on
                                    // the UI thread.
                                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                                    {
                                        result = SendKioskScreenShot(wcm);
                                        SendMessageConfirmation(wcm, result);
                                    }));
                                    break;
                                // Report commands also run their query and their send on the UI
                                // thread, which stays busy until the service replies; the timer
                                // thread waits in Invoke meanwhile.
                                case WebConfigCommand.SendAppEvents:
                                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                                    {
                                        result = SendLog(wcm);
                                        SendMessageConfirmation(wcm, result);
                                    }));
                                    break;
                                case WebConfigCommand.SendClickCounter:
                                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                                    {
                                        result = SendClickCounter(wcm);
                                        SendMessageConfirmation(wcm, result);
                                    }));
                                    break;
                                case WebConfigCommand.SendWebBrowserReport:
                                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                                    {
                                        result = SendWebBrowserUrls(wcm);
                                        SendMessageConfirmation(wcm, result);
                                    }));
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A reported exception ends only this poll; polling resumes with the restart
                    // below.
                    App.ReportException(ex);
                }
            }
            this.timer.Start();
        }


        /// <summary>
        /// Answers a SendSettings or SendSettingsWithUserFiles command by posting the encrypted
        /// settings, plus the zipped user files for the second kind, under the same MessageID. It
        /// returns true only for a non-null decrypted reply with Result set. An upload failure, a
        /// failed reply or any outer exception gives false, which the caller records.
        /// </summary>
        private bool SendMessage(WebConfigMessage message, WebConfigResult webConfigResult)
        {
            WebConfigWS.WebConfigClient webConfigClient = new WebConfigWS.WebConfigClient();
            webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam wcp = new WebConfigParam();
                wcp.CustomerID = App.UserSettings.WebConfig.CustomerID;
                wcp.Login = App.WebConfigLogin.WebConfigUser.Login;
                wcp.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wcp.Password = App.WebConfigLogin.WebConfigUser.Password;
                wcp.System_MAC = LorroTra.X.Sys.MAC;
                wcp.AppToken = App.Token;
                wcp.AppID = (int)App.Type;
                wcp.SerialNumber = App.License.SerialNumber;

                // Message.Date is the send time; the confirmation row later stores the command's
                // own Date instead.
                wcp.Message.Command = message.Command;
                wcp.Message.Date = DateTime.Now;
                wcp.Message.MessageID = message.MessageID;
                // Every SendSettings reply carries the current settings, encrypted with
                // WEB_SETTINGS_PASSWORD.
                wcp.Message.StringParam = X.Json.SecureSerializeToString(App.Settings, WebConfigConst.WEB_SETTINGS_PASSWORD);

                // With the user files they are zipped and uploaded first; a failed upload
                // returns false before the message is sent, while an exception here is only
                // reported and the message is still sent.
                if (message.Command == WebConfigCommand.SendSettingsWithUserFiles)
                {
                    try
                    {
                        // The archive is built entirely in memory and uploaded as a byte array, so
                        // no temporary file is written.
                        MemoryStream ms = new MemoryStream();

                        // Paths come from App.Settings.GetUserFiles, and entries whose file no
                        // longer exists are skipped.
                        List<string> webBrowserUrls = App.Settings.GetUserFiles();

                        using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                        {
                            foreach (string path in webBrowserUrls)
                            {
                                if (File.Exists(path))
                                {
                                    // Lower-casing before the root is stripped makes the match
                                    // ignore case, but it also makes the folder names inside the
                                    // archive lower case; the original path is still used to read
                                    // the file.
                                    string path2 = path.ToLower().Replace(AppProps.BackSlash, AppProps.Slash);
                                    // Each entry goes into its folder relative to the root
                                    // (where ImportSettingsFromWebKioskDialog extracts), e.g.
                                    // "c:\app\user\a.png" with root "C:\App" goes into "user".
                                    // Paths not under the root keep their full directory.
                                    zip.AddFile(path, System.IO.Path.GetDirectoryName(path2.Replace(App.Folders.Root.ToLower().Replace(AppProps.BackSlash, AppProps.Slash) + AppProps.Slash, "")));
                                }
                            }
                            // Save writes the whole archive into ms and leaves the stream position
                            // at its end.
                            zip.Save(ms);
                        }
                        // The stream must be rewound after Save before it is used; ToArray copies
                        // the whole buffer whatever the position.
                        if (ms.CanSeek)
                            ms.Seek(0, SeekOrigin.Begin);

                        // The blob holds only the uploaded file name, "<MessageID>.zip", not the
                        // data.
                        wcp.Message.Blob = message.MessageID + ".zip";

                        // A false return skips the reply to the service for this message, and the
                        // caller records the command with result 0.
                        if (!WebConfigMethods.SendToFtpFromKiosk(message.MessageID + ".zip", ms.ToArray(), webConfigResult))
                            return false;
                    }
                    catch (Exception ex)
                    {
                        App.ReportException(ex);
                    }
                }

                // On the normal path this is sent only after the zip upload has reported success,
                // so the Blob name the service receives refers to an uploaded file.
                string sMessage = webConfigClient.SendMessageForWebConfig(Json.SecureSerializeToString(wcp, WebConfigConst.WEB_PARAM_PASSWORD));
                WebConfigResult webConfigResult2 = Json.SecureDeserializeFromString<WebConfigResult>(sMessage, WebConfigConst.WEB_RESULT_PASSWORD);

                if (webConfigResult2 == null || !webConfigResult2.Result)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Hands the whole update to App.UpdateSettingsFromWeb together with the poll's reply. The
        /// caller runs it inside Dispatcher.Invoke and calls App.RestartApp afterwards, whatever
        /// the result.
        /// </summary>
        private bool UpdateSettings(WebConfigMessage message, WebConfigResult webConfigResult)
        {
            return App.UpdateSettingsFromWeb(message, webConfigResult);
        }


        /// <summary>
        /// Records the command and its result in the local messages table. It blocks until the
        /// insert finishes, and insert errors are swallowed, so a failed record never stops command
        /// processing.
        /// </summary>
        private void SendMessageConfirmation(WebConfigMessage message, bool result)
        {
            Task t = null;

            // The insert runs as a thread-pool task while the caller blocks on Wait. Called from a
            // dispatcher lambda, this keeps the UI thread blocked until the row is written.
            // Exceptions are caught inside the task, so Wait does not rethrow them.
            t = new Task(delegate
            {
                try
                {
                    // A new connection is opened from App.AppDBConnectionString for each
                    // confirmation; this class keeps none between calls.
                    SQLiteConnection dbConnectionSQLite = new SQLiteConnection(App.AppDBConnectionString);
                    dbConnectionSQLite.Open();
                    using (dbConnectionSQLite)
                    using (SQLiteTransaction transaction = dbConnectionSQLite.BeginTransaction())
                    {
                        SQLiteCommand commandSQLite = dbConnectionSQLite.CreateCommand();
                        // The numeric fields and the date are formatted into the SQL text;
                        // MessageID, StringParam and AppToken are bound as parameters.
                        commandSQLite.CommandText = string.Format
							(
                                "INSERT INTO [messages] (Date, MessageID, Command, AfterExecutionAction, IntParam, BoolParam, StringParam, Result, AppToken) values('{0}', @MessageID, {1}, {2}, {3}, {4}, @StringParam, {5}, @AppToken)", 
                                X.DateTimeUtils.DateTimeSQLite(message.Date),
                                (int)(message.Command),
                                (int)(message.AfterExecutionAction),
								message.IntParam,
                                message.BoolParam ? 1 : 0,
								result ? 1 : 0);
                        // The row stores the fields of the incoming command, not the reply that
                        // was sent: for SendAppEvents, StringParam is the request's filter JSON,
                        // not the report.
                        commandSQLite.Parameters.AddWithValue("@MessageID", message.MessageID);
                        // A null StringParam is stored as "". Values longer than 1024 characters
                        // are cut to their first 1023.
                        commandSQLite.Parameters.AddWithValue("@StringParam", message.StringParam == null? "" : message.StringParam.Length > 1024 ? message.StringParam.Substring(0, 1023) : message.StringParam);
                        commandSQLite.Parameters.AddWithValue("@AppToken", LorroTra.App.Token);
                        commandSQLite.ExecuteNonQuery();
                        // The single insert is committed explicitly; disposing an uncommitted
                        // transaction at the end of the using block would roll it back.
                        transaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    string test = ex.Message;
                }
            });
            t.Start();
            t.Wait();
        }
        
        
        /// <summary>
        /// Answers SendScreenCapture by sending the capture string in Blob. It must run on the UI
        /// thread, which the caller arranges. It returns true only for a non-null reply with Result
        /// set, and reports any exception and returns false.
        /// </summary>
        private bool SendKioskScreenShot(WebConfigMessage message)
        {
            WebConfigWS.WebConfigClient webConfigClient = new WebConfigWS.WebConfigClient();
            webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;

            try
            {
                WebConfigParam wcp = new WebConfigParam();
                wcp.CustomerID = App.UserSettings.WebConfig.CustomerID;
                wcp.Login = App.WebConfigLogin.WebConfigUser.Login;
                wcp.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wcp.Password = App.WebConfigLogin.WebConfigUser.Password;
				wcp.System_MAC = LorroTra.X.Sys.MAC;
                wcp.AppToken = App.Token;
                wcp.AppID = (int)App.Type;
                wcp.SerialNumber = App.License.SerialNumber;

                wcp.Message.Command = message.Command;
                wcp.Message.Date = DateTime.Now;
                wcp.Message.MessageID = message.MessageID;
                // StringParam is set to an empty string because the capture travels in Blob.
                wcp.Message.StringParam = "";
                // IntParam from the command is passed to the capture routine together with the
                // window.
                wcp.Message.Blob = LorroTra.X.Imaging.GetWindowScreenCaptureAsString(App.MainWindow, message.IntParam);

                string sMessage = webConfigClient.SendMessageForWebConfig(Json.SecureSerializeToString(wcp, WebConfigConst.WEB_PARAM_PASSWORD));
                WebConfigResult webConfigResult = Json.SecureDeserializeFromString<WebConfigResult>(sMessage, WebConfigConst.WEB_RESULT_PASSWORD);

                if (webConfigResult == null || !webConfigResult.Result)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Answers SendAppEvents. It reads the filter from the command's StringParam, asks
        /// AppLogger for the events of that interval, date range and event set, and returns the
        /// data set as JSON. A null or failed reply gives false, which the caller records as result
        /// 0.
        /// </summary>
        private bool SendLog(WebConfigMessage message)
        {
            WebConfigWS.WebConfigClient webConfigClient = new WebConfigWS.WebConfigClient();
            webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam wcp = new WebConfigParam();
                wcp.CustomerID = App.UserSettings.WebConfig.CustomerID;
                wcp.Login = App.WebConfigLogin.WebConfigUser.Login;
                wcp.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wcp.Password = App.WebConfigLogin.WebConfigUser.Password;
				wcp.System_MAC = LorroTra.X.Sys.MAC;
                wcp.AppToken = App.Token;
                wcp.AppID = (int)App.Type;
                wcp.SerialNumber = App.License.SerialNumber;

                wcp.Message.Command = message.Command;
                wcp.Message.Date = DateTime.Now;
                wcp.Message.MessageID = message.MessageID;

                // StringParam must hold JSON for AppLoggerParams; invalid JSON makes the method
                // report the exception and return false.
                AppLoggerParams parameters = X.Json.DeserializeFromString<AppLoggerParams>(message.StringParam);
                // The outgoing StringParam is replaced by the serialized report, so the request's
                // parameters are not echoed back.
                wcp.Message.StringParam = X.Json.SerializeToString(AppLogger.GetAppEventsDataSet(
                    parameters.Interval, 
                    parameters.DateFrom, 
                    parameters.DateTo, 
                    parameters.Events));

                string sMessage = webConfigClient.SendMessageForWebConfig(Json.SecureSerializeToString(wcp, WebConfigConst.WEB_PARAM_PASSWORD));
                WebConfigResult webConfigResult = Json.SecureDeserializeFromString<WebConfigResult>(sMessage, WebConfigConst.WEB_RESULT_PASSWORD);

                if (webConfigResult == null || !webConfigResult.Result)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }
        
        /// <summary>
        /// Answers SendClickCounter. It filters by the interval, dates and report type taken from
        /// the command's JSON, sends the click-counter data set in StringParam and the maximum
        /// count in IntParam, and returns false on any exception or unsuccessful reply.
        /// </summary>
        private bool SendClickCounter(WebConfigMessage message)
        {
            WebConfigWS.WebConfigClient webConfigClient = new WebConfigWS.WebConfigClient();
            webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam wcp = new WebConfigParam();
                wcp.CustomerID = App.UserSettings.WebConfig.CustomerID;
                wcp.Login = App.WebConfigLogin.WebConfigUser.Login;
                wcp.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wcp.Password = App.WebConfigLogin.WebConfigUser.Password;
                wcp.System_MAC = LorroTra.X.Sys.MAC;
                wcp.AppToken = App.Token;
                wcp.AppID = (int)App.Type;
                wcp.SerialNumber = App.License.SerialNumber;

                wcp.Message.Command = message.Command;
                wcp.Message.Date = DateTime.Now;
                wcp.Message.MessageID = message.MessageID;

                // A deserialization exception, or a null result dereferenced on the next lines,
                // ends in the catch below and returns false.
                ClickCounerParams parameters = X.Json.DeserializeFromString<ClickCounerParams>(message.StringParam);
                
                // The initial 0 is always overwritten, since GetClickCountersDataSet must assign
                // its out argument.
                int maxCount = 0;
                DataSet ds = ClickCounterSettings.GetClickCountersDataSet(parameters.Interval, parameters.DateFrom, parameters.DateTo, parameters.ReportType, out maxCount);
                // A null data set is sent as an empty DataSet; maxCount is sent in IntParam.
                if (ds == null)
                    ds = new DataSet();

                wcp.Message.StringParam = X.Json.SerializeToString(ds);
                wcp.Message.IntParam = maxCount;

                string sMessage = webConfigClient.SendMessageForWebConfig(Json.SecureSerializeToString(wcp, WebConfigConst.WEB_PARAM_PASSWORD));
                WebConfigResult webConfigResult = Json.SecureDeserializeFromString<WebConfigResult>(sMessage, WebConfigConst.WEB_RESULT_PASSWORD);

                if (webConfigResult == null || !webConfigResult.Result)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Answers SendWebBrowserReport with the same flow as SendLog, but the data set comes from
        /// AppLogger.GetWebBrowserUrlsDataSet, filtered by interval, dates and report type.
        /// </summary>
        private bool SendWebBrowserUrls(WebConfigMessage message)
        {
            WebConfigWS.WebConfigClient webConfigClient = new WebConfigWS.WebConfigClient();
            webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam wcp = new WebConfigParam();
                wcp.CustomerID = App.UserSettings.WebConfig.CustomerID;
                wcp.Login = App.WebConfigLogin.WebConfigUser.Login;
                wcp.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wcp.Password = App.WebConfigLogin.WebConfigUser.Password;
                wcp.System_MAC = LorroTra.X.Sys.MAC;
                wcp.AppToken = App.Token;
                wcp.AppID = (int)App.Type;
                wcp.SerialNumber = App.License.SerialNumber;

                wcp.Message.Command = message.Command;
                wcp.Message.Date = DateTime.Now;
                wcp.Message.MessageID = message.MessageID;

                // Browser URL requests reuse AppLoggerParams and read WebBrowserReportType from
                // it.
                AppLoggerParams parameters = X.Json.DeserializeFromString<AppLoggerParams>(message.StringParam);
                wcp.Message.StringParam = X.Json.SerializeToString(AppLogger.GetWebBrowserUrlsDataSet(
                    parameters.Interval, 
                    parameters.DateFrom, 
                    parameters.DateTo,
                    parameters.WebBrowserReportType));

                // Reply handling matches the other senders: a null or unsuccessful reply gives
                // false, which the caller records as result 0 in the messages table.
                string sMessage = webConfigClient.SendMessageForWebConfig(Json.SecureSerializeToString(wcp, WebConfigConst.WEB_PARAM_PASSWORD));
                WebConfigResult webConfigResult = Json.SecureDeserializeFromString<WebConfigResult>(sMessage, WebConfigConst.WEB_RESULT_PASSWORD);

                if (webConfigResult == null || !webConfigResult.Result)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }
    }
}
