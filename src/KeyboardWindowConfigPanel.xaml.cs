using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class KeyboardWindowConfigPanel : ConfigPanel
    {
        /// <summary>
        /// Created in InitializeControls and copied into the settings on UpdateSettings, so the
        /// opacity dialog edits this working copy, not the stored value.
        /// </summary>
        private WindowOpacity opacity = null;

        static KeyboardWindowConfigPanel()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(KeyboardWindowConfigPanel));
        }

        public KeyboardWindowConfigPanel()
        {
            InitializeComponent();
        }

        public override void InitializeStrings()
        {
            base.InitializeStrings();

            tbTitle.Text = App.ConfigText("KEYBOARD_WINDOW_SETTINGS");
            rbCenterLocation.Content = App.ConfigText("KEYBOARD_WINDOW_CENTER");
            rbFixedLocation.Content = App.ConfigText("KEYBOARD_WINDOW_FIXED");
            tbLocation.Text = App.ConfigText("SYS_LOCATION");
            chbMoveEnabled.Content = App.ConfigText("KEYBOARD_WINDOW_MOVE_ENABLED");
            lnkTransparency.Text = App.ConfigText("WINDOW_OPACITY");
            tbLocationType.Text = App.ConfigText("POSITION");
        }

        /// <summary>
        /// Raising modify events is switched off while controls are loaded, so setting them from
        /// stored values does not count as a user change.
        /// </summary>
        public override void InitializeControls()
        {
            base.InitializeControls();
            CanRaiseModifySettingsEvent = false;

            // Stored coordinates are doubles; any fraction is dropped here.
            numX.Value = (int) App.Settings.Keyboard.WindowParams.Location.X;
            numY.Value = (int) App.Settings.Keyboard.WindowParams.Location.Y;

            if (App.Settings.Keyboard.WindowParams.LocationType == KeyboardWindowLocationType.Fixed)
            {
                rbFixedLocation.IsChecked = true;
            }
            else
            {
                rbCenterLocation.IsChecked = true;
            }            

            chbMoveEnabled.IsChecked = App.Settings.Keyboard.WindowParams.MoveEnabled;

            opacity = new WindowOpacity(App.Settings.Keyboard.WindowParams.Opacity);

            // Needs one radio button already checked, because RefreshControlsEnabled reads
            // IsChecked.Value.
            RefreshControlsEnabled();
            CanRaiseModifySettingsEvent = true;
        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();
            // Written even in centered mode, so the fixed position is kept when the user switches
            // back.
            App.Settings.Keyboard.WindowParams.Location = new Point(numX.Value ?? App.Settings.Keyboard.WindowParams.Location.X, numY.Value ?? App.Settings.Keyboard.WindowParams.Location.Y);
            App.Settings.Keyboard.WindowParams.MoveEnabled = (bool) chbMoveEnabled.IsChecked;
            App.Settings.Keyboard.WindowParams.Opacity = new WindowOpacity(opacity);

            // Anything other than the fixed button being checked is saved as centered.
            if (rbFixedLocation.IsChecked == true)
            {
                App.Settings.Keyboard.WindowParams.LocationType = KeyboardWindowLocationType.Fixed;
            }
            else
            {
                App.Settings.Keyboard.WindowParams.LocationType = KeyboardWindowLocationType.Center;
            }   
        }

        /// <summary>
        /// The coordinate editors are collapsed, not just disabled, when the window is centered.
        /// </summary>
        private void RefreshControlsEnabled()
        {
            Visibility visibility = (rbFixedLocation.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed);

            tbLocation.Visibility = visibility;            
            tbSeparator.Visibility = visibility;
            numX.Visibility = visibility;
            numY.Visibility = visibility;
        }

        private void rbCenterLocation_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
            RefreshControlsEnabled();
        }

        private void rbFixedLocation_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
            RefreshControlsEnabled();
        }

        private void numX_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RaiseModifySettingsEvent();
        }

        private void numY_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RaiseModifySettingsEvent();
        }

        private void chbMoveEnabled_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void LinkLabelCtrl_LinkClicked(object sender, RoutedEventArgs e)
        {
            // A change event is raised only when the dialog returns true.
            if (WindowOpacityDialog.Execute(ConfigWindow.Instance, opacity))
            {
                RaiseModifySettingsEvent();
            }
        }
    }
}
