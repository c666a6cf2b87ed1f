/*
 * Polls a folder once a second for uploaded LAN configuration packages and carries out the command
 * each one holds. On each tick the handler stops the timer, takes at most one file from
 * App.Folders.LanUpdatesIn, reads a LanMessage from it with LanConfigMethods.GetMessageFromZip,
 * and passes it to the matching private handler. Settings updates, screen capture and the report
 * commands run on the UI thread through the dispatcher. Each handled command's outcome is written
 * to the app database by AddToBase, the file is deleted, and the timer is restarted in the finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Timers;
using System.Data;
using System.Data.SQLite;
using System.Collections.Concurrent;
using LorroTra.X;

namespace LorroTra
{
   /// <summary>
   /// Holds no state besides its timer; everything a command needs comes from the file's message or
   /// from App.
   /// </summary>
   internal class LanConfigWatcher
   {
      #region Private fields

      /// <summary>
      /// Shared by the constructor, Stop and Timer_Elapsed, which stops and restarts this same
      /// instance around every pass.
      /// </summary>
      private System.Timers.Timer _timer;

      #endregion

      #region Constructors and destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="LanConfigWatcher"/> class.
      /// </summary>
      public LanConfigWatcher()
      {
         _timer = new System.Timers.Timer();
         _timer.Interval = 1000.0; //One second - sample interval
         _timer.Elapsed += Timer_Elapsed;
         // Polling starts on construction, so the first pass runs about one second after the
         // watcher is created; there is no separate start call.
         _timer.Start(); //Start the timer.
      }

      /// <summary>
      /// Ends the watching for good: a pass under way can no longer restart the disposed timer.
      /// </summary>
      public void Stop()
      {
         _timer.Dispose();
      }
      #endregion

      #region Private Methods

      private void Timer_Elapsed(object sender, ElapsedEventArgs e)
      {
         // Elapsed fires on a thread-pool thread and a pass can outlast the one-second interval
         // because of network sends or dispatcher work. Halting the timer here and restarting it
         // only in the finally block keeps passes from overlapping.
         _timer.Stop();
         try
         {
         // If the folder is absent, the pass does nothing and the timer simply restarts.
         if (Directory.Exists(App.Folders.LanUpdatesIn))
         {
            string[] files = Directory.GetFiles(App.Folders.LanUpdatesIn);
            string fileName = null;
            if (files.Length > 0)
            {
               for (int i = 0; i < files.Length; i++)
               {
                  // The file's extension is lowercased, then compared with
                  // KioskLocalized.Kiosk_LanUpdateFileExtension; the first file whose extension
                  // differs is taken. Only one file is handled per pass, so three waiting files
                  // take about three ticks.
                  if (Path.GetExtension(files[i]).ToLower() != KioskLocalized.Kiosk_LanUpdateFileExtension)
                  {
                     fileName = files[i];
                     break;
                  }
               }
            }
            // fileName is still null when the folder is empty or no file qualified, and then
            // nothing is read or deleted.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
               try
               {
                  var message = LanConfigMethods.GetMessageFromZip(fileName);
                  bool result = false;
                  // A command that matches none of these branches gets no handler and no database
                  // row, but its file is still deleted below.
                  if (message.Command == LanCommand.SendSettings)
                  {
                     // The two send-settings commands run directly on the timer thread, not
                     // through the dispatcher.
                     result = SendSettings(message);
                     AddToBase(message, result);
                  }
                  else if (message.Command == LanCommand.SendSettingsWithUserFiles)
                  {
                     result = SendSettingsWithUserFiles(message);
                     AddToBase(message, result);
                  }
                  else if (message.Command == LanCommand.UpdateSettings)
                  {
                     //
                     // Execute on the UI thread
                     // 
                     Application.Current.Dispatcher.Invoke(new Action(() =>
                     {
                        // Dispatcher.Invoke is synchronous, so the timer thread waits until this
                        // whole block, including the database write and the restart call, has
                        // finished.
                        result = UpdateSettings(message);
                        // AddToBase blocks until its write task ends, so the row is recorded
                        // before App.RestartApp runs.
                        AddToBase(message, result);

                        //
                        // App needs to be restarted to make UI specific changes visible
                        // 
                        App.RestartApp();
                     }));

                  }
                  else if (message.Command == LanCommand.UpdateSettingsWithUserFiles)
                  {
                     //
                     // Execute on the UI thread
                     // 
                     Application.Current.Dispatcher.Invoke(new Action(() =>
                     {
                        result = UpdateSettingsWithUserFiles(message);
                        AddToBase(message, result);

                        //
                        // App needs to be restarted to make UI specific changes visible
                        // 
                        App.RestartApp();
                     }));
                  }
                  else if (message.Command == LanCommand.SendScreenCapture)
                  {
                     Application.Current.Dispatcher.Invoke(new Action(() =>
                     {
                        // App.MainWindow is a WPF window, which may only be accessed from its
                        // dispatcher thread.
                        result = SendScreenCapture(message);
                        AddToBase(message, result);
                     }));
                  }
                  else if (message.Command == LanCommand.SendAppEvents)
                  {
                     Application.Current.Dispatcher.Invoke(new Action(() =>
                     {
                        result = SendAppLoggerData(message);
                        AddToBase(message, result);
                     }));
                  }
                  else if (message.Command == LanCommand.SendClickCounter)
                  {
                     Application.Current.Dispatcher.Invoke(new Action(() =>
                     {
                        result = SendClickCounters(message);
                        AddToBase(message, result);
                     }));
                  }
                  else if (message.Command == LanCommand.SendWebBrowserReport)
                  {
                     Application.Current.Dispatcher.Invoke(new Action(() =>
                     {
                        result = SendWebBrowserUrls(message);
                        AddToBase(message, result);
                     }));
                  }
                  // The file is removed only after its command has been dispatched and recorded.
                  File.Delete(fileName);
               }
               catch (Exception ex)
               {
                  App.ReportException(ex);
                  // A failed delete is ignored, so the same file can be picked up and executed
                  // again on a later pass.
                  try { File.Delete(fileName); } catch (Exception) { }
               }
            }
         }
         }
         finally
         {
            // Runs even when Directory.GetFiles or another step outside the inner try throws, so
            // polling keeps going.
            _timer.Start();
         }
      }


      /// <summary>
      /// Writes one row describing the message and its result, waiting for the write; any exception
      /// inside the task is caught and dropped, so a logging failure never changes the command's
      /// outcome.
      /// </summary>
      private void AddToBase(LanMessage message, bool result)
      {
         var task = new Task(() =>
         {
            try
            {
               // The connection is opened before the using block, which still disposes it when the
               // block ends.
               var connection = new SQLiteConnection(App.AppDBConnectionString);
               connection.Open();

               using (connection)
               using (SQLiteTransaction transaction = connection.BeginTransaction())
               {
                  var command = connection.CreateCommand();
                  // The localized template is filled by string.Format with the message fields,
                  // booleans as 1 or 0, and StringParam with single quotes doubled.
                  command.CommandText = string.Format(KioskLocalized.LanConfigClientSQLExecuteReaderText,
                  DateTimeUtils.DateTimeSQLite(message.Date),
                  message.MessageId,
                  (int)(message.Command),
                  (int)(message.AfterExecutionAction),
                  message.IntParam,
                  message.BoolParam ? 1 : 0,
                  message.StringParam == null ? "" : (message.StringParam.Length > 1024 ? message.StringParam.Substring(0, 1023) : message.StringParam).Replace("'", "''"),
                  result ? 1 : 0,
                  App.Token);
                  // The same values are also bound as named parameters; here StringParam keeps its
                  // quotes as they are.
                  command.Parameters.AddWithValue("@Date", DateTimeUtils.DateTimeSQLite(message.Date));
                  command.Parameters.AddWithValue("@MessageID", message.MessageId);
                  // A 2000-character StringParam is cut to its first 1023 characters; one of
                  // exactly 1024 characters is kept whole.
                  command.Parameters.AddWithValue("@StringParam", message.StringParam == null ? "" : message.StringParam.Length > 1024 ? message.StringParam.Substring(0, 1023) : message.StringParam);
                  command.Parameters.AddWithValue("@AppToken", App.Token);
                  command.ExecuteNonQuery();

                  // If anything throws before this commit, the transaction is disposed uncommitted
                  // and the catch swallows the error.
                  transaction.Commit();
               }
            }
            catch (Exception)
            {
            }
         });
         task.Start();
         // Blocks the calling thread, which is the UI thread for the dispatched commands.
         task.Wait(); //Wait until the entry has been written
      }


      private bool UpdateSettings(LanMessage message)
      {
         // Both update commands go through App.UpdateSettingsFromLAN with the same message.
         return App.UpdateSettingsFromLAN(message);
      }

      private bool UpdateSettingsWithUserFiles(LanMessage message)
      {
         return App.UpdateSettingsFromLAN(message);
      }

      private bool SendSettings(LanMessage message)
      {
         try
         {
            LanResult result = new LanResult() { Result = true };
            // Returns true whatever SendFromKioskToLanConfigResult returns; only an exception
            // yields false.
            LanConfigMethods.SendFromKioskToLanConfigResult(result, App.Settings, null, message.MessageId);
         }
         catch (Exception ex)
         {
            App.ReportException(ex);
            return false;
         }
         return true;
      }

      private bool SendSettingsWithUserFiles(LanMessage message)
      {
         try
         {
            // Same reply as SendSettings, plus the list from App.Settings.GetUserFiles.
            List<string> userFiles = App.Settings.GetUserFiles();
            LanResult result = new LanResult() { Result = true };
            LanConfigMethods.SendFromKioskToLanConfigResult(result, App.Settings, userFiles, message.MessageId);
         }
         catch (Exception ex)
         {
            App.ReportException(ex);
            return false;
         }
         return true;
      }

      private bool SendClickCounters(LanMessage message)
      {
         try
         {
            // A StringParam that deserializes to null skips the report and returns false.
            var parameters = Json.DeserializeFromString<ClickCounerParams>(message.StringParam);
            if (parameters != null)
            {
               int clicksCounted = 0;
               DataSet dataSet = ClickCounterSettings.GetClickCountersDataSet(parameters.Interval, parameters.DateFrom, parameters.DateTo, parameters.ReportType, out clicksCounted);
               // A null data set is replaced by an empty one, so a report carrying the click count
               // is still sent.
               if (dataSet == null) dataSet = new DataSet();
               LanResult result = new LanResult() { Result = true, IntResult = clicksCounted };
               result.StringResult = Json.SerializeToString(dataSet);
               if (!X.String.IsEmpty(result.StringResult))
               {
                  // Here the send call's own return value becomes the command's result.
                  return LanConfigMethods.SendFromKioskToLanConfigResult(result, null, null, message.MessageId);
               }
            }
         }
         catch (Exception ex)
         {
            App.ReportException(ex);
            return false;
         }
         return false;
      }

      private bool SendAppLoggerData(LanMessage message)
      {
         try
         {
            var parameters = Json.DeserializeFromString<AppLoggerParams>(message.StringParam);
            if (parameters != null)
            {
               DataSet dataSet = AppLogger.GetAppEventsDataSet(parameters.Interval, parameters.DateFrom, parameters.DateTo, parameters.Events);
               // Unlike the click-counter report, a null data set sends nothing and returns false.
               if (dataSet != null)
               {
                  LanResult result = new LanResult() { Result = true };
                  result.StringResult = Json.SerializeToString(dataSet);
                  if (!X.String.IsEmpty(result.StringResult))
                  {
                     return LanConfigMethods.SendFromKioskToLanConfigResult(result, null, null, message.MessageId);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            App.ReportException(ex);
            return false;
         }
         return false;
      }
      private bool SendScreenCapture(LanMessage message)
      {
         try
         {
            LanResult result = new LanResult() { Result = true };
            // message.IntParam is passed to the capture call unchanged.
            result.Image = Imaging.GetWindowScreenCaptureAsString(App.MainWindow, message.IntParam);
            // An empty capture returns false without sending anything.
            if (X.String.IsEmpty(result.Image)) return false;

            LanConfigMethods.SendFromKioskToLanConfigResult(result, null, null, message.MessageId);
         }
         catch (Exception ex)
         {
            App.ReportException(ex);
            return false;
         }
         return true;
      }


      private bool SendWebBrowserUrls(LanMessage message)
      {
         try
         {
            // Reuses AppLoggerParams but reads its WebBrowserReportType instead of Events.
            var parameters = Json.DeserializeFromString<AppLoggerParams>(message.StringParam);
            if (parameters != null)
            {
               DataSet dataSet = AppLogger.GetWebBrowserUrlsDataSet(parameters.Interval, parameters.DateFrom, parameters.DateTo, parameters.WebBrowserReportType);
               if (dataSet != null)
               {
                  LanResult result = new LanResult() { Result = true };
                  result.StringResult = Json.SerializeToString(dataSet);
                  if (!X.String.IsEmpty(result.StringResult))
                  {
                     return LanConfigMethods.SendFromKioskToLanConfigResult(result, null, null, message.MessageId);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            App.ReportException(ex);
            return false;
         }
         return false;
      }
      #endregion
   }
}
