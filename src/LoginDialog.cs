using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// Asks for the configuration password (AppLogin): Login shows the dialog and tells whether
    /// the password typed is the one stored; a password just set to the default is said so.
    /// </summary>
    public class LoginDialog : Window
    {
        private readonly PasswordBox pbPassword;

        public LoginDialog(bool defaultPasswordSet)
        {
            Title = App.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;

            StackPanel panel = new StackPanel() { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock() { Text = App.ConfigText("LoginDialog.Password") });
            if (defaultPasswordSet)
                panel.Children.Add(new TextBlock() { Text = App.ConfigText("LoginDialog.DefaultPasswordSet"), TextWrapping = TextWrapping.Wrap, MaxWidth = 300 });
            pbPassword = new PasswordBox() { MinWidth = 220, Margin = new Thickness(0, 6, 0, 0) };
            panel.Children.Add(pbPassword);

            panel.Children.Add(OKCancelButtons(this));

            Content = panel;
            Loaded += (s, e) => pbPassword.Focus();
        }

        /// <summary>
        /// The OK and Cancel buttons of a code-only dialog: OK closes it with DialogResult true.
        /// </summary>
        internal static StackPanel OKCancelButtons(Window dialog)
        {
            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
            Button btnOK = new Button() { Content = App.ConfigText("OK"), MinWidth = 80, IsDefault = true };
            btnOK.Click += (s, e) => dialog.DialogResult = true;
            Button btnCancel = new Button() { Content = App.ConfigText("Cancel"), MinWidth = 80, IsCancel = true, Margin = new Thickness(6, 0, 0, 0) };
            buttons.Children.Add(btnOK);
            buttons.Children.Add(btnCancel);
            return buttons;
        }

        /// <summary>
        /// True when the password typed matches; userCancel is true when the dialog was cancelled.
        /// </summary>
        public static bool Login(string password, bool defaultPasswordSet, out bool userCancel)
        {
            LoginDialog dlg = new LoginDialog(defaultPasswordSet);
            if (App.MainWindow != null && App.MainWindow.IsLoaded) dlg.Owner = App.MainWindow;

            userCancel = dlg.ShowDialog() != true;
            if (userCancel) return false;
            return dlg.pbPassword.Password == password;
        }
    }
}
