/*
 * Opens a modal editor for one menu button's settings, pairing a property grid with a live preview
 * button and an optional on-screen keyboard. The caller's settings are cloned once, and both the
 * grid and the preview work on that same clone, so grid edits redraw the preview without touching
 * the caller's object. OK returns a fresh clone of the edited copy through Settings; Cancel yields
 * null from Execute. The window's system menu and close button are stripped once its native handle
 * exists, so the dialog ends only through its own buttons.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid;
using LorroTra;

using LorroTra.X;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class MenuButtonSettingsDialog : Window
    {
        /// <summary>
        /// Standard Win32 values: the style index for GetWindowLong and the style bit that gives a
        /// window its title-bar system menu and close button.
        /// </summary>
        const int GWL_STYLE = -16;
        const int WS_SYSMENU = 0x80000;

        MenuButtonSettings m_OriginalSettings = null;
        MenuButtonSettings m_Settings = null;

        /// <summary>
        /// Never returns null: when no settings were assigned, a new default MenuButtonSettings is
        /// created and kept.
        /// </summary>
        public MenuButtonSettings Settings { get => m_Settings != null ? m_Settings : (m_Settings = new MenuButtonSettings()); set => m_Settings = value; }

        static MenuButtonSettingsDialog()
        {
            LicenseManager.Validate(typeof(MenuButtonSettingsDialog));
        }

        public MenuButtonSettingsDialog()
        {
            m_OriginalSettings = null;
            m_Settings = null;

            InitializeComponent();
        }

        public MenuButtonSettingsDialog(MenuButtonSettings settings, System.Windows.Window owner) : this()
        {
            Owner = owner;

            Settings = settings;

            if (settings != null)
            {
                // Editing happens on this clone; the object passed in stays unchanged whether the
                // user confirms or cancels.
                m_OriginalSettings = X.Json.Clone(settings);

                button.UserSettings.MenuButton = m_OriginalSettings;
                button.UserSettings.BitmapImage = (BitmapImage) FindResource("button_icon");
                button.UpdateUserSettings();
            }

            // When settings is null, the grid gets null and the preview is never configured.
            property_grid.SelectedObject = m_OriginalSettings;
        }

        public void InitializeStrings()
        {
            Title = string.Format(App.ConfigText("menu.loadtheme.title"), App.Title);
            btnCancel.Content = App.ConfigText("cancel");
            btnOK.Content = App.ConfigText("ok");
            btnClear.Content = App.ConfigText("clear");
            btnShowKeyboard.Content = App.ConfigText("action.showkeyboard");
            btnHideKeyboard.Content = App.ConfigText("action.hidekeyboard");
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Gives the preview column four star shares of the width left over for star-sized
            // columns.
            colButton.Width = new GridLength(4, GridUnitType.Star);
        }

        void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
        {
            // Without an enabled virtual keyboard the keyboard control was never initialized, so
            // the button does nothing.
            if (!App.VirtualKeyboardEnabled)
                return;

            btnShowKeyboard.Visibility = Visibility.Collapsed;
            btnHideKeyboard.Visibility = Visibility.Visible;
            keyboard.Visibility = Visibility.Visible;
        }

        void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
        {
            btnShowKeyboard.Visibility = Visibility.Visible;
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            keyboard.Visibility = Visibility.Collapsed;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Cloning again hands the caller an object the dialog no longer references or edits.
            Settings = X.Json.Clone(m_OriginalSettings);
            DialogResult = true;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
        }

        void Window_SourceInitialized(object sender, EventArgs e)
        {
            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
            int style = Win32Api.GetWindowLong(interopHelper.Handle, GWL_STYLE);
            // Clearing WS_SYSMENU removes the system menu and close button; this must wait for
            // SourceInitialized because the handle does not exist earlier.
            Win32Api.SetWindowLong(interopHelper.Handle, GWL_STYLE, style & ~WS_SYSMENU);
        }

        void property_grid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // Both grid events refresh the preview the same way; they do nothing while the preview
            // control is null.
            if (button == null)
                return;
            button.UpdateUserSettings();
            button.InvalidateVisual();
        }

        void property_grid_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (button == null)
                return;
            button.UpdateUserSettings();
            button.InvalidateVisual();
        }

        void Window_Closed(object sender, EventArgs e)
        {
            // Mirrors OnInitialized, which only creates the keyboard control when the virtual
            // keyboard is enabled.
            if (App.VirtualKeyboardEnabled && keyboard != null)
                keyboard.DestroyKeyboardCtrl();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            SourceInitialized += Window_SourceInitialized;
            // Runs after the XAML has built the named controls, so the buttons and keyboard can be
            // configured here; the hide button starts collapsed because the keyboard starts
            // hidden.
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;

            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
            }

            InitializeStrings();
        }

        public static MenuButtonSettings Execute(MenuButtonSettings settings, System.Windows.Window owner)
        {
            MenuButtonSettingsDialog dialog = new MenuButtonSettingsDialog(settings, owner);
            bool? DialogResult = dialog.ShowDialog();
    
            // Only an explicit OK (true) returns settings; false or no result gives null.
            return (DialogResult.HasValue && DialogResult.Value) ? dialog.Settings : null;
        }
    }
}
