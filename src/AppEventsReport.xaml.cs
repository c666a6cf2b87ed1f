/*
 * Shows a filtered report of application logger events in a data grid. Depending on
 * App.ConfigMode, the rows come from the local logger, from a kiosk over the LAN, or from a kiosk
 * through the web configuration server. On load the window localizes its texts and builds an event
 * checklist whose checked state comes from the saved PreviewEvents flags; on closing it writes the
 * checked items back to those flags. The Preview button reads the date interval, dispatches
 * through SelectFromDatabase and binds the first table of the returned DataSet to the grid. The
 * LAN and web paths block in polling loops that pump the dispatcher with App.DoEvents, so the busy
 * indicator's cancel button can set a shared flag that ends the wait.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Resources;
using System.IO;
using System.Threading;

using LorroTra.WebConfigWS;
using Xceed.Wpf.Toolkit;

namespace LorroTra
{
    //
    // AppEventsReport
    //

    public partial class AppEventsReport : BaseWindow
    {
        //
        // private members
        //
        private EnumCheckBoxCollection<AppLoggerEventType> _enumCheckedItemList = new EnumCheckBoxCollection<AppLoggerEventType>();
        /// <summary>
        /// Two alternating row backgrounds for the grid; DgPreview_LoadingRow switches between them
        /// by reference comparison, so they must remain two distinct brush instances.
        /// </summary>
        private SolidColorBrush _lightColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 0xEA, 0xEA, 0xEA));
        private SolidColorBrush _darkColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 0xFE, 0xFE, 0xFE));
        /// <summary>
        /// Brush for the current run of rows; null until the first row loads, then always one of
        /// the two brushes above.
        /// </summary>
        private SolidColorBrush _curColor = null;
        /// <summary>
        /// security_id of the previously loaded row; a change of id toggles the row colour.
        /// </summary>
        private string _lastSecondId = "";
        /// <summary>
        /// False while InitializeControls resets controls, so the date-interval SelectionChanged
        /// raised by setting SelectedIndex does not run ConfigControlsEventsEnabled mid-reset.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// Set by the busy indicator's cancel button and read by the polling loops of the LAN and
        /// web fetches; each fetch clears it before polling and again when it acts on it.
        /// </summary>
        private bool _busyCancelRequested = false;

        //
        // GetCheckedEvents
        //

        private List<AppLoggerEventType> GetCheckedEvents()
        {
            // Collects the values of checked items in list order; with nothing checked it returns
            // an empty list, which callers still pass on as the event filter.
            List<AppLoggerEventType> events = new List<AppLoggerEventType>();
            foreach (EnumCheckBoxItem<AppLoggerEventType> item in _enumCheckedItemList)
            {
                if (item.IsChecked) events.Add(item.Value);
            }
            return events;
        }

        //
        // AppEventsReport
        //

        public AppEventsReport()
        {
            InitializeComponent();
        }

        //
        // IniitializeStrings
        //

        [Localizable(false)]
        public void InitializeStrings()
        {
            // The configured title text is a format string that receives App.Title as its
            // argument.
            this.Title = String.Format(App.ConfigText("AppEventsReport1"), App.Title);
            this.btnPreview.Content = App.ConfigText("AEReportButtonPreview");
            this.dgcDayColumn.Header = App.ConfigText("ReportDay");
            this.dgcTimeColumn.Header = App.ConfigText("ReportTime");
            this.dgcEventColumn.Header = App.ConfigText("AEReportEventThing");
            this.dgcParamsColumn.Header = App.ConfigText("GridHeaderParams");
            this.tbLengthOfTime.Text = App.ConfigText("ReportLengthOfTime");
            this.tbEvents.Text = App.ConfigText("AEReportEvents"); 
            this.tbMessage.Text = App.ConfigText("AEReportMessage");
            this.tbWaitMessage.Text = App.ConfigText("__WaitPlease__");
            this.tbSelectKiosk.Text = App.ConfigText("SelectKiosk");
        }

        //
        // IniitializeControls
        //
        [Localizable(false)]
        public void InitializeControls()
        {
            // temporary ignore events
            _initialized = false;

            // date interval
            tbSeparator.Visibility = Visibility.Collapsed;
            // Both pickers start at now, so dtFrom.Value.Value and dtTo.Value.Value have values
            // for a request even when the chosen interval hides the pickers.
            dtFrom.Visibility = Visibility.Collapsed; dtFrom.Value = DateTime.Now;
            dtTo.Visibility = Visibility.Collapsed; dtTo.Value = DateTime.Now;
            // Raises cbDateInterval_SelectionChanged, which skips control configuration while
            // _initialized is false.
            cbDateInterval.SelectedIndex = 0;

            // events

            chcbEvents.ItemsSource = null;
            // Detaching the ItemsSource before clearing and reassigning it afterwards makes the
            // checklist rebind to the rebuilt collection.
            _enumCheckedItemList.Clear();
            try
            {
                // Each item starts checked when its flag is set in the saved PreviewEvents mask;
                // for a mask of StartApp|Print only those two start checked. The first three
                // events are offered for every App.Type. Keyboard sees only these three, and Basic
                // loses SendPostcard, ShowModule and CreatePhoto. Informer and Jobs lose Navigate,
                // BlockUrl, SendMail, SendPostcard and CreatePhoto.
                _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.StartApp, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.StartApp) != 0 });
                _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.CloseApp, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.CloseApp) != 0 });
                _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.RunConfigurator, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.RunConfigurator) != 0 });
                if (App.Type != AppType.Keyboard) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.SelectLanguage, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.SelectLanguage) != 0 });
                if (App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.Navigate, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.Navigate) != 0 });
                if (App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.BlockUrl, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.BlockUrl) != 0 });
                if (App.Type != AppType.Keyboard) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.AutoBack, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.AutoBack) != 0 });
                if (App.Type != AppType.Keyboard) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.Print, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.Print) != 0 });
                if (App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.SendMail, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.SendMail) != 0 });
                if (App.Type != AppType.Basic && App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.SendPostcard, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.SendPostcard) != 0 });
                if (App.Type != AppType.Basic && App.Type != AppType.Keyboard) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.ShowModule, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.ShowModule) != 0 });
                if (App.Type != AppType.Basic && App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.CreatePhoto, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.CreatePhoto) != 0 });
                if (App.Type != AppType.Keyboard) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.RunApp, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.RunApp) != 0 });
                if (App.Type != AppType.Keyboard) _enumCheckedItemList.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.ScreenSaver, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.ScreenSaver) != 0 });
            }
            catch (Exception e)
            {
                // If an add throws, the items added before it stay in the list and are still bound
                // below.
                System.Windows.MessageBox.Show(e.Message);
            }
            chcbEvents.ItemsSource = _enumCheckedItemList;

            // other controls
            tbMessage.Visibility = Visibility.Collapsed;
            tbWaitMessage.Visibility = Visibility.Collapsed;

            // here we can handle events
            _initialized = true;
        }

        //
        // UpdateSettings
        //

        public void UpdateSettings()
        {
            // Starts from None so the saved mask holds exactly the checked items; flags for
            // unchecked events, and for events not offered to this App.Type, end up cleared.
            AppLoggerEventType eEvents = AppLoggerEventType.None;
            foreach (EnumCheckBoxItem<AppLoggerEventType> item in _enumCheckedItemList)
            {
                if (item.IsChecked) eEvents |= item.Value;
            }
            App.Settings.Logger.PreviewEvents = eEvents;
        }

        //
        // ConfigControlsEventsEnabled
        //

        [Localizable(false)]
        private void ConfigControlsEventsEnabled()
        {
            // In LAN and web modes Preview needs a selected kiosk, since the fetch reads the
            // selected item; any other mode needs none.
            if (App.ConfigMode == ConfigMode.Lan)
            {
                btnPreview.IsEnabled = cbLanKiosks.SelectedItem != null;
            }
            else if (App.ConfigMode == ConfigMode.Web)
            {
                btnPreview.IsEnabled = cbWebKiosks.SelectedItem != null;
            }
            else
            {
                btnPreview.IsEnabled = true;
            }

            // Any change of mode, kiosk or interval hides earlier results and the no-events
            // message.
            tbMessage.Visibility = Visibility.Collapsed;
            dgPreview.Visibility = Visibility.Collapsed;

            if (cbDateInterval.SelectedValue != null)
            {
                // Day shows only the From picker; Days shows From, the separator and To; any other
                // interval hides all three.
                DateInterval interval = (DateInterval)cbDateInterval.SelectedEnumValue;
                switch (interval)
                {
                    case DateInterval.Day:
                    case DateInterval.Days:
                        dtFrom.Visibility = Visibility.Visible;
                        break;
                    default:
                        dtFrom.Visibility = Visibility.Collapsed;
                        break;
                }
                dtTo.Visibility = (interval == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
                tbSeparator.Visibility = (interval == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        //
        // GetAppEventsFromWeb
        //

        [Localizable(false)]
        private DataSet GetAppEventsFromWeb(DateInterval interval)
        {
            // Shows the busy indicator and pumps the dispatcher so it renders before the blocking
            // send.
            busy_indicator.IsBusy = true;
            App.DoEvents();

            // create message
            WebConfigMessage message = new WebConfigMessage();
            message.Command = WebConfigCommand.SendAppEvents;
            message.MessageID = Guid.NewGuid().ToString();
            message.Date = DateTime.Now;
            // The request targets one kiosk, the selected web kiosk, whose SelectedValue is cast
            // to an int id.
            message.KiosksID.Add((int)cbWebKiosks.SelectedValue);

            // Both dates are sent whatever the interval, together with the checked events, and the
            // whole parameter object travels as JSON in StringParam.
            AppLoggerParams param = new AppLoggerParams()
            {
                Interval = interval,
                DateFrom = dtFrom.Value.Value,
                DateTo = dtTo.Value.Value,
                Events = GetCheckedEvents()
            };

            message.StringParam = X.Json.SerializeToString(param);

            WebConfigClient client;
            WebConfigParam webConfigParam;
            string result;
            WebConfigResult webResult;
            DataSet ds;

            // post message
            if (!WebConfigMethods.SendMessage(message, this, true))
            {
                busy_indicator.IsBusy = true;
                return null;
            }

            // Reached only after SendMessage reported success; otherwise null was returned without
            // polling.
            App.DoEvents();
            // Cleared after the send so a cancel clicked earlier does not end this wait.
            _busyCancelRequested = false;

            // Polls the server for the reply carrying this MessageID until a result arrives, the
            // user cancels, or a call throws.
            while (true)
            {
                // start WebConfig service instance
                client = new WebConfigClient();
                // A fresh client with the current server URL is built on every pass.
                client.Url = App.UserSettings.WebConfig.ServerUrl;
                
                // Pumping the dispatcher here lets a click on the cancel button run
                // btnCancel_Click and set the flag checked next.
                App.DoEvents();
                if (_busyCancelRequested)
                {
                    _busyCancelRequested = false;
                    busy_indicator.IsBusy = false;
                    return null;
                }

                try
                {
                    // make web config instance
                    webConfigParam = new WebConfigParam();
                    // Customer, user credentials, machine MAC, app token and AppID identify the
                    // caller; the MessageID set below ties this query to the request posted above.
                    webConfigParam.CustomerID = App.UserSettings.WebConfig.CustomerID;
                    webConfigParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                    webConfigParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                    webConfigParam.Password = App.WebConfigLogin.WebConfigUser.Password;
                    webConfigParam.System_MAC = X.Sys.MAC;
                    webConfigParam.AppToken = App.Token;
                    webConfigParam.AppID = (int)App.Type;
                    webConfigParam.Message.MessageID = message.MessageID;

                    // get result message
                    result = client.GetWebConfigMessage(X.Json.SecureSerializeToString(webConfigParam, WebConfigConst.WEB_PARAM_PASSWORD));
                    // The query is encrypted with one constant password and the reply decrypted
                    // with another.
                    webResult = X.Json.SecureDeserializeFromString<WebConfigResult>(result, WebConfigConst.WEB_RESULT_PASSWORD);
                    // A null reply or Result false means no answer yet, so the loop polls again at
                    // once; otherwise the kiosk's DataSet is read from the JSON in the reply
                    // message's StringParam.
                    if (webResult == null || !webResult.Result) continue; // still waiting for a result

                    // deserialize result
                    ds = X.Json.DeserializeFromString<DataSet>(webResult.WebConfigMessage.StringParam);
                }
                catch (Exception e)
                {
                    App.ReportException(e);
                    // Any exception in the request or parsing is reported and ends polling with a
                    // null result.
                    ds = null;
                }
                // Reached after a result or an exception; only a pending reply loops back.
                break;
            }

            // Null on cancel or failure, which makes BtnPreview_Click show its error text.
            return ds;
        }

        //
        // GetAppEventsFromLan
        //

        [Localizable(false)]
        private DataSet GetAppEventsFromLan(DateInterval interval)
        {
            // create message
            busy_indicator.IsBusy = true;
            // Renders the busy indicator before the blocking send and wait.
            App.DoEvents();

            LanMessage message = new LanMessage();
            message.Command = LanCommand.SendAppEvents;
            message.MessageId = Guid.NewGuid().ToString();
            message.Date = DateTime.Now;
            AppLoggerParams param = new AppLoggerParams()
            {
                Interval = interval,
                DateFrom = dtFrom.Value.Value,
                DateTo = dtTo.Value.Value,
                Events = GetCheckedEvents()
            };
            message.StringParam = X.Json.SerializeToString(param);

            // The selected item is cast to LanKiosk; its Path locates the folder where the kiosk's
            // reply file appears.
            LanKiosk lanKiosk = cbLanKiosks.SelectedItem as LanKiosk;
            // The reply is expected as a file in the kiosk's LanUpdatesOut folder, named by the
            // MessageId built above.
            LanConfigMethods.SendFromLanConfigToKioskMessage(lanKiosk, message, null, null);

            // wait for responce
            App.DoEvents();
            // Cleared after the send so an earlier cancel does not end this wait.
            _busyCancelRequested = false;

            string messageId = message.MessageId;
            string path = Path.Combine(lanKiosk.Path, C.Folders.LanUpdatesOut);
            path = Path.Combine(path, messageId);
            LanResult lanResult;
            DataSet ds;

            // Loops, pumping the dispatcher on each pass, until the reply file exists or the user
            // cancels; no timeout ends it.
            while (true)
            {
                App.DoEvents();
                if (File.Exists(path))
                {
                    // The reply file is read as a zip whose StringResult holds the DataSet JSON;
                    // an empty result gives null at once.
                    lanResult = LanConfigMethods.GetResultFromZip(path);
                    if (X.String.IsEmpty(lanResult.StringResult)) return null;
                    try
                    {
                        ds = X.Json.DeserializeFromString<DataSet>(lanResult.StringResult);
                    }
                    catch (Exception e)
                    {
                        // A parse failure is reported and yields null instead of propagating to
                        // the caller.
                        App.ReportException(e);
                        ds = null;
                    }
                    return ds;
                }
                if (_busyCancelRequested)
                {
                    _busyCancelRequested = false;
                    break;
                }
            }

            // Only the cancel path hides the busy indicator here; BtnPreview_Click hides it after
            // every fetch.
            busy_indicator.IsBusy = false;
            return null;
        }

        //
        // SelectFromDatabase
        //

        [Localizable(false)]
        private DataSet SelectFromDatabase(DateInterval interval)
        {
            // Lan and Web fetch from the selected kiosk; any other mode reads the local AppLogger
            // with the same interval, dates and checked events.
            switch (App.ConfigMode)
            {
                case ConfigMode.Lan: return GetAppEventsFromLan(interval);
                case ConfigMode.Web: return GetAppEventsFromWeb(interval);
                default: return AppLogger.GetAppEventsDataSet(interval, dtFrom.Value.Value, dtTo.Value.Value, GetCheckedEvents());
            }
        }

        //
        // BtnPreview_Click
        //

        [Localizable(false)]
        private void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            DataSet ds;
            // Stays 0 unless a table was loaded.
            int rowCount = 0;

            // start busy showing
            busy_indicator.IsBusy = true;
            // Renders the busy indicator and wait message before the fetch blocks the UI thread.
            App.DoEvents();
            tbMessage.Visibility = Visibility.Collapsed;
            dgPreview.Visibility = Visibility.Collapsed;
            tbWaitMessage.Visibility = Visibility.Visible;

            try
            {
                // clear grid
                dgPreview.ItemsSource = null;
                App.DoEvents();

                // open collection of table views
                DateInterval interval = DateInterval.Allways;
                // With no interval selected, Allways is used.
                if (cbDateInterval.SelectedValue != null)
                    interval = (DateInterval)cbDateInterval.SelectedEnumValue;
                ds = SelectFromDatabase(interval);
                // Only the first table is shown; a null DataSet from cancel or failure makes this
                // line throw, and the catch below shows the error text.
                dgPreview.ItemsSource = ds.Tables[0].DefaultView;
                rowCount = ds.Tables[0].Rows.Count;

                // Blocks the UI thread for one second while the wait message and busy indicator
                // remain shown.
                System.Threading.Thread.Sleep(1000);

                tbWaitMessage.Visibility = Visibility.Collapsed;
                tbMessage.Text = App.ConfigText("AEReportMessage");
                // Exactly one of message and grid is shown: with 0 rows the no-events message
                // appears and the grid stays hidden, with 5 rows the grid appears.
                tbMessage.Visibility = rowCount == 0 ? Visibility.Visible : Visibility.Collapsed;
                dgPreview.Visibility = rowCount != 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception exception)
            {
                App.ReportException(exception);

                tbWaitMessage.Visibility = Visibility.Collapsed;
                // The message shows the configured error text; the success path reloads the normal
                // no-events text each time.
                tbMessage.Text = App.ConfigText("__Error1__");
                tbMessage.Visibility = Visibility.Visible;
            }

            // stop busy showing
            busy_indicator.IsBusy = false;
            // Reached on success and on failure alike, so Preview always ends with the busy
            // indicator hidden and the new visibilities rendered.
            App.DoEvents();
        }

        //
        // DgPreview_LoadingRow
        //

        [Localizable(false)]
        private void DgPreview_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The first row starts from the light brush. Each row whose security_id differs from
            // the previous row's flips the brush, so runs of equal ids share a shade: ids A, A, B
            // give two rows of one shade and a third of the other.
            if (_curColor == null) _curColor = _lightColor;

            DataRowView rowView = e.Row.Item as DataRowView;
            if (rowView != null)
            {
                DataRow row = rowView.Row;
                // The result table is read through a string column named security_id.
                string secondId = (string)row["security_id"];
                if (secondId != _lastSecondId)
                {
                    _lastSecondId = secondId;
                    if (_curColor == _lightColor) _curColor = _darkColor; else _curColor = _lightColor;
                }
                // Rows whose Item is not a DataRowView keep their default background.
                e.Row.Background = _curColor;
            }
        }

        //
        // cbDateInterval_SelectionChanged
        //

        private void cbDateInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clears results so the grid never shows rows fetched for a different interval.
            dgPreview.ItemsSource = null;
            App.DoEvents();

            // Skipped while InitializeControls runs, since it sets SelectedIndex before the
            // controls are ready.
            if (_initialized)
            {
                ConfigControlsEventsEnabled();
            }
        }

        //
        // ChkcbEvents_ItemSelectionChanged
        //

        private void ChkcbEvents_ItemSelectionChanged(object sender, Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs e)
        {
            // Changing the event selection hides the message and drops shown rows.
            tbMessage.Visibility = Visibility.Collapsed;
            dgPreview.ItemsSource = null;
            App.DoEvents();
        }

        //
        // DtFrom_ValueChanged
        //

        private void DtFrom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Changing the start date drops rows fetched for the previous range.
            dgPreview.ItemsSource = null;
            App.DoEvents();
        }

        //
        // DtTo_ValueChanged
        //

        private void DtTo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Changing the end date drops rows fetched for the previous range.
            dgPreview.ItemsSource = null;
            App.DoEvents();
        }

        //
        // ConfigPanel_IsVisibleChanged
        //

        private void ConfigPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Drops shown rows whenever the config panel's visibility changes.
            dgPreview.ItemsSource = null;
            App.DoEvents();
        }

        //
        // Window_Loaded
        //

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Texts and controls are set on each load; InitializeControls reloads the checklist
            // from the saved flags.
            InitializeStrings();
            InitializeControls();
        }

        //
        // Window_Closing
        //

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Persists the checked events so the next InitializeControls starts with the same
            // selection.
            UpdateSettings();
        }

        //
        // BaseWindow_OnFirstTimeShow
        //

        [Localizable(false)]
        private void BaseWindow_OnFirstTimeShow(object sender, RoutedEventArgs e)
        {
            this.ScaleAndCenterOverOwner(0.9, 0.9);

            // configuration mode controls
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

                // Without the kiosk list file the combo stays empty, so Preview stays disabled in
                // LAN mode.
                if (File.Exists(App.LanKiosksFilePath))
                {
                    LanKioskCollection all_kiosks = X.Json.Deserialize<LanKioskCollection>(App.LanKiosksFilePath);
                    // Only kiosks marked Enabled are offered.
                    IEnumerable<LanKiosk> enabled_kiosks = from a in all_kiosks where a.Enabled == true select a;
                    cbLanKiosks.ItemsSource = enabled_kiosks;
                }
            }
            if (App.ConfigMode == ConfigMode.Web)
            {
                tbSelectKiosk.Visibility = Visibility.Visible;
                cbLanKiosks.Visibility = Visibility.Collapsed;
                cbWebKiosks.Visibility = Visibility.Visible;

                // ReadKioskList receives both the busy indicator and the web kiosk combo it is to
                // fill.
                WebConfigMethods.ReadKioskList(busy_indicator, cbWebKiosks);
            }

            // Runs after the kiosk controls are set, so Preview's enabled state reflects whether a
            // kiosk is selected.
            ConfigControlsEventsEnabled();
        }

        //
        // cbLanKiosks_SelectionChanged
        //

        private void cbLanKiosks_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selecting a LAN kiosk can enable Preview and hides stale results.
            ConfigControlsEventsEnabled();
        }

        //
        // cbWebKiosks_SelectionChanged
        //

        private void cbWebKiosks_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selecting a web kiosk can enable Preview and hides stale results.
            ConfigControlsEventsEnabled();
        }
        
        //
        // btnCancel_Click
        //

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only sets the flag; the LAN or web polling loop sees it on its next pass after
            // DoEvents and stops waiting.
            _busyCancelRequested = true;
        }

        //
        // Busy_indicator_Loaded
        //

        private void Busy_indicator_Loaded(object sender, RoutedEventArgs ev)
        {
            // The cancel button and text sit inside the busy indicator's visual tree and are found
            // by name; a missing one keeps its default content.
            Button button = X.UI.FindChild<Button>(busy_indicator, "cancelBusyButton");
            if (button != null) button.Content = App.ConfigText("ButtonCancel");

            TextBlock textBlock = X.UI.FindChild<TextBlock>(busy_indicator, "BusyContentText");
            if (textBlock != null) textBlock.Text = App.ConfigText("__WaitPlease__");
        }
    }
}
