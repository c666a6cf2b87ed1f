/*
 * Holds two licensed settings types and a window that lists kiosks fetched from a web service and
 * asks the selected ones for today's click-counter totals. ModuleAudioPlayerSettings and
 * ScreenBrightnessSettings are plain property bags whose defaults are set in their constructors.
 * KioskActivityWindow loads the kiosk list once its content is rendered. btnGo_Click then sends
 * one message per selected kiosk and polls the service until each sent message is confirmed or the
 * user cancels. The cancel flag set by btnCancel_Click is seen only because the send and poll
 * loops pump the dispatcher with App.DoEvents, and ResetItems returns the grid and buttons to
 * their idle state after either outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace LorroTra
{
    /// <summary>
    /// The LicenseProvider attribute names the provider that LicenseManager.Validate consults in
    /// the static constructor below.
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ModuleAudioPlayerSettings : INotifyPropertyChanged
    {
        private bool _enabled;
        /// <summary>
        /// Left null by the constructor and created on the first read of Files, so readers never
        /// get null; assigning null just yields a fresh empty dictionary on the next read.
        /// </summary>
        private TextDictionary _files;
        private Int32 _delay;
        private ModuleAudioPlayerRepeatMode _repeat_mode;
        private Int32 _repeat_number;
        private Boolean _show_close_button;
        private Boolean _change_volume;
        private Double _volume;

        /// <summary>
        /// Raised only from the ChangeVolume setter; the other setters change their fields without
        /// notifying bindings.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        public Boolean Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public TextDictionary Files
        {
            get
            {
                if (_files == null) _files = new TextDictionary();
                return _files;
            }
            set { _files = value; }
        }

        public Int32 Delay
        {
            get { return _delay; }
            set { _delay = value; }
        }

        public ModuleAudioPlayerRepeatMode RepeatMode
        {
            get { return _repeat_mode; }
            set { _repeat_mode = value; }
        }

        public Int32 RepeatNumber
        {
            get { return _repeat_number; }
            set { _repeat_number = value; }
        }

        public Boolean ShowCloseButton
        {
            get { return _show_close_button; }
            set { _show_close_button = value; }
        }

        public Boolean ChangeVolume
        {
            get { return _change_volume; }
            set
            {
                _change_volume = value;
                // Notifies ModuleAudioPlayerVolumeVisibility rather than ChangeVolume, so bound UI
                // re-reads that name whenever the flag is set.
                OnPropertyChanged("ModuleAudioPlayerVolumeVisibility");
            }
        }

        public Double Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        protected void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Goes through the Files getter, so an unset dictionary is created empty and the result is
        /// an empty list; the returned list is a new List that the caller can change without
        /// altering Files.
        /// </summary>
        public List<String> GetUserFiles()
        {
            List<String> l = new List<string>();
            l.AddRange(Files.GetUserFiles());
            return l;
        }

        /// <summary>
        /// Defaults: disabled, no delay, no repeat, close button shown, volume left unchanged at
        /// full scale 1.0.
        /// </summary>
        public ModuleAudioPlayerSettings()
        {
            this._enabled = false;
            this._files = null;
            this._delay = 0;
            this._repeat_mode = ModuleAudioPlayerRepeatMode.None;
            this._repeat_number = 0;
            this._show_close_button = true;
            this._change_volume = false;
            this._volume = 1.0;
        }

        /// <summary>
        /// Runs once before the type is first used; if LicenseManager.Validate throws, the type
        /// initializer fails and every later use of the type throws TypeInitializationException.
        /// </summary>
        static ModuleAudioPlayerSettings()
        {
            LicenseManager.Validate(typeof(ModuleAudioPlayerSettings));
        }
    }
    
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ScreenBrightnessSettings
    {
        private Boolean _enabled;
        private Int32 _value;

        public Boolean Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public Int32 Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public ScreenBrightnessSettings()
        {
            this._enabled = false;
            // Brightness starts at 20 but is off until Enabled is set.
            this._value = 20;
        }

        static ScreenBrightnessSettings()
        {
            LicenseManager.Validate(typeof(ScreenBrightnessSettings));
        }
    }

    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class KioskActivityWindow : BaseWindow
    {
        /// <summary>
        /// Set by btnCancel_Click and read inside btnGo_Click's loops; both run on the UI thread,
        /// so the click is handled only while App.DoEvents pumps messages, and each reader clears
        /// the flag before resetting.
        /// </summary>
        private Boolean cancel = false;
        private List<KioskItem> _items = null;
        /// <summary>
        /// Bound to dgItems as its ItemsSource by GetKioskList, and walked by the send, poll and
        /// selection handlers.
        /// </summary>
        public List<KioskItem> Items
        {
            get
            {
                if (_items == null) _items = new List<KioskItem>();
                return _items;
            }
            set { _items = value; }
        }

        public KioskActivityWindow()
        {
            // InitializeStrings must follow InitializeComponent, since the named controls it
            // labels exist only after that call.
            InitializeComponent();
            this.InitializeStrings();
        }

        static KioskActivityWindow()
        {
            LicenseManager.Validate(typeof(KioskActivityWindow));
        }

        //________________________________________________________________________________
        private void GetKioskList()
        {

            // Saved so the finally block can restore the cursor on success, failure or exception.
            Cursor temp = this.Cursor;
            this.Cursor = Cursors.Wait;

            LorroTra.WebConfigWS.WebConfigClient ws = new WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;

            try
            {

                WebConfigParam p = new WebConfigParam();
                p.CustomerID = App.UserSettings.WebConfig.CustomerID;
                p.Login = App.WebConfigLogin.WebConfigUser.Login;
                p.Password = App.WebConfigLogin.WebConfigUser.Password;
                p.System_MAC = X.Sys.MAC;
                p.AppToken = App.Token;
                p.AppID = (Int32)App.Type;
              
                busy_indicator.IsBusy = true;
                // Lets the busy indicator paint before the blocking GetKioskList call.
                App.DoEvents();

                // The request is encoded with WEB_PARAM_PASSWORD and the reply decoded with
                // WEB_RESULT_PASSWORD; the polling loop in btnGo_Click uses the same pairing.
                string s = ws.GetKioskList(LorroTra.X.Json.SecureSerializeToString(p, WebConfigConst.WEB_PARAM_PASSWORD));

                busy_indicator.IsBusy = false;
                WebConfigResult r = X.Json.SecureDeserializeFromString<WebConfigResult>(s, WebConfigConst.WEB_RESULT_PASSWORD);
                // A null or unsuccessful result clears the grid and shows an error, while an
                // exception goes to App.ReportException and leaves ItemsSource as it was.
                if ((r != null) && (r.Result == true))
                {
                    // Clearing first keeps a second load from duplicating kiosks.
                    Items.Clear();

                    // Reads only the first table; ID must hold a 64-bit integer to unbox as Int64
                    // and is then narrowed to Int32, and every kiosk starts unselected.
                    foreach (System.Data.DataRow row in r.DataSet.Tables[0].Rows)
                    {
                        Int64 KioskID = (Int64)row["ID"];
                        String KioskName = (String)row["NAME"];
                        Items.Add(new KioskItem() { ID = (Int32)KioskID, Name = KioskName, IsSelected = false });
                    }

                    this.dgItems.ItemsSource = Items;
                    // Returning inside try still runs finally, so the indicator and cursor are
                    // restored on success too.
                    return;
                }
                this.dgItems.ItemsSource = null;
                MessageBox.Show(App.ConfigText("KioskGetInfoError"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
            finally
            {
                busy_indicator.IsBusy = false;
                this.Cursor = temp;
            }
        }
        //________________________________________________________________________________
        public void InitializeStrings()
        {
            this.Title = String.Format(App.ConfigText("MainWindowActivityBroadcast"), App.Title);
            this.colName.Header = App.ConfigText("MessagesWindowMessageName");
            this.colStatus.Header = App.ConfigText("StatusWindowStatus");
            this.tbHeader.Text = App.ConfigText("SendCommandActivityWindowHelperText");
            this.btnCancel.Content = App.ConfigText("ButtonCancel");
            this.btnGo.Content = App.ConfigText("LibraryButtonSend");
            this.btnSelectAll.Content = App.ConfigText("BroadcastWindowSelectAll");
            this.btnUnSelectAll.Content = App.ConfigText("BroadcastWindowDeselectAll");
            this.btnInvertSelection.Content = App.ConfigText("BroadcastWindowChansSelect");
        }
        //____________________________________________________________________________________
        protected override void OnContentRendered(EventArgs e)
        {
            // Loading after rendering keeps the window visible while the web call blocks;
            // ContentRendered is raised once per window.
            base.OnContentRendered(e);
            this.GetKioskList();
            App.DoEvents();
        }

        //__________________________________________________________________________________________
        void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizes the window to 90% of its owner and puts it in the idle state, where only Go is
            // visible.
            this.ScaleAndCenterOverOwner(0.9, 0.9);
            this.btnCancel.Visibility = System.Windows.Visibility.Collapsed;
            this.btnGo.Visibility = System.Windows.Visibility.Visible;
        }
        //_______________________________________________________________________________________
        private void btnGo_Click(object sender, RoutedEventArgs e)
        {
            // Disabled so a second click cannot start another round; re-enabled by ResetItems or
            // when nothing was selected.
            this.btnGo.IsEnabled = false;
            Int32 count = 0;
            foreach (KioskItem item in Items)
            {
                if (item.IsSelected)
                {
                    count++;

                    // Each selected kiosk gets its own message with a fresh GUID, stored on the
                    // item so the poll loop can ask about that message.
                    WebConfigMessage m = new WebConfigMessage();
                    m.Command = WebConfigCommand.SendClickCounter;
                    m.MessageID = Guid.NewGuid().ToString();
                    m.Date = DateTime.Now;
                    m.KiosksID.Add(item.ID);
                   
                    item.MessageID = m.MessageID;
                    item.StartDate = m.Date;
                   

                    item.IsWaiting = true;

                    // Requests the total for today, with both range dates set to now.
                    ClickCounerParams cpar = new ClickCounerParams()
                    {
                        Interval = DateInterval.Today,
                        ReportType = ClickCounterReportType.Total,
                        DateFrom = DateTime.Now,
                        DateTo = DateTime.Now

                    };
              
                    m.StringParam = X.Json.SerializeToString(cpar);
                    // A failed send marks the item not waiting, so polling skips it: with three
                    // kiosks selected and the second failing, count is 3 but only the first and
                    // third are polled.
                    if (!WebConfigMethods.SendMessage(m, this, true))
                    {
                        item.IsWaiting = false;
                        item.Status = App.ConfigText("MainWindowSendStatusError");
                    }
                    else
                    {
                        item.Status = App.ConfigText("KioskCounterMessageSended");

                    }

                    App.DoEvents();

                    // Cancelling mid-send resets the window; messages already sent are not
                    // recalled.
                    if (cancel)
                    {
                        cancel = false;
                        ResetItems();
                        return;
                    }

                }
            }

            // No selected items: re-enable Go and explain, without switching to the Cancel button.
            if (count == 0)
            {
                this.btnGo.IsEnabled = true;
                MessageBox.Show(App.ConfigText("BroadcastWindowNoCanell"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            
            this.btnCancel.Visibility = System.Windows.Visibility.Visible;
            this.btnGo.Visibility = System.Windows.Visibility.Collapsed;

            // Each pass counts items still waiting before querying them, so the loop ends only on
            // a pass that finds none, which is one pass after the last confirmation; items whose
            // query throws stay waiting and are asked again.
            Int32 InWaiting = 0;
            do
            {
                InWaiting = 0;
                foreach (KioskItem item in Items)
                {
                    // An item must be both selected and waiting, so deselecting a kiosk during
                    // polling drops it from the count.
                    if (item.IsSelected)
                        if (item.IsWaiting)
                        {
                            InWaiting++;

                            LorroTra.WebConfigWS.WebConfigClient ws = new WebConfigWS.WebConfigClient();
                            ws.Url = App.UserSettings.WebConfig.ServerUrl;

                            App.DoEvents();
                            // Cancel is checked before every query, after DoEvents has let the
                            // Cancel click run.
                            if (cancel)
                            {
                                cancel = false;
                                ResetItems();
                                return;
                            }
                            try
                            {
                                WebConfigParam p = new WebConfigParam();
                                p.CustomerID = App.UserSettings.WebConfig.CustomerID;
                                p.Login = App.WebConfigLogin.WebConfigUser.Login;
                                p.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                                p.Password = App.WebConfigLogin.WebConfigUser.Password;
                                p.System_MAC = X.Sys.MAC;
                                p.AppToken = App.Token;
                                p.AppID = (Int32)App.Type;
                                p.Message.MessageID = item.MessageID;
                                string s = ws.GetWebConfigMessage(X.Json.SecureSerializeToString(p, WebConfigConst.WEB_PARAM_PASSWORD));

                                WebConfigResult r = X.Json.SecureDeserializeFromString<WebConfigResult>(s, WebConfigConst.WEB_RESULT_PASSWORD);
                                // A missing or unsuccessful reply keeps the item waiting with a
                                // not-delivered status, and the loop moves on to the next item.
                                if ((r == null) || (r.Result == false))
                                {
                                    item.IsWaiting = true;
                                    item.Status = App.ConfigText("RepMessDeliveryStatus_Notdelivered");
                                    continue;
                                }
                                else
                                {
                                    item.IsWaiting = false;
                                    item.Status = "OK";
                                }
                            }
                            catch (Exception ex)	{	App.ReportException(ex);	}
                        }
                }
            }
            while (InWaiting > 0);

            // Reached only after a pass finds no selected item waiting.
            MessageBox.Show(App.ConfigText("BroadcastWindowFinishBroadcast"), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);

            ResetItems();
        }
        //__________________________________________________________________________________________________
        private void ResetItems()
        {
            // Clears selection and status on every item; IsWaiting and MessageID are left as they
            // are, and a later send overwrites them.
            foreach (KioskItem it in this.Items)
            {
                it.IsSelected = false;
                it.Status = "";
            }

            this.btnGo.IsEnabled = true;

            this.btnCancel.Visibility = System.Windows.Visibility.Collapsed;
            this.btnGo.Visibility = System.Windows.Visibility.Visible;
        }
//__________________________________________________________________________________________________
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only raises the flag and swaps the buttons; the running loop notices it at its next
            // check and calls ResetItems.
            cancel = true;

            this.btnCancel.Visibility = System.Windows.Visibility.Collapsed;
            this.btnGo.Visibility = System.Windows.Visibility.Visible;
        }

        //__________________________________________________________________________________________________
        private void SelectAll(object sender, RoutedEventArgs e)
        {
            // Also decides which items btnGo_Click sends to and polls, since both loops read
            // IsSelected each time.
            foreach (KioskItem item in Items)
            {
                item.IsSelected = true;
            }
        }
        //__________________________________________________________________________________________________
        private void UnselectAll(object sender, RoutedEventArgs e)
        {
            foreach (KioskItem item in Items)
            {
                item.IsSelected = false;
            }
        }
        //__________________________________________________________________________________________________
        private void InvertSelection(object sender, RoutedEventArgs e)
        {
            // Flips each item independently, so two inversions restore the original selection.
            foreach (KioskItem item in Items)
            {
                item.IsSelected = !item.IsSelected;
            }
        }
    }
}
