/*
 * Lets the user filter application log entries by date interval and event type, query them from
 * the SQLite Log table and preview up to 1000 rows in a grid. The event checkboxes are seeded from
 * the flags in App.Settings.Logger.PreviewEvents, and UpdateSettings writes the checked ones back
 * as a combined flag value. The Preview button turns the current filters into a WHERE clause, runs
 * it and binds the result to the grid. The grid's LoadingRow handler switches between two
 * background brushes whenever the Day value changes, and any change to a filter clears the shown
 * results.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Threading;
using System.Data;
using System.Data.SQLite;
namespace LorroTra {
    public partial class AppLoggerPreviewConfigPanel : ConfigPanel {
        /// <summary>
        /// One item per event type that the current App.Type may show; bound to chcbEvents and read
        /// by both UpdateSettings and the preview query.
        /// </summary>
        private EnumCheckBoxCollection<AppLoggerEventType> checkboxCollection;
        /// <summary>
        /// Two light shades that alternate per day group; lastRowBrush is the brush given to the
        /// previous loaded row and stays null until the first row loads.
        /// </summary>
        private System.Windows.Media.SolidColorBrush brushOdd, brushEven, lastRowBrush;
        /// <summary>
        /// Day value of the previous loaded row; a different value flips lastRowBrush.
        /// </summary>
        private String lastDayValue;
        public AppLoggerPreviewConfigPanel()
            : base() {
            checkboxCollection = new EnumCheckBoxCollection<AppLoggerEventType>();
            brushOdd = new SolidColorBrush(Color.FromArgb(0xFF, 0xEA, 0xEA, 0xEA));
            brushEven = new SolidColorBrush(Color.FromArgb(0xFF, 0xFE, 0xFE, 0xFE));
            lastRowBrush = null;
            lastDayValue = "";
            // The fields above are assigned before the XAML loads, so any handler it wires up
            // finds the brushes and the collection ready.
            InitializeComponent();
        }
        public override void InitializeStrings() {
            base.InitializeStrings();
            this.tbTitle.Text = App.ConfigText("AppLogger_SetupText");
            this.btnPreview.Content = App.ConfigText("AppLogger_Preview");
            this.dgcDayColumn.Header = App.ConfigText("AppLogger_Day");
            this.dgcTimeColumn.Header = App.ConfigText("AppLogger_Time");
            this.dgcEventColumn.Header = App.ConfigText("AppLogger_Event");
            this.dgcParamsColumn.Header = App.ConfigText("AppLogger_Params");
            this.tbLengthOfTime.Text = App.ConfigText("AppLogger_LengthOfTime");
            this.tbEvents.Text = App.ConfigText("AppLogger_Events");
            this.tbMessage.Text = App.ConfigText("AppLogger_NoLogMessage");
            this.tbWaitMessage.Text = App.ConfigText("AppLogger_Wait");
        }
        public override void InitializeControls() {
            base.InitializeControls();
            // Turned off for the setup below so that setting SelectedIndex does not run
            // ShowRespectiveControls; it is turned back on at the end of the method.
            this.CanRaiseModifySettingsEvent = false;
            this.tbSeparator.Visibility = Visibility.Collapsed;
            this.dtFrom.Visibility = Visibility.Collapsed;
            this.dtFrom.Value = DateTime.Now;
            this.dtTo.Visibility = Visibility.Collapsed;
            this.dtTo.Value = DateTime.Now;
            // With the flag off, this selection leaves the date pickers collapsed as set just
            // above.
            this.cbDateInterval.SelectedIndex = 0;
            // The checkbox control is detached while the collection is rebuilt and attached again
            // after the try block.
            this.chcbEvents.ItemsSource = null;
            checkboxCollection.Clear();
            try {
                // Each IsChecked is a flag test: with PreviewEvents = StartApp | Print, only the
                // StartApp and Print items start checked.
                checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.StartApp, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.StartApp)==AppLoggerEventType.StartApp});
                checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.CloseApp, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.CloseApp) == AppLoggerEventType.CloseApp });
                checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.RunConfigurator, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.RunConfigurator) == AppLoggerEventType.RunConfigurator });
                // The App.Type checks limit the list: Keyboard gets only StartApp, CloseApp and
                // RunConfigurator; Informer and Jobs lose Navigate, BlockUrl, SendMail,
                // SendPostcard and CreatePhoto; Basic loses SendPostcard, ShowModule and
                // CreatePhoto.
                if (App.Type != AppType.Keyboard) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.SelectLanguage, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.SelectLanguage) == AppLoggerEventType.SelectLanguage });
                if (App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.Navigate, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.Navigate) == AppLoggerEventType.Navigate });
                if (App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.BlockUrl, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.BlockUrl) == AppLoggerEventType.BlockUrl });
                if (App.Type != AppType.Keyboard) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.AutoBack, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.AutoBack) == AppLoggerEventType.AutoBack });
                if (App.Type != AppType.Keyboard) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.Print, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.Print) == AppLoggerEventType.Print });
                if (App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.SendMail, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.SendMail) == AppLoggerEventType.SendMail });
                if (App.Type != AppType.Basic && App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.SendPostcard, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.SendPostcard) == AppLoggerEventType.SendPostcard });
                if (App.Type != AppType.Basic && App.Type != AppType.Keyboard) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.ShowModule, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.ShowModule) == AppLoggerEventType.ShowModule });
                if (App.Type != AppType.Basic && App.Type != AppType.Keyboard && App.Type != AppType.Informer && App.Type != AppType.Jobs) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.CreatePhoto, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.CreatePhoto) == AppLoggerEventType.CreatePhoto });
                if (App.Type != AppType.Keyboard) checkboxCollection.Add(new EnumCheckBoxItem<AppLoggerEventType>() { Value = AppLoggerEventType.RunApp, IsChecked = (App.Settings.Logger.PreviewEvents & AppLoggerEventType.RunApp) == AppLoggerEventType.RunApp });
            }
            catch (Exception ex) {
                // On failure the items added so far stay in the collection and are still bound
                // below.
                MessageBox.Show(ex.Message);
            }
            this.chcbEvents.ItemsSource = checkboxCollection;
            this.tbMessage.Visibility = Visibility.Collapsed;
            this.tbWaitMessage.Visibility = Visibility.Collapsed;
            this.CanRaiseModifySettingsEvent = true;
        }

        /// <summary>
        /// Builds the flags from the checked items alone, so unchecked events and events hidden for
        /// this App.Type end up cleared; checking CloseApp and RunApp stores CloseApp | RunApp.
        /// </summary>
        public override void UpdateSettings() {
            base.UpdateSettings();
            AppLoggerEventType previewEvents = AppLoggerEventType.None;
            foreach (EnumCheckBoxItem<AppLoggerEventType> item in checkboxCollection) {
                if (item.IsChecked) previewEvents |= item.Value;
            }
            App.Settings.Logger.PreviewEvents = previewEvents;
        }
        private void ShowRespectiveControls() {
            this.tbMessage.Visibility = Visibility.Collapsed;
            // With nothing selected, the pickers keep their current visibility.
            if (this.cbDateInterval.SelectedValue == null) return;
            DateInterval dateInterval = (DateInterval)this.cbDateInterval.SelectedEnumValue;
            // Day shows only the From picker; Days shows From, the separator and To; any other
            // interval hides all three.
            this.dtFrom.Visibility = (dateInterval == DateInterval.Day || dateInterval == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
            this.dtTo.Visibility = (dateInterval == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
            this.tbSeparator.Visibility = (dateInterval == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// Builds the query as DATE conditions on Day, joined by AND with an OR group of checked
        /// events, then fills the grid and shows either the no-rows message or an error message.
        /// </summary>
        private void btnPreview_Click(object sender, RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            this.tbMessage.Visibility = Visibility.Collapsed;
            this.tbWaitMessage.Visibility = Visibility.Visible;
            int n = 0;
            try {
                this.dgPreview.ItemsSource = null;
                App.DoEvents();
                // Allways is the default when nothing is selected and adds no date condition.
                DateInterval dateInterval = DateInterval.Allways;
                if (cbDateInterval.SelectedValue != null) dateInterval = (DateInterval)cbDateInterval.SelectedEnumValue;
                String dateCondition = "";
                DateTime dt;
                if (dateInterval == DateInterval.Today) {
                    dt = DateTime.Now;
                    // Compares calendar dates only, as DATE('yyyy-MM-dd'), so entries at any time
                    // of that day match.
                    dateCondition = "WHERE DATE(Day)=DATE('" + dt.ToString("yyyy-MM-dd") + "')";
                }
                else if (dateInterval == DateInterval.Day) {
                    // An empty picker makes .Value.Value throw, which ends in the catch block and
                    // shows the error message.
                    dt = this.dtFrom.Value.Value;
                    dateCondition = String.Format("WHERE DATE(Day)=DATE('{0}')", dt.ToString("yyyy-MM-dd"));
                }
                else if (dateInterval == DateInterval.Days) {
                    DateTime dtFrom1 = this.dtFrom.Value.Value;
                    DateTime dtTo1 = this.dtTo.Value.Value;
                    // Both ends are inclusive; a From date later than To matches no rows.
                    dateCondition = String.Format("WHERE DATE(Day)>=DATE('{0}') AND DATE(Day)<=DATE('{1}')", dtFrom1.ToString("yyyy-MM-dd"), dtTo1.ToString("yyyy-MM-dd"));
                }
                String eventCondition = "";
                foreach (EnumCheckBoxItem<AppLoggerEventType> item in this.checkboxCollection) {
                    // The enum value formats as its name, so StartApp and Print checked give
                    // "Event='StartApp' OR Event='Print' OR ", and the trailing "OR " is cut next.
                    if (item.IsChecked) eventCondition += String.Format("Event='{0}' OR ", item.Value);
                }
                // With no event checked the string stays empty and no event filter is added, so
                // every event type is returned.
                if (!String.IsNullOrWhiteSpace(eventCondition)) {
                    if (eventCondition.EndsWith("OR ")) eventCondition = eventCondition.Substring(0, eventCondition.Length - 3);
                    eventCondition = "(" + eventCondition + ")";
                }
                if (!String.IsNullOrWhiteSpace(eventCondition)) {
                    // Without a date condition the event group becomes the whole WHERE clause;
                    // otherwise it is joined with AND, giving "WHERE DATE(Day)=... AND
                    // (Event='...' OR ...)".
                    if (String.IsNullOrWhiteSpace(dateCondition)) dateCondition = "WHERE " + eventCondition;
                    else dateCondition = dateCondition + " AND " + eventCondition;
                }
                // Orders newest first by Day and then by ID within a day, and returns at most 1000
                // rows.
                String sql = String.Format("SELECT * FROM Log {0} ORDER BY Day DESC, ID DESC LIMIT 1000", dateCondition);
                SQLiteConnection cn = new SQLiteConnection(App.AppDBConnectionString);
                cn.Open();
                SQLiteCommand cm = new SQLiteCommand();
                cm.Connection = cn;
                DataSet ds = new DataSet();
                SQLiteDataAdapter da = new SQLiteDataAdapter(sql, cn);
                // Fill puts the result into Tables[0], which the next lines bind and count.
                da.Fill(ds);
                this.dgPreview.ItemsSource = ds.Tables[0].DefaultView;
                n = ds.Tables[0].Rows.Count;
                cn.Close();
                // This one-second pause runs after the grid is bound and before the wait message
                // is hidden.
                System.Threading.Thread.Sleep(1000);
                this.tbWaitMessage.Visibility = Visibility.Collapsed;
                // Sets the no-rows text again, because an earlier failed preview may have left the
                // error text in tbMessage.
                this.tbMessage.Text = App.ConfigText("AppLogger_NoLogMessage");
                this.tbMessage.Visibility = (n == 0) ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex) {
                // Any failure, including an empty date picker or a database error, is reported and
                // shown as the ErrorPreviewLogger text.
                App.ReportException(ex);
                this.tbWaitMessage.Visibility = Visibility.Collapsed;
                this.tbMessage.Text = App.ConfigText("ErrorPreviewLogger");
                this.tbMessage.Visibility = Visibility.Visible;
            }
            // Runs after both the success and the error path, so the wait cursor never stays on.
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Colours rows by day group: the first row meets lastRowBrush null and becomes odd, its
        /// Day differs from "" so it flips to even, rows with the same Day stay even, and the next
        /// Day flips back to odd.
        /// </summary>
        private void dgPreview_LoadingRow(object sender, DataGridRowEventArgs e) {
            if (this.lastRowBrush == null) this.lastRowBrush = brushOdd;
            DataRowView rv = e.Row.Item as DataRowView;
            // Rows whose item is not a DataRowView keep their default background and do not change
            // the brush state.
            if (rv != null) {
                System.Data.DataRow row = rv.Row;
                String day = (String)row["Day"];
                if (day != this.lastDayValue) {
                    this.lastDayValue = day;
                    if (this.lastRowBrush == brushOdd) this.lastRowBrush = brushEven;
                    else this.lastRowBrush = brushOdd;
                }
                e.Row.Background = this.lastRowBrush;
            }
        }
        /// <summary>
        /// Clears results for any selection change, but updates the date pickers only after
        /// InitializeControls has finished.
        /// </summary>
        private void cbDateInterval_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            this.dgPreview.ItemsSource = null;
            App.DoEvents();
            if (this.CanRaiseModifySettingsEvent) {
                ShowRespectiveControls();
            }
        }

        /// <summary>
        /// Marks the settings as changed so the checked events can be saved through UpdateSettings,
        /// and clears the shown results, which no longer match the filter.
        /// </summary>
        private void chcbEvents_ItemSelectionChanged(object sender, Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs e) {
            RaiseModifySettingsEvent();
            this.tbMessage.Visibility = Visibility.Collapsed;
            this.dgPreview.ItemsSource = null;
            App.DoEvents();
        }

        /// <summary>
        /// A new From date makes the shown rows stale, so the grid is cleared until the next
        /// preview.
        /// </summary>
        private void dtFrom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            this.dgPreview.ItemsSource = null;
            App.DoEvents();
        }

        /// <summary>
        /// A new To date clears the grid for the same reason as the From picker.
        /// </summary>
        private void dtTo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            this.dgPreview.ItemsSource = null;
            App.DoEvents();
        }

        /// <summary>
        /// Showing or hiding the panel clears the grid, so after it is shown again a new preview
        /// must be run.
        /// </summary>
        private void ConfigPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            this.dgPreview.ItemsSource = null;
            App.DoEvents();
        }
    }
}
