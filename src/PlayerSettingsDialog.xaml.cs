/*
 * Dialog that edits a PlayerSettings object set by the caller before showing it. Window_Loaded
 * copies the settings into the controls, and btnOk_Click copies them back only when OK is pressed,
 * so cancelling skips that copy-back. Events are edited in a separate working collection,
 * _playerEvents, which replaces PlayerSettings.Events on OK. Each add, edit, delete or copy
 * detaches the grid's ItemsSource, changes the collection and reattaches it. Choosing a play mode
 * switches which of the repetitions and playback time fields are visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.ComponentModel;
using LorroTra;
using LorroTra.X;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class PlayerSettingsDialog : Window
    {
        static PlayerSettingsDialog()
        {
            LicenseManager.Validate(typeof(PlayerSettingsDialog));
        }

        /// <summary>
        /// Working copy of the event list shown in dgItems; filled from PlayerSettings.Events on
        /// load and assigned back as a new list on OK.
        /// </summary>
        PlayerEventCollection _playerEvents = new PlayerEventCollection();

        private PlayerSettings _playerSettings = null;
        /// <summary>
        /// Must be set before the window loads; when it is null the controls keep their defaults
        /// and OK writes nothing.
        /// </summary>
        public PlayerSettings PlayerSettings { get { return _playerSettings; } set { _playerSettings = value; } }

        public PlayerSettingsDialog()
        {
            InitializeComponent();
            InitializeStrings();
        }

        /// <summary>
        /// Sets every label by passing its English text to App.ConfigText; the constructor calls it
        /// after InitializeComponent so the named controls already exist.
        /// </summary>
        public void InitializeStrings()
        {
            this.btnCancel.Content = App.ConfigText("Cancel");
            this.btnOK.Content = App.ConfigText("OK");
            // The translated text should keep the {0} placeholder, which string.Format fills with
            // App.Title.
            this.Title = string.Format(App.ConfigText("Define advanced playback options for \"{0}\""), App.Title);

            this.tabEvents.Header = App.ConfigText("Events");
            this.tabGeneral.Header = App.ConfigText("General");
            this.tabSchedule.Header = App.ConfigText("Schedule");
            this.tbName.Text = App.ConfigText("Name");
            this.tbBounds.Text = App.ConfigText("Rectangle");
            this.chbEnabled.Content = App.ConfigText("Enabled");
            this.tbBackground.Text = App.ConfigText("Background");
            this.tbPlayerMode.Text = App.ConfigText("Play mode");
            this.tbRepeatNumber.Text = App.ConfigText("Number of repetitions");
            this.tbPlayTime.Text = App.ConfigText("Playback time");
            this.tbDate.Text = App.ConfigText("Dates");
            this.tbDateStart.Text = App.ConfigText("Start");
            this.tbDateEnd.Text = App.ConfigText("End");
            this.tbHour.Text = App.ConfigText("Hours");
            this.tbWeekDays.Text = App.ConfigText("Week days");
            this.llAddEvent.Text = App.ConfigText("Add event");
            this.colTime.Header = App.ConfigText("Time");
            this.colTitle.Header = App.ConfigText("Title");
        }

        /// <summary>
        /// Shows the repetitions count only for Repeat and the playback time only for FixedTime;
        /// any other mode hides both pairs. Called on load and on every play mode change.
        /// </summary>
        void ManageDisplayParams()
        {
            PlayerPlayMode mode = this.cbPlayMode.SelectedEnumValue;
            this.tbRepeatNumber.Visibility = mode == PlayerPlayMode.Repeat ? Visibility.Visible : Visibility.Collapsed;
            this.numRepeatNumber.Visibility = mode == PlayerPlayMode.Repeat ? Visibility.Visible : Visibility.Collapsed;
            this.tbPlayTime.Visibility = mode == PlayerPlayMode.FixedTime ? Visibility.Visible : Visibility.Collapsed;
            this.dtPlayTime.Visibility = mode == PlayerPlayMode.FixedTime ? Visibility.Visible : Visibility.Collapsed;
        }

        public void AddEvent()
        {
            // ShowDialog returns true only when the event dialog is accepted, and only then is a
            // new PlayerEvent filled through UpdateEvent and added.
            PlayerEventDialog wndEvent = new PlayerEventDialog() { Owner = this };
            if (wndEvent.ShowDialog() == true)
            {
                PlayerEvent item = new PlayerEvent();
                wndEvent.UpdateEvent(item);
                // Re-Sort does not work somehow, so set ItemsSource to null first
                this.dgItems.ItemsSource = null;
                this._playerEvents.Add(item);
                this.dgItems.ItemsSource = this._playerEvents;
                // The ascending sort is applied again after the source is reattached, then the new
                // item is selected so it stays highlighted.
                this.dgItems.Sort(0, ListSortDirection.Ascending);
                this.dgItems.SelectedItem = item;
            }            
        }

        public void EditSelectedEvent()
        {
            // Returns quietly when nothing, or something other than a PlayerEvent, is selected.
            if (this.dgItems.SelectedItem == null) return;
            PlayerEvent item = this.dgItems.SelectedItem as PlayerEvent;
            if (item == null) return;
            PlayerEventDialog wndEvent = new PlayerEventDialog() { Owner = this};
            // InitControls fills the dialog from the existing item and UpdateEvent later changes
            // that same instance, so it can be reselected after the re-sort.
            wndEvent.InitControls(item);
            if (wndEvent.ShowDialog() == true)
            {
                this.dgItems.ItemsSource = null;
                // Re-Sort does not work somehow, so set ItemsSource to null first
                wndEvent.UpdateEvent(item);
                this.dgItems.ItemsSource = this._playerEvents;
                this.dgItems.Sort(0, ListSortDirection.Ascending);
                this.dgItems.SelectedItem = item;
            }            
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.PlayerSettings != null)
            {
                // IsChecked.Value relies on each check box holding true or false rather than null.
                this.PlayerSettings.Enabled = this.chbEnabled.IsChecked.Value;
                this.PlayerSettings.Name = this.txtName.Text;
                this.PlayerSettings.Bounds = this.rectCtrl.Value;
                // The background is cloned through JSON so later edits in the control do not reach
                // the saved settings, matching the clone taken on load.
                this.PlayerSettings.Background = Json.Clone<Background>(this.backgroundCtrl.Value);
                this.PlayerSettings.PlayMode = this.cbPlayMode.SelectedEnumValue;
                // Only hours, minutes and seconds are kept; a value of 1.02:30:15.500 is stored as
                // 02:30:15, dropping days and milliseconds.
                this.PlayerSettings.PlaybackTime = new TimeSpan(this.dtPlayTime.Value.Hours, this.dtPlayTime.Value.Minutes, this.dtPlayTime.Value.Seconds);
                // A box cleared to empty keeps the stored number.
                this.PlayerSettings.RepetitionsNumber = this.numRepeatNumber.Value ?? this.PlayerSettings.RepetitionsNumber;

                this.PlayerSettings.Schedule.StartDateEnabled = this.chbDateStart.IsChecked.Value;
                // Both dates are stored whatever their Enabled flags say, so both pickers must
                // hold a date.
                this.PlayerSettings.Schedule.StartDate = this.dtDateStart.Value.Value;
                this.PlayerSettings.Schedule.EndDateEnabled = this.chbDateEnd.IsChecked.Value;
                this.PlayerSettings.Schedule.EndDate = this.dtDateEnd.Value.Value;

                // The flags are reset to None and rebuilt by OR-ing each value whose box is
                // ticked; ticked Monday and Friday give Monday | Friday.
                this.PlayerSettings.Schedule.DaysOfWeek = DaysOfWeek.None;
                EnumCheckBoxCollection<DaysOfWeek> dow = this.chbDaysOfWeek.ItemsSource as EnumCheckBoxCollection<DaysOfWeek>;
                foreach (DaysOfWeek item in Enum.GetValues(typeof(DaysOfWeek)))
                {
                    if (dow.GetEnumChecked(item))
                        this.PlayerSettings.Schedule.DaysOfWeek |= item;
                }

                this.PlayerSettings.Schedule.HoursOfDay = HoursOfDay.None;
                EnumCheckBoxCollection<HoursOfDay> hod = this.chbHoursOfDay.ItemsSource as EnumCheckBoxCollection<HoursOfDay>;
                foreach (HoursOfDay item in Enum.GetValues(typeof(HoursOfDay)))
                {
                    if (hod.GetEnumChecked(item))
                        this.PlayerSettings.Schedule.HoursOfDay |= item;
                }

                // ToList makes a new list, so later changes to _playerEvents do not alter the
                // saved list.
                this.PlayerSettings.Events = this._playerEvents.ToList<PlayerEvent>();
            }
            // Setting DialogResult closes the window and makes ShowDialog return true to the
            // caller.
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without a DialogResult makes ShowDialog return false, and btnOk_Click's
            // copy-back never runs.
            this.Close();
        }

        private void cbPlayMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageDisplayParams();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.PlayerSettings != null)
            {
                this.chbEnabled.IsChecked = this.PlayerSettings.Enabled;
                this.txtName.Text = this.PlayerSettings.Name;
                this.rectCtrl.Value = this.PlayerSettings.Bounds;
                // Cloned so that editing in the control leaves the stored background unchanged
                // until OK.
                this.backgroundCtrl.Value = Json.Clone<Background>(this.PlayerSettings.Background);
                this.cbPlayMode.SelectedEnumValue = this.PlayerSettings.PlayMode;
                this.dtPlayTime.Value = this.PlayerSettings.PlaybackTime;
                this.numRepeatNumber.Value = this.PlayerSettings.RepetitionsNumber;

                this.chbDateStart.IsChecked = this.PlayerSettings.Schedule.StartDateEnabled;
                this.chbDateEnd.IsChecked = this.PlayerSettings.Schedule.EndDateEnabled;

                this.dtDateStart.Value = this.PlayerSettings.Schedule.StartDate;
                this.dtDateEnd.Value = this.PlayerSettings.Schedule.EndDate;

                EnumCheckBoxCollection<DaysOfWeek> ccDow = new EnumCheckBoxCollection<DaysOfWeek>();
                foreach (DaysOfWeek item in Enum.GetValues(typeof(DaysOfWeek)))
                {
                    // None is skipped because flags & 0 always equals 0, which would always show
                    // it ticked.
                    if (item == DaysOfWeek.None) continue;
                    // A box starts ticked only when all its bits are set in the stored flags: with
                    // Monday | Friday stored, Monday is ticked and Tuesday is not.
                    ccDow.Add(new EnumCheckBoxItem<DaysOfWeek>(item, (this.PlayerSettings.Schedule.DaysOfWeek & item) == item));
                }
                this.chbDaysOfWeek.ItemsSource = ccDow;

                EnumCheckBoxCollection<HoursOfDay> ccHod = new EnumCheckBoxCollection<HoursOfDay>();
                foreach (HoursOfDay item in Enum.GetValues(typeof(HoursOfDay)))
                {
                    if (item == HoursOfDay.None) continue;

                    ccHod.Add(new EnumCheckBoxItem<HoursOfDay>(item, (this.PlayerSettings.Schedule.HoursOfDay & item) == item));
                }
                this.chbHoursOfDay.ItemsSource = ccHod;

                // Read loads the stored events into the working collection, which is then shown
                // and sorted.
                this._playerEvents.Read(this.PlayerSettings.Events);
                this.dgItems.ItemsSource = this._playerEvents;
                this.dgItems.Sort(0, ListSortDirection.Ascending);
            }
            // Runs even without settings so the mode-dependent fields match the combo box's
            // current value.
            ManageDisplayParams();
        }

        private void dgItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditSelectedEvent();
        }

        private void llAddEvent_LinkClicked(object sender, RoutedEventArgs e)
        {
            AddEvent();
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            EditSelectedEvent();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.dgItems.SelectedItem == null) return;
            // Does nothing unless a PlayerEvent row is selected; deletion also needs a Yes in the
            // confirmation box.
            if (!(this.dgItems.SelectedItem is PlayerEvent)) return;
            string text = App.ConfigText("Do you really want to delete the selected event?");
            MessageBoxResult result = System.Windows.MessageBox.Show(text, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                PlayerEvent playerEvent = this.dgItems.SelectedItem as PlayerEvent;
                // ItemsSource is detached around the removal, following the same pattern as
                // AddEvent and EditSelectedEvent.
                this.dgItems.ItemsSource = null;
                this._playerEvents.Remove(playerEvent);
                this.dgItems.ItemsSource = this._playerEvents;
            }
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (this.dgItems.SelectedItem == null) return;
            if (!(this.dgItems.SelectedItem is PlayerEvent)) return;
            PlayerEvent playerEvent = this.dgItems.SelectedItem as PlayerEvent;
            this.dgItems.ItemsSource = null;
            // Json.Clone makes a separate copy so editing it leaves the original event unchanged;
            // the translated word is appended to its title, so Intro becomes Intro - copy.
            PlayerEvent copiedItem = Json.Clone<PlayerEvent>(playerEvent);
			copiedItem.Title = copiedItem.Title + " - " + App.ConfigText("copy");
            this._playerEvents.Add(copiedItem);
            this.dgItems.ItemsSource = this._playerEvents;
            this.dgItems.SelectedItem = copiedItem;
        }
    }
}
