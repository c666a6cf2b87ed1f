/*
 * Settings panel for the watchdog's taskbar, background memory and shell options.
 * InitializeStrings loads the captions. InitializeControls copies App.Settings and the registry
 * NoDesktop flag into the controls while change reporting is switched off. UpdateSettings writes
 * the control values back. Each control handler calls RaiseModifySettingsEvent to report a pending
 * change.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using LorroTra.X;
using System.ComponentModel;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class WatchDogGeneralConfigPanel : ConfigPanel
    {
        /// <summary>
        /// IsChecked is a nullable bool, so .Value throws InvalidOperationException if the checkbox
        /// is ever in the null state.
        /// </summary>
        public bool NoDesktop { get { return this.chbNoDesktop.IsChecked.Value; } }

        static WatchDogGeneralConfigPanel()
        {
            LicenseManager.Validate(typeof(WatchDogGeneralConfigPanel));
        }
        
        public WatchDogGeneralConfigPanel()
        {
            InitializeComponent();
        }

        public override void InitializeStrings()
        {
            base.InitializeStrings();
            this.tbTitle.Text = App.ConfigText("taskbar");
            this.chbHideTaskBar.Content = App.ConfigText("KeepWatchOnTaskBar");
            this.tbFreeMemoryHeader.Text = App.ConfigText("backvm");
            this.chbFreeMemoryEnabled.Content = App.ConfigText("backvmenable");
            this.tbFreeMemory.Text = App.ConfigText("backvmmem");
            this.chbNoDesktop.Content = App.ConfigText("DisableShell");
        }
        public override void InitializeControls()
        {
            base.InitializeControls();

            // Off while the controls are filled, so assignments such as numFreeMemory.Value, which
            // raises ValueChanged, are not reported as edits; it is switched back on at the end.
            this.CanRaiseModifySettingsEvent = false;

            this.chbHideTaskBar.IsChecked = App.Settings.WatchDog.HideTaskBar;

            this.chbFreeMemoryEnabled.IsChecked = App.Settings.WatchDog.MemoryManager.Enabled;
            this.numFreeMemory.Value = App.Settings.WatchDog.MemoryManager.FreeMemory;
            // This value comes from the registry, not App.Settings, and is read again on every
            // InitializeControls call.
            this.chbNoDesktop.IsChecked = WinRegistry.NoDesktop;
            // Hidden unless App.Type is Professional or ZALTATRO; its checked state is still
            // loaded, and UpdateSettings still compares it.
            if (App.Type != AppType.Professional & App.Type != AppType.ZALTATRO) { this.chbNoDesktop.Visibility = Visibility.Collapsed; }

            this.CanRaiseModifySettingsEvent = true;
        }
        public override void UpdateSettings()
        {
            base.UpdateSettings();

            App.Settings.WatchDog.HideTaskBar = this.chbHideTaskBar.IsChecked.Value;
            App.Settings.WatchDog.MemoryManager.Enabled = this.chbFreeMemoryEnabled.IsChecked.Value;
            // Keeps the stored value if the up-down has been cleared.
            App.Settings.WatchDog.MemoryManager.FreeMemory = this.numFreeMemory.Value ?? App.Settings.WatchDog.MemoryManager.FreeMemory;
            // The registry is written only when the value differs, so saving without touching the
            // checkbox leaves the registry as it is.
            if (WinRegistry.NoDesktop != this.chbNoDesktop.IsChecked.Value) WinRegistry.NoDesktop = this.chbNoDesktop.IsChecked.Value;
        }

        private void OnChbHideTaskBar_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
        }
        private void OnChbManageFreeMemory_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
        }

        private void OnNumFreeMemory_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.RaiseModifySettingsEvent();            
        }
        private void OnChbNoDesktop_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
            // Only a click whose sender is chbNoDesktop shows the message; any other sender only
            // raises the change event.
            if (sender == this.chbNoDesktop)
            {
                MessageBox.Show(App.ConfigText("NoDesktopMsg"), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
    }
}
