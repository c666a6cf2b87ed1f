/*
 * Shows the keyboard's general options as a configuration panel. InitializeStrings fills the
 * captions from localized text. InitializeControls loads App.Settings.Keyboard into the
 * checkboxes, the layout combo box and the autohide interval, and UpdateSettings writes those
 * controls back. Edits are reported through RaiseModifySettingsEvent from the change handlers,
 * while the IsKeyboardEnabled dependency property mirrors the enable checkbox. A static
 * constructor validates the license before the type is first used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class KeyboardGeneralConfigPanel : ConfigPanel
    {
        #region Properties

        /// <summary>
        /// CLR wrapper over IsKeyboardEnabledProperty, so bindings and styles see the same value.
        /// Within this class it is set only from the enable checkbox handler.
        /// </summary>
        public bool IsKeyboardEnabled
        {
            get { return (bool)GetValue(IsKeyboardEnabledProperty); }
            set { SetValue(IsKeyboardEnabledProperty, value); }
        }

        #endregion

        /// <summary>
        /// Runs once, before the first instance or static member is used. LicenseManager.Validate
        /// throws a LicenseException when no valid license is granted, which surfaces as a
        /// TypeInitializationException and leaves the panel type unusable.
        /// </summary>
        static KeyboardGeneralConfigPanel()
        {
            LicenseManager.Validate(typeof(KeyboardGeneralConfigPanel));
        }

        public KeyboardGeneralConfigPanel()
        {
            _layouts = null;
            // The named controls used below, such as cbLayouts and chbEnabled, are null until
            // InitializeComponent has loaded the XAML.
            this.InitializeComponent();
        }

        public override void InitializeStrings()
        {
            // The base runs first, then each caption is set from App.ConfigText with its
            // StringResources key.
            base.InitializeStrings();

            tbTitle.Text = App.ConfigText(StringResources.Config_KeyboardGeneral_Title);
            chbEnabled.Content = App.ConfigText(StringResources.Config_KeyboardGeneral_EnableKeyboard);
            chbAutoOpen.Content = App.ConfigText(StringResources.Config_KeyboardGeneral_ActivateOnKeyboardInput);
            chbContextMenu.Content = App.ConfigText(StringResources.Config_KeyboardGeneral_ContextMenu);
            chbShowNotifyIcon.Content = App.ConfigText(StringResources.Config_KeyboardGeneral_ShowSystemTrayIcon);
            chbAutoRelease.Content = App.ConfigText(StringResources.Config_KeyboardGeneral_AutoRelease);
            chbAutoLayout.Content = App.ConfigText(StringResources.Config_KeyboardGeneral_AutoLayout);
            chbAutohide.Content = App.ConfigText(StringResources.Config_KeyboardGeneral_Autohide);

            tbLayoutHeader.Text = App.ConfigText(StringResources.Config_KeyboardGeneral_LayoutHeader);
            tbSelectLayout.Text = App.ConfigText(StringResources.Config_KeyboardGeneral_SelectLayout);
            tbAutohide.Text = App.ConfigText(StringResources.Config_KeyboardGeneral_AutohideControlHeader);
            tbInactivityTime.Text = App.ConfigText(StringResources.Config_KeyboardGeneral_InactivityTime);
            tbInactivityTimeUnit.Text = App.ConfigText(StringResources.Config_KeyboardGeneral_InactivityTimeUnit);
        }

        public override void InitializeControls()
        {
            base.InitializeControls();

            // Turned off while the controls are filled from App.Settings, because each assignment
            // below can fire the handlers that call RaiseModifySettingsEvent. It is turned back on
            // at the end.
            this.CanRaiseModifySettingsEvent = false;

            this.chbAutoRelease.IsChecked = App.Settings.Keyboard.AutoReleaseControlKeys;
            this.chbContextMenu.IsChecked = App.Settings.Keyboard.ContextMenuEnabled;
            this.chbShowNotifyIcon.IsChecked = App.Settings.Keyboard.NotifyIconVisible;
            this.chbAutoLayout.IsChecked = App.Settings.Keyboard.AutoLayout;

            _layouts = KeyboardLayout.GetKeyboardLayoutList();
            // The items are sorted by Name. Each item shows its Name and is matched by its Value,
            // so assigning SelectedValue after ItemsSource selects the entry whose Value equals
            // the stored Layout. If no entry matches, nothing is selected.
            this.cbLayouts.ItemsSource = _layouts.OrderBy(a => a.Name).ToList();
            this.cbLayouts.DisplayMemberPath = "Name";
            this.cbLayouts.SelectedValuePath = "Value";
            this.cbLayouts.SelectedValue = App.Settings.Keyboard.Layout;

            this.chbAutohide.IsChecked = App.Settings.Keyboard.AutoHideTimer.Enabled;
            this.numAutohideInterval.Value = App.Settings.Keyboard.AutoHideTimer.Interval;

            this.chbEnabled.IsChecked = App.Settings.Keyboard.Enabled;
            this.chbAutoOpen.IsChecked = App.Settings.Keyboard.AutoOpen;

            // Keyboard-type apps hide Enable and Auto-open, and other app types hide the context
            // menu and tray icon options. Hidden controls are still loaded here and written back
            // by UpdateSettings, so their stored values are kept unless edited.
            if (App.Type != AppType.Keyboard)
            {
                chbContextMenu.Visibility = Visibility.Collapsed;
                chbShowNotifyIcon.Visibility = Visibility.Collapsed;
            }
            else
            {
                chbEnabled.Visibility = Visibility.Collapsed;
                chbAutoOpen.Visibility = Visibility.Collapsed;
            }

            this.CanRaiseModifySettingsEvent = true;
        }

        /// <summary>
        /// Copies each control back into App.Settings.Keyboard after the base update. The layout
        /// stored is the Value of the selected item, not its displayed Name.
        /// </summary>
        public override void UpdateSettings()
        {
            base.UpdateSettings();

            App.Settings.Keyboard.Layout = (string)this.cbLayouts.SelectedValue;
            App.Settings.Keyboard.AutoLayout = this.chbAutoLayout.IsChecked.Value;
            App.Settings.Keyboard.AutoReleaseControlKeys = this.chbAutoRelease.IsChecked.Value;
            App.Settings.Keyboard.ContextMenuEnabled = this.chbContextMenu.IsChecked.Value;
            App.Settings.Keyboard.NotifyIconVisible = this.chbShowNotifyIcon.IsChecked.Value;
            App.Settings.Keyboard.AutoHideTimer.Enabled = this.chbAutohide.IsChecked.Value;
            // Keeps the stored interval if the field was cleared.
            App.Settings.Keyboard.AutoHideTimer.Interval = this.numAutohideInterval.Value ?? App.Settings.Keyboard.AutoHideTimer.Interval;

            App.Settings.Keyboard.Enabled = this.chbEnabled.IsChecked.Value;
            App.Settings.Keyboard.AutoOpen = this.chbAutoOpen.IsChecked.Value;
        }

        #region Event Handlers

        /// <summary>
        /// Any change of layout marks the settings as modified.
        /// </summary>
        private void cbLayouts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Handler for routed events with plain RoutedEventArgs.
        /// </summary>
        private void ModifySettings(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Copies the checkbox state into IsKeyboardEnabled. It does not raise the modify event
        /// itself.
        /// </summary>
        private void IsKeyboardEnabled_Changed(object sender, RoutedEventArgs e)
        {
            this.IsKeyboardEnabled = chbEnabled.IsChecked.Value;
        }

        /// <summary>
        /// Overload for controls whose value-changed event uses
        /// RoutedPropertyChangedEventArgs&lt;object&gt;.
        /// </summary>
        private void ModifySettings(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.RaiseModifySettingsEvent();
        }

        #endregion

        #region Properties and Dependency Properties

        /// <summary>
        /// Registered with a default of false, so IsKeyboardEnabled reads false until the enable
        /// checkbox handler runs.
        /// </summary>
        public static readonly DependencyProperty IsKeyboardEnabledProperty =
                            DependencyProperty.Register("IsKeyboardEnabled", typeof(bool), typeof(KeyboardGeneralConfigPanel), new PropertyMetadata(false));

        /// <summary>
        /// Holds the unsorted result of GetKeyboardLayoutList; the combo box is bound to a sorted
        /// copy made by ToList.
        /// </summary>
        private List<KeyboardLayout> _layouts;

        #endregion
    }
}
