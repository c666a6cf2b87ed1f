using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// Sets the configuration login (AppLogin): whether the password is asked for, and the
    /// password itself. Execute shows it and writes what is confirmed to the login file.
    /// </summary>
    public class ConfigLoginDialog : Window
    {
        private readonly CheckBox chbLoginRequired;
        private readonly PasswordBox pbPassword;

        public ConfigLoginDialog(string password, bool loginRequired)
        {
            Title = App.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel() { Margin = new Thickness(12) };
            chbLoginRequired = new CheckBox() { Content = App.ConfigText("ConfigLoginDialog.LoginRequired"), IsChecked = loginRequired };
            panel.Children.Add(chbLoginRequired);
            panel.Children.Add(new TextBlock() { Text = App.ConfigText("LoginDialog.Password"), Margin = new Thickness(0, 6, 0, 0) });
            pbPassword = new PasswordBox() { MinWidth = 220, Password = password };
            panel.Children.Add(pbPassword);

            panel.Children.Add(LoginDialog.OKCancelButtons(this));

            Content = panel;
        }

        /// <summary>
        /// False when cancelled or when the login file cannot be written.
        /// </summary>
        public static bool Execute(Window owner)
        {
            string password = C.App.DefaultLoginPassword;
            bool loginRequired = true;
            AppLogin.ReadLoginParamsFromFile(ref password, ref loginRequired);

            ConfigLoginDialog dlg = new ConfigLoginDialog(password, loginRequired) { Owner = owner };
            if (dlg.ShowDialog() != true) return false;
            return AppLogin.WriteLoginParamsToFile(dlg.pbPassword.Password, dlg.chbLoginRequired.IsChecked == true);
        }
    }
}
