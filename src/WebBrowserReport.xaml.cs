/*
 * Shows a preview grid of browsed URLs for a chosen date interval and report type, fetched from
 * one of three sources chosen by App.ConfigMode: the local AppLogger, a LAN kiosk through a shared
 * folder, or a web configuration server. Window_Loaded sets the texts and resets the controls, and
 * the first-show handler decides which kiosk selector is visible before UpdateControls sets what
 * Preview and the date pickers allow. Clicking Preview calls GetData, which blocks the UI thread
 * but pumps events with App.DoEvents while it waits, so the shared _cancel flag set by
 * btnCancel_Click can end the LAN and web waits. Changes to the dates, the interval or panel
 * visibility empty the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using LorroTra.WebConfigWS;

namespace LorroTra
{
    public partial class WebBrowserReport : BaseWindow
    {
        #region Constructor
        public WebBrowserReport()
        {
            InitializeComponent();
        }
        #endregion


        #region InitializeStrings
        public void InitializeStrings()
        {
            // The CR20_Title text is a format string whose placeholder receives App.Title.
            Title = string.Format(App.ConfigText(ConfigName.CR20_Title), App.Title);

            btnPreview.Content = App.ConfigText(ConfigName.WBR02);
            dgcDayColumn.Header = App.ConfigText(ConfigName.WBR20);
            dgcTimeColumn.Header = App.ConfigText(ConfigName.WBR21);
            dgcUrlColumn.Header = App.ConfigText(ConfigName.WBR22);

            tbLengthOfTime.Text = App.ConfigText(ConfigName.WBR03);
            tbReportType.Text = App.ConfigText(ConfigName.WBR04);

            tbMessage.Text = App.ConfigText(ConfigName.WBR10);
            tbWaitMessage.Text = App.ConfigText(ConfigName.WBR11);

            tbSelectKiosk.Text = App.ConfigText(ConfigName.WBR01);
        }
        #endregion


        #region InitializeControls
        public void InitializeControls()
        {
            // Lowering the flag stops the SelectedIndex assignment below from running
            // UpdateControls through the selection-changed handler, and it is raised again at the
            // end.
            _CanDoMoreInitialization = false;

            tbSeparator.Visibility = Visibility.Collapsed;
            dtFrom.Visibility = Visibility.Collapsed;
            // Both pickers get a value even while hidden, because every data path reads
            // dtFrom.Value.Value and dtTo.Value.Value whatever interval is chosen.
            dtFrom.Value = DateTime.Now;
            dtTo.Visibility = Visibility.Collapsed;
            dtTo.Value = DateTime.Now;

            cbDateInterval.SelectedIndex = 0;

            tbMessage.Visibility = Visibility.Collapsed;
            tbWaitMessage.Visibility = Visibility.Collapsed;

            _CanDoMoreInitialization = true;
        }
        #endregion


        #region UpdateSettings
        /// <summary>
        /// Called from Window_Closing, and its body is empty, so closing stores nothing.
        /// </summary>
        public void UpdateSettings()
        {
        }
        #endregion


        #region UpdateControls
        /// <summary>
        /// Sets the Preview button and the date pickers from the current mode and selections, and
        /// hides any earlier result.
        /// </summary>
        private void UpdateControls()
        {
            // In Lan and Web modes Preview needs a kiosk selected in that mode's combo box, and in
            // Local mode it is always enabled.
            if (App.ConfigMode == ConfigMode.Lan)
                btnPreview.IsEnabled = (cbLanKiosks.SelectedItem != null);
            else if (App.ConfigMode == ConfigMode.Web)
                btnPreview.IsEnabled = (cbWebKiosks.SelectedItem != null);
            else
                btnPreview.IsEnabled = true;

            tbMessage.Visibility = Visibility.Collapsed;
            dgPreview.Visibility = Visibility.Collapsed;

            // With no interval selected, the date pickers keep their current visibility.
            if (cbDateInterval.SelectedValue == null) return;
            DateInterval di = (DateInterval)cbDateInterval.SelectedEnumValue;

            // Day shows only the From picker, Days shows From, To and the separator between them,
            // and any other interval hides all three.
            dtFrom.Visibility = (di == DateInterval.Day || di == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
            dtTo.Visibility = (di == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
            tbSeparator.Visibility = (di == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion


        #region GetDataFromWebConfig
        /// <summary>
        /// Sends a report request for the selected web kiosk to the server, then polls the server
        /// for the reply carrying the same message ID until a successful result arrives, cancel is
        /// pressed or a call throws.
        /// </summary>
        private DataSet GetDataFromWebConfig(DateInterval di)
        {
            busy_indicator.IsBusy = true;
            App.DoEvents();

            WebConfigMessage wMsg = new WebConfigMessage();
            wMsg.Command = WebConfigCommand.SendWebBrowserReport;
            wMsg.MessageID = Guid.NewGuid().ToString();
            wMsg.Date = DateTime.Now;
            // SelectedValue is cast straight to Int32, so a web kiosk must be selected, and
            // UpdateControls keeps Preview disabled until one is.
            wMsg.KiosksID.Add((Int32)cbWebKiosks.SelectedValue);
            
            AppLoggerParams cParams = new AppLoggerParams();
            cParams.Interval = di;
            cParams.DateFrom = dtFrom.Value.Value;
            cParams.DateTo = dtTo.Value.Value;
            cParams.WebBrowserReportType = cbreportType.SelectedEnumValue;
            // The interval, both dates and the report type travel as JSON in StringParam.
            wMsg.StringParam = X.Json.SerializeToString(cParams);

            if (!WebConfigMethods.SendMessage(wMsg, this, true))
            {
                busy_indicator.IsBusy = true;
                return null;
            }

            App.DoEvents();
            _cancel = false;

            String ws_result;
            WebConfigClient wcfs;

            // Each pass builds a new client and pumps events first, so a cancel click is seen
            // before the next request is made.
            while (true)
            {
                wcfs = new WebConfigClient();
                wcfs.Url = App.UserSettings.WebConfig.ServerUrl;

                App.DoEvents();
                if (_cancel)
                {
                    _cancel = false;
                    busy_indicator.IsBusy = false;
                    return null;
                }

                try
                {
                    WebConfigParam wParam = new WebConfigParam();
                    wParam.CustomerID = App.UserSettings.WebConfig.CustomerID;
                    wParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                    wParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                    wParam.Password = App.WebConfigLogin.WebConfigUser.Password;
                    wParam.System_MAC = LorroTra.X.Sys.MAC;
                    wParam.AppToken = App.Token;
                    wParam.AppID = (int)App.Type;

                    // Only the message ID of the inner message is filled in, which ties this poll
                    // to the request sent above.
                    wParam.Message.MessageID = wMsg.MessageID;

                    // The request is serialized with SecureSerializeToString under
                    // WEB_PARAM_PASSWORD, and the reply is read back under the separate
                    // WEB_RESULT_PASSWORD.
                    ws_result = wcfs.GetWebConfigMessage(X.Json.SecureSerializeToString(wParam, WebConfigConst.WEB_PARAM_PASSWORD));

                    WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(ws_result, WebConfigConst.WEB_RESULT_PASSWORD);
                    // A null or unsuccessful result starts another pass at once, with no delay
                    // between requests.
                    if (result == null || !result.Result)
                        continue;

                    // The reply's StringParam carries the report as a JSON-serialized DataSet.
                    return X.Json.DeserializeFromString<DataSet>(result.WebConfigMessage.StringParam);
                }
                catch (Exception exc)
                {
                    // Any exception from building the request, calling the server or deserializing
                    // ends the wait with null after it is reported.
                    App.ReportException(exc);
                    return null;
                }
            }
        }
        #endregion


        #region GetDataFromLanConfig
        /// <summary>
        /// Sends the request to the selected LAN kiosk, then waits for a reply file named after the
        /// message ID in that kiosk's LanUpdatesOut folder.
        /// </summary>
        private DataSet GetDataFromLanConfig(DateInterval di)
        {
            busy_indicator.IsBusy = true;
            App.DoEvents();

            LanMessage msg = new LanMessage();

            msg.Command = LanCommand.SendWebBrowserReport;
            msg.MessageId = Guid.NewGuid().ToString();
            msg.Date = DateTime.Now;

            AppLoggerParams cParams = new AppLoggerParams();
            cParams.Interval = di;
            cParams.DateFrom = dtFrom.Value.Value;
            cParams.DateTo = dtTo.Value.Value;
            cParams.WebBrowserReportType = cbreportType.SelectedEnumValue;
            msg.StringParam = X.Json.SerializeToString(cParams);

            LanKiosk kiosk = cbLanKiosks.SelectedItem as LanKiosk;
            LanConfigMethods.SendFromLanConfigToKioskMessage(kiosk, msg, null, null);

            App.DoEvents();
            _cancel = false;

            String id = msg.MessageId;
            // The wait path is kiosk.Path joined with C.Folders.LanUpdatesOut and then the GUID
            // string, so each request waits for its own file.
            String wait_file = Path.Combine(kiosk.Path, C.Folders.LanUpdatesOut);
            wait_file = Path.Combine(wait_file, id);

            // The loop spins without sleeping and pumps events on each pass, and it ends only when
            // the file appears or cancel is set.
            while (true)
            {
                App.DoEvents();
                if (File.Exists(wait_file))
                {
                    LanResult result = LanConfigMethods.GetResultFromZip(wait_file);
                    // An empty result string gives null rather than an empty DataSet.
                    if (X.String.IsEmpty(result.StringResult))
                        return null;

                    try
                    {
                        return X.Json.DeserializeFromString<DataSet>(result.StringResult);
                    }
                    catch (Exception exc)
                    {
                        App.ReportException(exc);
                        return null;
                    }
                }
                else
                    if (_cancel)
                    {
                        // Clears the flag before leaving, so a cancel cannot carry over to the
                        // next request.
                        _cancel = false;
                        break;
                    }
            }
            
            // Reached only through cancellation, which hides the busy indicator before returning
            // null.
            busy_indicator.IsBusy = false;
            return null;
        }
        #endregion


        #region GetData
        /// <summary>
        /// Chooses the source by App.ConfigMode, and Local or any other mode reads the local
        /// AppLogger directly with the picker dates and report type.
        /// </summary>
        private DataSet GetData(DateInterval di)
        {
            switch (App.ConfigMode)
            {
                case ConfigMode.Lan:
                    return GetDataFromLanConfig(di);

                case ConfigMode.Web:
                    return GetDataFromWebConfig(di);

                default:
                    return AppLogger.GetWebBrowserUrlsDataSet(di, dtFrom.Value.Value, dtTo.Value.Value, cbreportType.SelectedEnumValue);
            }
        }
        #endregion



        #region btnPreview_Click
        /// <summary>
        /// Runs the whole fetch on the UI thread, and the App.DoEvents calls let the busy indicator
        /// and wait message draw before it starts.
        /// </summary>
        private void btnPreview_Click(object sender, RoutedEventArgs e)
        {
            busy_indicator.IsBusy = true;
            App.DoEvents();

            tbMessage.Visibility = Visibility.Collapsed;
            dgPreview.Visibility = Visibility.Collapsed;
            tbWaitMessage.Visibility = Visibility.Visible;

            Int32 rows = 0;
            try
            {
                dgPreview.ItemsSource = null;            
                App.DoEvents();
                
                // With no interval selected, the report uses DateInterval.Allways.
                DateInterval di = DateInterval.Allways;
                if (cbDateInterval.SelectedValue != null)
                    di = (DateInterval)cbDateInterval.SelectedEnumValue;

                DataSet ds = GetData(di);

                // Only the first table of the returned DataSet is shown and counted.
                dgPreview.ItemsSource = ds.Tables[0].DefaultView;        
                rows = ds.Tables[0].Rows.Count;

                // Holds the UI thread for one second before the wait message is hidden.
                System.Threading.Thread.Sleep(1000);
                tbWaitMessage.Visibility = Visibility.Collapsed;
                tbMessage.Text = App.ConfigText(ConfigName.WBR10);
                // Zero rows shows the WBR10 message instead of the grid, and any other count shows
                // the grid and keeps the message hidden.
                tbMessage.Visibility = (rows == 0) ? Visibility.Visible : Visibility.Collapsed;
                dgPreview.Visibility = (rows != 0) ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception exc)
            {
                // Any exception from the fetch or from reading its result is reported, and the
                // WBR23 text is shown in place of a result.
                App.ReportException(exc);
                tbWaitMessage.Visibility = Visibility.Collapsed;
                tbMessage.Text = App.ConfigText(ConfigName.WBR23);
                tbMessage.Visibility = Visibility.Visible;
            }

            busy_indicator.IsBusy = false;
            App.DoEvents();
        }
        #endregion

        #region SolidColorBrush mga_url
        /// <summary>
        /// Rows switch between these two near-white brushes, and _LastUrl and _AlternatingBrush
        /// keep their values from one row to the next and across reloads.
        /// </summary>
        private SolidColorBrush _AlternatingBrushDefault = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 234, 234, 234));
        private SolidColorBrush _AlternatingBrushAlternative = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 254, 254, 254));
        private SolidColorBrush _AlternatingBrush = null;
        private String _LastUrl = "";
        #endregion


        #region dgPreview_LoadingRow
        /// <summary>
        /// Groups rows by URL, switching the background only when a row's URL differs from the one
        /// before it. For URLs a, a, b, starting with the default brush and an empty _LastUrl, row
        /// a flips to the alternative brush, the second a keeps it, and b flips back to the
        /// default.
        /// </summary>
        private void dgPreview_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (_AlternatingBrush == null)
                _AlternatingBrush = _AlternatingBrushDefault;

            DataRowView rv = e.Row.Item as DataRowView;
            if (rv != null)
            {
                DataRow row = rv.Row;

                // Reads the column named URL, so the loaded table must contain it.
                String currentUrl = (String)row["URL"];
                if (currentUrl != _LastUrl)
                {
                    _LastUrl = currentUrl;

                    if (_AlternatingBrush == _AlternatingBrushDefault)
                        _AlternatingBrush = _AlternatingBrushAlternative;
                    else
                        _AlternatingBrush = _AlternatingBrushDefault;
                }

                e.Row.Background = _AlternatingBrush;
            }
        }
        #endregion


        #region cbDateInterval_SelectionChanged
        private void cbDateInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Empties the grid whenever the interval changes, and UpdateControls runs only once
            // InitializeControls has finished.
            dgPreview.ItemsSource = null;
            App.DoEvents();

            if (_CanDoMoreInitialization)
                UpdateControls();
        }
        #endregion

        #region dtFrom_ValueChanged
        private void dtFrom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A changed date makes the shown rows out of date, so the grid is emptied.
            dgPreview.ItemsSource = null;
            App.DoEvents();
        }
        #endregion

        #region dtTo_ValueChanged
        private void dtTo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            dgPreview.ItemsSource = null;
            App.DoEvents();
        }
        #endregion

        #region Window
        private void ConfigPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Empties the grid whenever this panel's visibility changes.
            dgPreview.ItemsSource = null;
            App.DoEvents();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeStrings();
            InitializeControls();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateSettings();
        }
        #endregion

        #region BaseWindow_OnFirstTimeShow
        private void BaseWindow_OnFirstTimeShow(object sender, RoutedEventArgs e)
        {
            // Sizes the window to 90 percent of its owner and centers it, then shows the kiosk
            // selector for the current mode and fills it.
            this.ScaleAndCenterOverOwner(0.9, 0.9);

            if (App.ConfigMode == ConfigMode.Local)
            {
                tbSelectKiosk.Visibility = Visibility.Collapsed;
                cbLanKiosks.Visibility = Visibility.Collapsed;
                cbWebKiosks.Visibility = Visibility.Collapsed;
            }
            else if (App.ConfigMode == ConfigMode.Lan)
            {
                tbSelectKiosk.Visibility = Visibility.Visible;
                cbLanKiosks.Visibility = Visibility.Visible;
                cbWebKiosks.Visibility = Visibility.Collapsed;

                // Without the kiosks file the LAN list stays empty, so Preview stays disabled.
                if(File.Exists(App.LanKiosksFilePath))
                {
                    LanKioskCollection kiosks = X.Json.Deserialize<LanKioskCollection>(App.LanKiosksFilePath);
                    // Only enabled kiosks are listed, and the Where query goes to the combo box
                    // without being evaluated first.
                    IEnumerable<LanKiosk> kw = kiosks.Where(a => a.Enabled);
                    cbLanKiosks.ItemsSource = kw;
                }
            }

            if (App.ConfigMode == ConfigMode.Web)
            {
                tbSelectKiosk.Visibility = Visibility.Visible;
                cbLanKiosks.Visibility = Visibility.Collapsed;
                cbWebKiosks.Visibility = Visibility.Visible;

                // Loads the web kiosk list into cbWebKiosks, passing the busy indicator along with
                // it.
                WebConfigMethods.ReadKioskList(busy_indicator, cbWebKiosks);
            }

            // Sets the starting state of Preview and the date pickers now that the kiosk lists are
            // in place.
            UpdateControls();
        }
        #endregion

        #region cbLanKiosks_SelectionChanged
        private void cbLanKiosks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_CanDoMoreInitialization)
                UpdateControls();
        }
        #endregion

        #region cbWebKiosks_SelectionChanged
        private void cbWebKiosks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_CanDoMoreInitialization)
                UpdateControls();
        }
        #endregion


        #region Boleano _cancel
        /// <summary>
        /// Set by btnCancel_Click and read inside the LAN and web wait loops, which clear it before
        /// the wait and again when a cancel stops it.
        /// </summary>
        private Boolean _cancel = false;
        #endregion

        #region Boolean _CanDoMoreInitialization
        /// <summary>
        /// Stays false until InitializeControls finishes, so the selection-change handlers skip
        /// UpdateControls during startup.
        /// </summary>
        private Boolean _CanDoMoreInitialization = false;
        #endregion

        #region btnCancel_Click
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _cancel = true;
        }
        #endregion

        #region busy_indicator_Loaded
        private void busy_indicator_Loaded(object sender, RoutedEventArgs e)
        {
            // Looks up the cancel button and wait text inside the busy indicator by name and sets
            // their localized texts, and a child that is not found is skipped.
            Button btnCancelx = X.UI.FindChild<Button>(busy_indicator, "btnCancel");
            if (btnCancelx != null) btnCancelx.Content = App.ConfigText(ConfigName.GLOBAL_NAME_02);

            TextBlock tbWaitx = X.UI.FindChild<TextBlock>(busy_indicator, "tbWait");
            if (tbWaitx != null) tbWaitx.Text = App.ConfigText(ConfigName.GLOBAL_NAME_01);
        }
        #endregion

        /// <summary>
        /// Like the other selection handlers, this runs UpdateControls only after initialization is
        /// done.
        /// </summary>
        private void cbreportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_CanDoMoreInitialization)
                UpdateControls();
        }
    }
}
