/*
 * Talks to the web configuration service through WebConfigClient and moves files over FTP.
 * ReadKioskList and SendMessage fill a WebConfigParam from App.UserSettings and
 * App.WebConfigLogin. They pass it through X.Json.SecureSerializeToString with WEB_PARAM_PASSWORD
 * and read the reply back through SecureDeserializeFromString with WEB_RESULT_PASSWORD; a null
 * reply or a false Result counts as failure. The two "WebConfig" FTP methods take host and login
 * from App.WebConfigLogin.WebConfigCustomer and update the given controls while a transfer runs.
 * The two "Kiosk" FTP methods take them from a WebConfigResult, each passed through
 * X.String.Decrypt.
 */
namespace LorroTra {
    using Xceed.Wpf.Toolkit;
    using System;
    using LorroTra.WebConfigWS;
    using System.Windows;
    using System.Windows.Controls;
    using MessageBox = System.Windows.MessageBox;

    public static class WebConfigMethods {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ReadKioskList(BusyIndicator busy_indicator, ItemsControl list) {
            // The service address is read from user settings on each call, so a changed ServerUrl
            // takes effect on the next call.
            WebConfigClient ws = new WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;

            try {
                WebConfigParam wcParam = new WebConfigParam();
                wcParam.CustomerID = App.UserSettings.WebConfig.CustomerID;
                wcParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                wcParam.Password = App.WebConfigLogin.WebConfigUser.Password;
                wcParam.System_MAC = X.Sys.MAC;
                wcParam.AppToken = App.Token;
                wcParam.AppID = (int)App.Type;
                wcParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wcParam.User_AllKiosks = App.WebConfigLogin.WebConfigUser.AllKiosks;

                // DoEvents lets the busy indicator draw before the blocking service call. If the
                // call throws, IsBusy is reset in the catch block.
                if (busy_indicator != null) busy_indicator.IsBusy = true;
                App.DoEvents();
                string json = ws.GetKioskListForUser(X.Json.SecureSerializeToString(wcParam, WebConfigConst.WEB_PARAM_PASSWORD));
                if (busy_indicator != null) busy_indicator.IsBusy = false;

                WebConfigResult wcResult = X.Json.SecureDeserializeFromString<WebConfigResult>(json, WebConfigConst.WEB_RESULT_PASSWORD);
                // When the reply is missing or reports failure, the list is cleared and an error
                // box is shown. An exception skips this step, so after one the list keeps its
                // previous items.
                if (wcResult == null || !wcResult.Result) {
                    if (list != null) list.ItemsSource = null;
                    MessageBox.Show(App.ConfigText("Error_WebConfigServiceCommunication"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (list != null) list.ItemsSource = wcResult.WebConfigKioskCollection;
            } catch (Exception ex) {
                // The busy flag is reset here too because an exception from the service call skips
                // the reset that follows it.
                if (busy_indicator != null) busy_indicator.IsBusy = false;
                App.ReportException(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SendMessage(WebConfigMessage message, Window parent, bool silent) {
            // A null message returns false without contacting the service or showing any box.
            if (message == null) return false;

            WebConfigClient ws = new WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;

            try {
                WebConfigParam wcParam = new WebConfigParam();
                wcParam.CustomerID = App.UserSettings.WebConfig.CustomerID;
                wcParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                wcParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wcParam.Password = App.WebConfigLogin.WebConfigUser.Password;
                wcParam.System_MAC = X.Sys.MAC;
                wcParam.AppToken = App.Token;
                wcParam.AppID = (int)App.Type;
                wcParam.Message = X.Json.Clone<WebConfigMessage>(message);

                string json = ws.SendMessageForKiosks(X.Json.SecureSerializeToString(wcParam, WebConfigConst.WEB_PARAM_PASSWORD));

                WebConfigResult wcResult = X.Json.SecureDeserializeFromString<WebConfigResult>(json, WebConfigConst.WEB_RESULT_PASSWORD);
                if (wcResult == null || !wcResult.Result) {
                    // With silent set, or with no parent window, no box is shown, but the return
                    // value still reports the outcome.
                    if (!silent && parent != null) MessageBox.Show(parent, App.ConfigText("MessageBox_Content_WC_ws_comm"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                if (!silent && parent != null) MessageBox.Show(parent, App.ConfigText("MessageBox_Content_WC_msg_saved"), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return true;
            } catch (Exception ex) {
                App.ReportException(ex);

                if (!silent && parent != null) MessageBox.Show(parent, App.ConfigText("MessageBox_Content_WC_ws_comm"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SendToFtpFromWebConfig(string remoteFileName, string localFilePath, TextBlock tbSent, TextBlock tbRate, ProgressBar progressBar, out string error_message) {
            // error_message stays empty when the failure comes from UnlockComponent, Connect or an
            // exception; only a failed start or a failed transfer fills it.
            error_message = "";
            bool fag = false;
            try {
                Chilkat.Ftp2 ftp = new Chilkat.Ftp2();
                // Component unlock and connection failures return false right away.
                if (!ftp.UnlockComponent(C.ChilkatCode.FTP2)) return false;

                ftp.Hostname = App.WebConfigLogin.WebConfigCustomer.FtpHost;
                ftp.Username = App.WebConfigLogin.WebConfigCustomer.FtpUser;
                ftp.Password = App.WebConfigLogin.WebConfigCustomer.FtpPassword;

                if (!ftp.Connect()) return false;

                if (!ftp.AsyncPutFileStart(localFilePath, remoteFileName)) {
                    error_message = ftp.LastErrorText;
                    return false;
                }

                // The transfer runs in the background while this loop polls it every 500 ms on the
                // calling thread. App.DoEvents lets the controls repaint between polls, so the
                // method still blocks until the upload ends.
                while (!ftp.AsyncFinished) {
                    // Value is set to a raw byte count, so the bar fills correctly only if the
                    // caller has set its Maximum to the file's size in bytes.
                    if (progressBar != null) progressBar.Value = ftp.AsyncBytesSent;
                    if (tbSent != null) tbSent.Text = X.IO.GetFileSizeInfo(ftp.AsyncBytesSent);
                    // The rate is divided by 1024 for display, so 2048 bytes per second shows as
                    // "2 KB/s".
                    if (tbRate != null) tbRate.Text = string.Format("{0} KB/s", ftp.UploadTransferRate / 1024);
                    App.DoEvents();
                    ftp.SleepMs(500);
                }

                // Once the loop ends, AsyncSuccess gives the outcome, and on failure AsyncLog
                // becomes the error text.
                fag = ftp.AsyncSuccess;
                if (!fag) error_message = ftp.AsyncLog;
                ftp.Disconnect();
                return fag;

            } catch (Exception ex) {
                App.ReportException(ex);
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SendToFtpFromKiosk(string remoteFileName, byte[] data, WebConfigResult wcResult) {
            if (wcResult == null) return false;

            try {
                Chilkat.Ftp2 ftp = new Chilkat.Ftp2();
                if (!ftp.UnlockComponent(C.ChilkatCode.FTP2)) return false;

                // Host, user and password arrive inside the service reply and are each passed
                // through X.String.Decrypt with WEB_FTP_PASSWORD before use.
                ftp.Hostname = X.String.Decrypt(wcResult.FtpHost, WebConfigConst.WEB_FTP_PASSWORD);
                ftp.Username = X.String.Decrypt(wcResult.FtpUser, WebConfigConst.WEB_FTP_PASSWORD);
                ftp.Password = X.String.Decrypt(wcResult.FtpPassword, WebConfigConst.WEB_FTP_PASSWORD);

                if (!ftp.Connect()) return false;

                // The upload sends the byte array directly and is synchronous, with no progress
                // reporting; on failure only false is returned.
                if (!ftp.PutFileFromBinaryData(remoteFileName, data)) return false;

                ftp.Disconnect();
                return true;

            } catch (Exception ex) {
                App.ReportException(ex);
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetFilesFromFtpAsWebConfig(string remoteFileName, string localFilePath, TextBlock tbRate, TextBlock tbReceive, out string errors_message) {
            errors_message = "";
            // This method has no catch, so exceptions from the FTP component reach the caller, and
            // failures before the transfer starts leave errors_message empty.
            Chilkat.Ftp2 ftp = new Chilkat.Ftp2();
            if (!ftp.UnlockComponent(C.ChilkatCode.FTP2)) return false;

            ftp.Hostname = App.WebConfigLogin.WebConfigCustomer.FtpHost;
            ftp.Username = App.WebConfigLogin.WebConfigCustomer.FtpUser;
            ftp.Password = App.WebConfigLogin.WebConfigCustomer.FtpPassword;

            if (!ftp.Connect()) return false;

            if (!ftp.AsyncGetFileStart(remoteFileName, localFilePath)) {
                errors_message = ftp.LastErrorText;
                return false;
            }
            while (!ftp.AsyncFinished) {
                if (tbReceive != null) tbReceive.Text = X.IO.GetFileSizeInfo(ftp.AsyncBytesReceived);
                if (tbRate != null) tbRate.Text = string.Format("{0} KB/s", ftp.DownloadTransferRate / 1024);
                App.DoEvents();
                ftp.SleepMs(500);
            }

            // The labels are updated once more after the loop, so they show the final totals
            // rather than the figures from the last poll.
            if (tbReceive != null) tbReceive.Text = X.IO.GetFileSizeInfo(ftp.AsyncBytesReceived);
            if (tbRate != null) tbRate.Text = string.Format("{0} KB/s", ftp.DownloadTransferRate / 1024);

            var fag = ftp.AsyncSuccess;
            if (!fag) errors_message = ftp.AsyncLog;
            ftp.Disconnect();
            return fag;

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetFilesFromFtpAsKiosk(string remoteFileName, string localFilePath, WebConfigResult wcResult) {
            if (wcResult == null) return false;

            Chilkat.Ftp2 ftp = new Chilkat.Ftp2();
            if (!ftp.UnlockComponent(C.ChilkatCode.FTP2)) return false;

            ftp.Hostname = X.String.Decrypt(wcResult.FtpHost, WebConfigConst.WEB_FTP_PASSWORD);
            ftp.Username = X.String.Decrypt(wcResult.FtpUser, WebConfigConst.WEB_FTP_PASSWORD);
            ftp.Password = X.String.Decrypt(wcResult.FtpPassword, WebConfigConst.WEB_FTP_PASSWORD);

            if (!ftp.Connect()) return false;
            // RestartNext asks the component to resume the next transfer from the end of an
            // existing partial local file, so an interrupted download need not start over.
            ftp.RestartNext = true;
            if (!ftp.GetFile(remoteFileName, localFilePath)) return false;

            ftp.Disconnect();
            return true;

        }

    }
}
