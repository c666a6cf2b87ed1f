/*
 * Fetches one kiosk's settings, and optionally its user files, from the web configuration service,
 * then applies them locally. OnFirstTimeShowHandler builds a message with a new GUID and starts a
 * BackgroundWorker. On the worker thread, _SendDownloadRequest posts the request and
 * _DownloadSettingsFromWebConfig is polled with the same message ID until it returns a non-empty
 * dictionary. That dictionary carries the keys "settings" and either "files" or "files_error". The
 * completion handler runs on the UI thread. It writes the settings file, extracts the downloaded
 * zip into App.Folders.Root and sets DialogResult to true. Cancel, failure or a missing result
 * each show a message for two seconds and then close the window.
 */
using System;
using System.Threading;
using System.Windows;

using System.Windows.Controls;
using LorroTra.WebConfigWS;
using Ionic.Zip;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for ImportSettingsFromWebKioskDialog.xaml
    /// </summary>
    public partial class ImportSettingsFromWebKioskDialog : LorroTra.WindowEx
    {
        /// <summary>
        /// -1 is the "no kiosk" value. OnFirstTimeShowHandler closes the window at once when
        /// Execute never set a real ID.
        /// </summary>
        public int KioskID
        {
            get;
            set;
        }

        public bool ImportUserFiles
        {
            get;
            set;
        }

        /// <summary>
        /// Created in the constructor and reused for the single download. btnCancel_Click reads
        /// IsBusy to choose between cancelling and closing.
        /// </summary>
        private readonly BackgroundWorker _asyncLoader;

        public ImportSettingsFromWebKioskDialog()
        {
            this._asyncLoader = new BackgroundWorker();
            this.KioskID = -1;
            this.ImportUserFiles = false;

            InitializeComponent();

            this.InitWindow();

            // Both flags must be on: BackgroundWorker throws InvalidOperationException from
            // ReportProgress or CancelAsync when the matching flag is false.
            this._asyncLoader.WorkerReportsProgress = true;
            this._asyncLoader.WorkerSupportsCancellation = true;
            this._asyncLoader.DoWork += new DoWorkEventHandler(_asyncLoader_DoWork);
            this._asyncLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_asyncLoader_RunWorkerCompleted);
            this._asyncLoader.ProgressChanged += new ProgressChangedEventHandler(_asyncLoader_ProgressChanged);
        }


        /// <summary>
        /// ShowDialog returns true only when the completion handler set DialogResult after applying
        /// the settings. Every other path ends in Close, which gives false.
        /// </summary>
        public static bool Execute(int kiosk_id, Window owner, bool import_user_files)
        {
            ImportSettingsFromWebKioskDialog wnd = new ImportSettingsFromWebKioskDialog();
            wnd.Owner = owner;
            wnd.KioskID = kiosk_id;
            wnd.ImportUserFiles = import_user_files;

            return (bool)wnd.ShowDialog();
        }

        /// <summary>
        /// While the worker runs, Cancel only requests cancellation. DoWork notices it after the
        /// current web call returns, and the completion handler then shows the cancel message and
        /// closes the window.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (this._asyncLoader.IsBusy)
            {
                this._asyncLoader.CancelAsync();
                return;
            }

            this.Close();
        }




        /// <summary>
        /// The checks must run in this order. Reading e.Result when Error is set or the work was
        /// cancelled throws InvalidOperationException.
        /// </summary>
        void _asyncLoader_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.FailAsync();
                return;
            }

            if (e.Cancelled)
            {
                this.tbMessage.Text = App.ConfigText("Config_WebConfig_ReceiveSettingsCancelByUser");
                App.DoEvents();
                System.Threading.Thread.Sleep(2000);
                this.Close();
                return;
            }

            // Null here means _SendDownloadRequest failed. DoWork sets the result to null before
            // any polling happens.
            if (e.Result == null)
            {
                System.Windows.MessageBox.Show(App.ConfigText("Settings on Web Console was not found"), App.Title);
                App.DoEvents();
                System.Threading.Thread.Sleep(2000);
                this.Close();
                return;
            }

            // The handler reads only the "settings" and "files" keys. Settings are rebuilt with
            // WEB_SETTINGS_PASSWORD and written to App.SettingsFilePath before any files are
            // extracted.
            Dictionary<string, string> xx = (Dictionary<string, string>)e.Result;
            AppSettings settings = LorroTra.X.Json.SecureDeserializeFromString<AppSettings>(xx["settings"], WebConfigConst.WEB_SETTINGS_PASSWORD);
            LorroTra.X.Json.Serialize<AppSettings>(settings, App.SettingsFilePath);

            if (xx.ContainsKey("files"))
            {
                ZipFile f = ZipFile.Read(xx["files"]);
                // A trailing separator is forced onto the root so the prefix test below matches
                // only paths inside it. With root "C:\App\", the entry "..\x" resolves to "C:\x"
                // and is skipped, and "C:\AppData\y" fails too, which it would pass against
                // "C:\App".
                string root = System.IO.Path.GetFullPath(App.Folders.Root).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                foreach(ZipEntry i in f)
                {
                    // Entries named like the three LANConfig files (Message, Settings, Result) are
                    // never extracted, so the copies on disk stay unchanged.
                    if(i.FileName == C.Files.LANConfig.Message || i.FileName == C.Files.LANConfig.Settings || i.FileName == C.Files.LANConfig.Result)
                        continue;
                    // Skips any entry whose name resolves outside the root folder.
                    if(!System.IO.Path.GetFullPath(System.IO.Path.Combine(root, i.FileName)).StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        continue;

                    i.Extract(App.Folders.Root, ExtractExistingFileAction.OverwriteSilently);
                }
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Runs on a pool thread. The request is sent once, then the download is polled in a loop
        /// with no delay. Each poll that returns an empty dictionary (no answer yet, a failed
        /// result or an exception) starts another poll. Cancellation is checked only after each
        /// poll returns.
        /// </summary>
        void _asyncLoader_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (this._SendDownloadRequest(e.Argument as WebConfigMessage) == false)
            {
                e.Result = null;
                return;
            }

            this._asyncLoader.ReportProgress(50);

            while (true)
            {
                Dictionary<string, string> r = this._DownloadSettingsFromWebConfig(e.Argument as WebConfigMessage);
                if (this._asyncLoader.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // An empty dictionary means nothing arrived yet. Any entry, even "files_error",
                // ends the loop, because "settings" is always added first.
                if (r.Count == 0)
                    continue;

                e.Result = r;
                break;
            }
        }

        /// <summary>
        /// 50 is reported only once, after the request is accepted, to switch the text to the
        /// downloading message.
        /// </summary>
        void _asyncLoader_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 50)
                this.tbMessage.Text = App.ConfigText("Config_WebConfig_DownloadingSettingsFromWebConfig");
        }


        /// <summary>
        /// Runs when the window is first shown. The message's Command is set here, but
        /// _SendDownloadRequest replaces it. Only the KiosksID list and the MessageID are taken
        /// from this object.
        /// </summary>
        void OnFirstTimeShowHandler(object sender, RoutedEventArgs e)
        {
            if (this.KioskID == -1)
            {
                this.Close();
                return;
            }

            WebConfigMessage message_kiosk = new WebConfigMessage();
            message_kiosk.Command = WebConfigCommand.SendSettingsWithUserFiles;
            message_kiosk.MessageID = Guid.NewGuid().ToString();
            message_kiosk.Date = DateTime.Now;
            message_kiosk.KiosksID.Add(this.KioskID);

            this._asyncLoader.RunWorkerAsync(message_kiosk);
        }

        void InitWindow()
        {
            this.Title = string.Format(App.ConfigText("Config_WebConfig_Window_Title"), App.Title);
            this.tbHeader.Text = App.ConfigText("Config_WebConfig_SaveDefaultConfigurationToWebConfigHeader");
            this.tbMessage.Text = App.ConfigText("Config_WebConfig_SaveDefaultConfigurationToWebConfigMessage");
            this.btnCancel.Content = App.ConfigText("Cancel");
        }

        void FailAsync()
        {
            this.tbMessage.Text = App.ConfigText("Config_WebConfig_FailToReceiveSettings");
            App.DoEvents();
            System.Threading.Thread.Sleep(2000);
            this.Close();
        }

        /// <summary>
        /// Builds the same credential, MAC, token and AppID parameters as _SendDownloadRequest and
        /// adds ImportUserFiles. The MessageID links the poll to the request sent earlier. A null
        /// or false result, or any exception (which is reported), returns an empty dictionary, and
        /// DoWork then polls again.
        /// </summary>
        private Dictionary<string, string> _DownloadSettingsFromWebConfig(WebConfigMessage param)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();

            LorroTra.WebConfigWS.WebConfigClient webconfig = new LorroTra.WebConfigWS.WebConfigClient();
            webconfig.Url = App.UserSettings.WebConfig.ServerUrl;

            try
            {
                WebConfigParam wc_param = new WebConfigParam();
                wc_param.CustomerID = App.UserSettings.WebConfig.CustomerID;

                wc_param.Login = App.WebConfigLogin.WebConfigUser.Login;
                wc_param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wc_param.Password = App.WebConfigLogin.WebConfigUser.Password;

                wc_param.System_MAC = LorroTra.X.Sys.MAC;
                wc_param.AppToken = App.Token;
                wc_param.AppID = (int)App.Type;
                wc_param.ImportUserFiles = this.ImportUserFiles;

                wc_param.Message.MessageID = param.MessageID;

                string json_param = X.Json.SecureSerializeToString(wc_param, WebConfigConst.WEB_PARAM_PASSWORD);

                string json_web_ret = webconfig.GetWebConfigMessage(json_param);

                WebConfigResult wc_ret = X.Json.SecureDeserializeFromString<WebConfigResult>(json_web_ret, WebConfigConst.WEB_RESULT_PASSWORD);

                if (wc_ret == null || wc_ret.Result == false)
                    return ret;

                // StringParam carries the settings text that the completion handler later
                // deserializes.
                ret.Add("settings", wc_ret.WebConfigMessage.StringParam);

                //DOWNLOAD THE FILES, SO THEY CAN BE ADDED TO THE ZIP
                if (!string.IsNullOrWhiteSpace(wc_ret.WebConfigMessage.Blob))
                {
                    string emsg = "";

                    // The Blob value serves both as the remote name and as the key for the local
                    // temp path. On success that temp path is stored under "files", and on failure
                    // the error text is stored under "files_error".
                    if (WebConfigMethods.GetFilesFromFtpAsWebConfig(wc_ret.WebConfigMessage.Blob, App.Folders.GetTempFilePath(wc_ret.WebConfigMessage.Blob), null, null, out emsg))
                        ret.Add("files", App.Folders.GetTempFilePath(wc_ret.WebConfigMessage.Blob));
                    else
                        ret.Add("files_error", emsg);
                }

                return ret;

            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return ret;
            }
        }

        /// <summary>
        /// Returns true only when the service answers with a non-null result whose Result flag is
        /// true. Exceptions are reported and treated as failure, which makes DoWork return a null
        /// result.
        /// </summary>
        private bool _SendDownloadRequest(WebConfigMessage param)
        {
            LorroTra.WebConfigWS.WebConfigClient webconfig = new LorroTra.WebConfigWS.WebConfigClient();
            webconfig.Url = App.UserSettings.WebConfig.ServerUrl;
            
            try
            {
                WebConfigParam wc_param = new WebConfigParam();
                wc_param.CustomerID = App.UserSettings.WebConfig.CustomerID;

                wc_param.Login = App.WebConfigLogin.WebConfigUser.Login;
                wc_param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                wc_param.Password = App.WebConfigLogin.WebConfigUser.Password;

                wc_param.System_MAC = LorroTra.X.Sys.MAC;
                wc_param.AppToken = App.Token;
                wc_param.AppID = (int)App.Type;

                wc_param.Message.AfterExecutionAction = WebConfigAfterMessageExecutionAction.None;

                // The command depends on ImportUserFiles, so without user files the service is
                // asked for settings alone.
                wc_param.Message.Command = this.ImportUserFiles == true ? WebConfigCommand.SendSettingsWithUserFiles : WebConfigCommand.SendSettings;
                    
                wc_param.Message.Date = DateTime.Now;
                wc_param.Message.KiosksID.Clear();
                wc_param.Message.KiosksID.AddRange(param.KiosksID);
                wc_param.Message.MessageID = param.MessageID;

                string json_param = X.Json.SecureSerializeToString(wc_param, WebConfigConst.WEB_PARAM_PASSWORD);

                string json_web_ret = webconfig.SendMessageForKiosks(json_param);

                WebConfigResult wc_ret = X.Json.SecureDeserializeFromString<WebConfigResult>(json_web_ret, WebConfigConst.WEB_RESULT_PASSWORD);

                if (wc_ret == null || wc_ret.Result == false)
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



     }
}
