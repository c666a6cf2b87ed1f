/*
 * Shows the kiosks of the configured customer in a data grid and lets the user list, add, edit and
 * delete them through the web configuration service. Every service call follows the same path:
 * fill a WebConfigParam with the customer, login, password, MAC, token and application id,
 * serialize it with WEB_PARAM_PASSWORD, call the client at the server URL from user settings, then
 * deserialize the reply with WEB_RESULT_PASSWORD. A successful reply carries the whole kiosk
 * table, which becomes the grid's source, while a null or failed reply empties the grid and shows
 * an error. The first load waits until the window content has been rendered.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for WebConfigKiosksDialog.xaml
    /// </summary>
    public partial class WebConfigKiosksDialog
    {
        /// <summary>
        /// Loads the XAML first, because InitializeStrings writes captions into the named controls
        /// it creates.
        /// </summary>
        public WebConfigKiosksDialog()
        {
            InitializeComponent();
            InitializeStrings();
        }

        public WebConfigKiosksDialog(Window owner) : this()
        {
            this.Owner = owner;            
        }
        /// <summary>
        /// Edit and delete act on the selected row, so they are enabled only while a row is
        /// selected; the detail grid is Hidden rather than Collapsed, so it keeps its layout space
        /// while not shown.
        /// </summary>
        public void RefreshButtons()
        {
            bool enable = (dgItems.SelectedItem != null);
            this.btnDeleteKiosk.IsEnabled = enable;
            this.btnEditKiosk.IsEnabled = enable;
            this.grid.Visibility = enable ? Visibility.Visible : System.Windows.Visibility.Hidden;
        }
        public void InitializeStrings()
        {
            // ConfigText(0) is used as a format string and receives the application title as its
            // first argument.
            this.Title = String.Format(App.ConfigText(0), App.Title);
            this.colKioskID.Header = App.ConfigText(74);
            this.colName.Header = App.ConfigText(158);
            this.tbCity.Text = App.ConfigText(236);
            this.tbCountry.Text = App.ConfigText(280);
            this.tbInfo.Text = App.ConfigText(330);
            this.tbName.Text = App.ConfigText(388);
            this.tbStreet.Text = App.ConfigText(432);
            this.tbSerial.Text = App.ConfigText(480);
            this.btnAddKiosk.Label = App.ConfigText(528);
            this.btnDeleteKiosk.Label = App.ConfigText(572);
            this.btnRefreshKiosks.Label = App.ConfigText(622);
            this.btnEditKiosk.Label = App.ConfigText(674);
            this.miExit.Header = App.ConfigText(720);
            this.tabHome.Header = App.ConfigText(760);
            this.rgKiosks.Header = App.ConfigText(800);
            this.busy_indicator.BusyContent = App.ConfigText(886);
        }
        /// <summary>
        /// Replaces the grid's source with the kiosk list returned by GetKioskList; unlike the
        /// other calls, this request carries no UserID. Exceptions inside the try block go to
        /// App.ReportException instead of propagating. On every exit from that block, including the
        /// early return on a failed reply, the finally block clears the busy indicator and restores
        /// the saved cursor.
        /// </summary>
        private void RefreshKiosks()
        {
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            LorroTra.WebConfigWS.WebConfigClient wsClient = new LorroTra.WebConfigWS.WebConfigClient();
            wsClient.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam p = new WebConfigParam();
                p.CustomerID = App.UserSettings.WebConfig.CustomerID;
                p.Login = App.WebConfigLogin.WebConfigUser.Login;
                p.Password = App.WebConfigLogin.WebConfigUser.Password;
                p.System_MAC = LorroTra.X.Sys.MAC;
                p.AppToken = App.Token;
                p.AppID = (int)App.Type;
                // The busy indicator is raised before the blocking service call and lowered right
                // after it; the finally block lowers it again in case the call throws.
                this.busy_indicator.IsBusy = true;
                App.DoEvents();
                String ret = wsClient.GetKioskList(X.Json.SecureSerializeToString(p, WebConfigConst.WEB_PARAM_PASSWORD));                
                this.busy_indicator.IsBusy = false;
                WebConfigResult wr = X.Json.SecureDeserializeFromString<WebConfigResult>(ret, WebConfigConst.WEB_RESULT_PASSWORD);
                // A null reply, or one whose Result is false, counts as failure: the grid is
                // emptied so no stale rows stay visible, and an error message is shown.
                if ((wr == null) || !wr.Result)
                {
                    dgItems.ItemsSource = null;
                    MessageBox.Show(App.ConfigText(928), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);                    
                    return;
                }
                // Only the first table of the returned DataSet is shown, through its DefaultView.
                dgItems.ItemsSource = wr.DataSet.Tables[0].DefaultView;                
            }
            catch (Exception ex) { App.ReportException(ex); }
            finally
            {
                this.busy_indicator.IsBusy = false;
                this.Cursor = cursor;
            }
        }
        /// <summary>
        /// Checks the licence limit, collects the new kiosk's fields from WebConfigKioskDialog,
        /// sends them with AddKiosk and shows the returned list, then selects the new kiosk if the
        /// reply gives its id.
        /// </summary>
        private void AddKiosk()
        {
            // The limit is checked against the rows currently in the grid: with MaxWebClients of 5
            // and 5 rows shown, adding is refused and the limit is put into the message.
            if (dgItems.Items.Count >= App.License.MaxWebClients)
            {
                MessageBox.Show(String.Format(App.ConfigText(978), App.License.MaxWebClients), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            WebConfigKioskDialog dlg = new WebConfigKioskDialog(this);
            // Cancelling the dialog leaves the grid untouched and makes no service call.
            if (dlg.ShowDialog() != true) return;
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            LorroTra.WebConfigWS.WebConfigClient wsClient = new LorroTra.WebConfigWS.WebConfigClient();
            wsClient.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam p = new WebConfigParam();
                p.CustomerID = App.UserSettings.WebConfig.CustomerID;
                p.Login = App.WebConfigLogin.WebConfigUser.Login;
                p.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                p.Password = App.WebConfigLogin.WebConfigUser.Password;
                p.System_MAC = LorroTra.X.Sys.MAC;
                p.AppToken = App.Token;
                p.AppID = (int)App.Type;
                p.KioskName = dlg.KioskName;
                p.KioskInfo = dlg.KioskInfo;
                p.KioskCity = dlg.KioskCity;
                p.KioskCountry = dlg.KioskCountry;
                p.KioskStreet = dlg.KioskStreet;
                p.KioskSerial = dlg.KioskSerial;
                this.busy_indicator.IsBusy = true;
                App.DoEvents();
                String ret = wsClient.AddKiosk(X.Json.SecureSerializeToString(p, WebConfigConst.WEB_PARAM_PASSWORD));                
                this.busy_indicator.IsBusy = false;
                WebConfigResult wr = X.Json.SecureDeserializeFromString<WebConfigResult>(ret, WebConfigConst.WEB_RESULT_PASSWORD);
                if ((wr == null) || !wr.Result)
                {
                    dgItems.ItemsSource = null;
                    MessageBox.Show(App.ConfigText(928), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);                    
                    return;
                }
                // A KioskID of -1 is treated as no kiosk to select; otherwise the new rows are
                // scanned for a kiosk id column equal to it, and the first match becomes the
                // selection.
                int kioskID = wr.KioskID;
                dgItems.ItemsSource = wr.DataSet.Tables[0].DefaultView;
                if (kioskID != -1)
                {
                    foreach (DataRowView row in dgItems.Items)
                    {
                        int current = Convert.ToInt32(row[WebConfigConst.COL_KIOSK_ID]);
                        if (current == kioskID)
                        {
                            dgItems.SelectedItem = row;
                            break;
                        }           
                    }
                }
            }
            catch (Exception ex) { App.ReportException(ex); }
            finally
            {
                this.busy_indicator.IsBusy = false;
                this.Cursor = cursor;
            }
        }
        /// <summary>
        /// Edits the selected kiosk: the dialog is pre-filled from the selected row, with empty
        /// strings as the defaults for missing values, and the edited fields are sent to
        /// UpdateKiosk together with the kiosk id.
        /// </summary>
        private void EditKiosk()
        {
            int kioskID = dgItems.GetInt(WebConfigConst.COL_KIOSK_ID, -1);
            // A kiosk id of -1, the default passed to GetInt, stops the edit before any dialog is
            // shown.
            if (kioskID == -1) return;
            WebConfigKioskDialog dlg = new WebConfigKioskDialog()
            {
                Owner = this,
                KioskCity = dgItems.GetString(WebConfigConst.COL_KIOSK_CITY, ""),
                KioskCountry = dgItems.GetString(WebConfigConst.COL_KIOSK_COUNTRY, ""),
                KioskInfo = dgItems.GetString(WebConfigConst.COL_KIOSK_INFO, ""),
                KioskName = dgItems.GetString(WebConfigConst.COL_KIOSK_NAME, ""),
                KioskStreet = dgItems.GetString(WebConfigConst.COL_KIOSK_STREET, ""),
                KioskSerial = dgItems.GetString(WebConfigConst.COL_KIOSK_SERIAL, ""),
            };          
            if (dlg.ShowDialog() != true) return;
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            LorroTra.WebConfigWS.WebConfigClient wsClient = new LorroTra.WebConfigWS.WebConfigClient();
            wsClient.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam p = new WebConfigParam();
                p.CustomerID = App.UserSettings.WebConfig.CustomerID;
                p.Login = App.WebConfigLogin.WebConfigUser.Login;
                p.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                p.Password = App.WebConfigLogin.WebConfigUser.Password;
                p.System_MAC = LorroTra.X.Sys.MAC;
                p.AppToken = App.Token;
                p.AppID = (int)App.Type;
                p.KioskName = dlg.KioskName;
                p.KioskInfo = dlg.KioskInfo;
                p.KioskCity = dlg.KioskCity;
                p.KioskCountry = dlg.KioskCountry;
                p.KioskStreet = dlg.KioskStreet;
                // The id read from the selected row before the dialog opened identifies the kiosk
                // to update.
                p.KioskID = kioskID;
                p.KioskSerial = dlg.KioskSerial;
                this.busy_indicator.IsBusy = true;
                App.DoEvents();
                String ret = wsClient.UpdateKiosk(X.Json.SecureSerializeToString(p, WebConfigConst.WEB_PARAM_PASSWORD));                
                this.busy_indicator.IsBusy = false;
                WebConfigResult wr = X.Json.SecureDeserializeFromString<WebConfigResult>(ret, WebConfigConst.WEB_RESULT_PASSWORD);
                if ((wr == null) || !wr.Result)
                {
                    dgItems.ItemsSource = null;
                    MessageBox.Show(App.ConfigText(928), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // The new source holds new row objects, so the edited kiosk is found again by its
                // id and reselected.
                dgItems.ItemsSource = wr.DataSet.Tables[0].DefaultView;
                if (kioskID != -1)
                {
                    foreach (DataRowView row in dgItems.Items)
                    {
                        int current = Convert.ToInt32(row[WebConfigConst.COL_KIOSK_ID]);
                        if (kioskID == current)
                        {
                            dgItems.SelectedItem = row;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex) { App.ReportException(ex); }
            finally
            {
                this.busy_indicator.IsBusy = false;
                this.Cursor = cursor;
            }
        }
        /// <summary>
        /// Deletes the selected kiosk after a Yes/No confirmation; any answer other than Yes
        /// cancels before the cursor changes or a client is created.
        /// </summary>
        private void DeleteKiosk()
        {
            int kioskID = dgItems.GetInt(WebConfigConst.COL_KIOSK_ID, -1);
            if (kioskID == -1) return;
            MessageBoxResult ret = MessageBox.Show(App.ConfigText(1144), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (ret != MessageBoxResult.Yes) return;
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            LorroTra.WebConfigWS.WebConfigClient wsClient = new LorroTra.WebConfigWS.WebConfigClient();
            wsClient.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam p = new WebConfigParam();
                p.CustomerID = App.UserSettings.WebConfig.CustomerID;
                p.Login = App.WebConfigLogin.WebConfigUser.Login;
                p.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                p.Password = App.WebConfigLogin.WebConfigUser.Password;
                p.System_MAC = LorroTra.X.Sys.MAC;
                p.AppToken = App.Token;
                p.AppID = (int)App.Type;
                p.KioskID = kioskID;
                this.busy_indicator.IsBusy = true;
                App.DoEvents();
                String ret1 = wsClient.DeleteKiosk(X.Json.SecureSerializeToString(p, WebConfigConst.WEB_PARAM_PASSWORD));                
                this.busy_indicator.IsBusy = false;
                WebConfigResult wr = X.Json.SecureDeserializeFromString<WebConfigResult>(ret1, WebConfigConst.WEB_RESULT_PASSWORD);
                if ((wr == null) || !wr.Result)
                {
                    dgItems.ItemsSource = null;
                    MessageBox.Show(App.ConfigText(928), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);                    
                    return;
                }
                dgItems.ItemsSource = wr.DataSet.Tables[0].DefaultView;                
                // The deleted kiosk no longer has a row, so the first row, if any, is selected
                // instead; with an empty list nothing is selected.
                if (dgItems.Items.Count > 0) dgItems.SelectedIndex = 0;
            }
            catch (Exception ex) { App.ReportException(ex); }
            finally
            {
                this.busy_indicator.IsBusy = false;
                this.Cursor = cursor;
            }
        }
        private void miExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Buttons are refreshed after each operation because the grid's source and selection may
        /// have changed.
        /// </summary>
        private void btnRefreshKiosks_Click(object sender, RoutedEventArgs e)
        {
            RefreshKiosks();
            RefreshButtons();
        }
        private void btnDeleteKiosk_Click(object sender, RoutedEventArgs e)
        {
            DeleteKiosk();
            RefreshButtons();
        }
        private void btnAddKiosk_Click(object sender, RoutedEventArgs e)
        {
            AddKiosk();
            RefreshButtons();
        }
        /// <summary>
        /// Binding the detail grid to the selected DataRowView makes its fields show that row; a
        /// null selection clears the binding, and RefreshButtons hides the grid.
        /// </summary>
        private void dgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            grid.DataContext = dgItems.SelectedItem;
            RefreshButtons();
        }
        private void btnEditKiosk_Click(object sender, RoutedEventArgs e)
        {
            EditKiosk();
        }
        /// <summary>
        /// A double click anywhere in the grid opens the editor for the current selection; with no
        /// selection, EditKiosk returns at once.
        /// </summary>
        private void dgItems_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditKiosk();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.ScaleAndCenterOverOwner(0.9, 0.9);
        }
        /// <summary>
        /// Runs after the window's content has first been rendered, so the window is already
        /// visible when the blocking list request starts.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // The first column of the main grid is fixed at 300 device-independent pixels before
            // the list loads.
            mainGrid.ColumnDefinitions[0].Width = new GridLength(300);
            App.DoEvents();
            RefreshKiosks();
            App.DoEvents();
            // Called last, after the list has loaded, so the buttons and detail grid match the
            // selection state of the new list.
            RefreshButtons();
        }
    }
}
