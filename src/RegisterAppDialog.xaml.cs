/*
 * Modal dialog that installs a license file. The user enters a path, and the Registration button
 * is enabled only while AnalyticButtonState accepts it. A click copies the file over
 * App.LicenseFilePath, logs the outcome through App.Logger and closes the dialog by setting
 * DialogResult. Execute creates the dialog, gives it an owner, shows it and returns its result.
 * When App.VirtualKeyboardEnabled is set, a built-in keyboard is configured at initialization,
 * shown and hidden by two buttons, and destroyed on close. The window's system menu is removed
 * once its native handle exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Interop;
using LorroTra.X;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class RegisterAppDialog : Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegisterAppDialog()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RegisterAppDialog()
        {
            LicenseManager.Validate(typeof(RegisterAppDialog));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, and Execute then
            // returns false.
            DialogResult = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btxtLicenseFilePath_ModifyDataEvent(object sender, RoutedEventArgs e)
        {
            // Re-evaluated on each edit of the path box so the Registration button follows the
            // text.
            AnalyticButtonState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {            
            InitializeStrings();
            AnalyticButtonState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRegistration_Click(object sender, RoutedEventArgs e)
        {
            // Empty text, or a resolved path that fails the IO.FileExists check, ends the click
            // with no feedback and leaves the dialog open.
            if (LorroTra.X.String.IsEmpty(btxtLicenseFilePath.Text)) return;
            string filePath = App.GetAbsoluteFilePath(btxtLicenseFilePath.Text);            
            if (!IO.FileExists(filePath)) return;
            try
            {
                // Overwrite is true, so an existing license file is replaced. If the copy throws,
                // the catch reports the exception and DialogResult stays unset, so the dialog
                // stays open.
                System.IO.File.Copy(filePath, App.LicenseFilePath, true);
                // Success is judged by the target being present after the copy; either outcome is
                // logged under RegisterApp and closes the dialog.
                if (IO.FileExists(App.LicenseFilePath))
                {
                    App.Logger.Report(AppLoggerEventType.RegisterApp, "", true);
                    DialogResult = true;
                }
                else
                {
                    App.Logger.Report(AppLoggerEventType.RegisterApp, "", false);
                    DialogResult = false;
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
        {
            // The show button is already collapsed when the keyboard is disabled; this guard also
            // ignores the click in that case.
            if (!App.VirtualKeyboardEnabled) return;
            btnShowKeyboard.Visibility = Visibility.Collapsed;
            btnHideKeyboard.Visibility = Visibility.Visible;
            keyboard.Visibility = Visibility.Visible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
        {
            btnShowKeyboard.Visibility = Visibility.Visible;
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            keyboard.Visibility = Visibility.Collapsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // GWL_STYLE selects the window style value; clearing WS_SYSMENU removes the system
            // menu, and with it the close button in the title bar.
            const int GWL_STYLE = -16;
            const int WS_SYSMENU = 0x80000;
            // The native handle exists only from SourceInitialized on, which is why this runs in
            // that handler.
            WindowInteropHelper wih = new WindowInteropHelper(this);
            int style = Win32Api.GetWindowLong(wih.Handle, GWL_STYLE);
            Win32Api.SetWindowLong(wih.Handle, GWL_STYLE, style & ~WS_SYSMENU);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]        
        private void Window_Closed(object sender, EventArgs e)
        {
            // Matches the setup in OnInitialized: the keyboard is destroyed only when it was
            // initialized.
            if (App.VirtualKeyboardEnabled && keyboard != null) keyboard.DestroyKeyboardCtrl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInitialized(EventArgs e)
        {
            // Runs while InitializeComponent loads the XAML, after the named elements are
            // connected, so the controls below can be used.
            base.OnInitialized(e);
            // Attached here so the handler is in place before ShowDialog creates the native
            // window.
            SourceInitialized += new EventHandler(Window_SourceInitialized);
            // Only the show button is offered at first, and only when the keyboard is enabled.
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;
            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
            }
            InitializeStrings();
            // Height follows the content, so showing or hiding the keyboard changes the window's
            // height.
            SizeToContent = SizeToContent.Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeStrings()
        {            
            // App.Title is passed as the first format argument to the configured title and info
            // texts.
            this.Title = string.Format(App.ConfigText("LorroTra/AppRegistration"), App.Title);
            tbLicenseFile.Text = App.ConfigText("LorroTra/LicenseFile");
            tbInfo.Text = string.Format(App.ConfigText("LorroTra/RegistrationInfoText"), App.Title);
            btnRegistration.Content = App.ConfigText("Global/Registration");
            btnCancel.Content = App.ConfigText("Global/Storno");
            btnShowKeyboard.Content = App.ConfigText("LorroTra/ShowKeyboard");
            btnHideKeyboard.Content = App.ConfigText("LorroTra/HideKeyboard");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static public bool Execute(Window owner)
        {
            // A new dialog is made for each call; setting Owner ties it to the given window.
            RegisterAppDialog registerAppDialog = new RegisterAppDialog();
            registerAppDialog.Owner = owner;
            bool? dialogResult = registerAppDialog.ShowDialog();
            return dialogResult.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void AnalyticButtonState()
        {
            // Enabled only for non-empty text that passes IO.FileExists; called on load and on
            // each edit of the path.
            btnRegistration.IsEnabled = !LorroTra.X.String.IsEmpty(btxtLicenseFilePath.Text) && IO.FileExists(btxtLicenseFilePath.Text);
        }            
    }
}
