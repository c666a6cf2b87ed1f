using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using LorroTra.X;

namespace LorroTra
{
    //=========================
    /// <summary>
    /// Interaction logic for SendJobOfferWindow.xaml
    /// </summary>
    public partial class SendJobOfferWindow : AppDialog
    {
        //--------------------------
        private bool customNavigation = true;
        private string html;
        //---------------------------------
        #region Constructors
        //--------------------------
        public SendJobOfferWindow()
        {
            //
            InitializeComponent();
            //
            App.SkinChanged += App_SkinChanged;
        }
        //--------------------------
        public SendJobOfferWindow(
            string subject,
            string html_body,
            Window owner)
            : this()
        {
            html = html_body;
            txtFrom.Text = "";
            txtSubject.Text = subject;
            txtTo.Text = "";
            Owner = owner;
        }
        //---------------------------------
        #endregion
        //--------------------------
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        //--------------------------
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            txtFrom.Text = null;
            txtSubject.Text = null;
            txtTo.Text = null;
            CheckEnabling();
        }
        //--------------------------
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //
            CheckEnabling();
            //Virtual Keyboard
            btnKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;
            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = App.Settings.Keyboard;
                keyboard.InitKeys();
                keyboard.InitKeyboardCtrl();
            }
            //
            this.ScaleAndCenterOverOwner(0.9, 0.9);
            Visibility = Visibility.Hidden;
            App.DoEvents();
            Visibility = Visibility.Visible;
            //Navigation
            customNavigation = true;
            docHtml.SetHTML(html);
        }
        //--------------------------
        private void OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CheckEnabling();
        }
        //-----------------------------------------
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        //--------------------------
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            bool b = X.Mail.SaveHtmlMail(txtTo.Text, txtFrom.Text, App.Settings.Mail.SMTPServer.Address, txtSubject.Text, html);

            string str;
            bool stopIcon = false;
            if (b)
                str = App.AppText(AppText.MailSentSuccessfully);
            else
            {
                str = App.AppText(AppText.FaliedToSendMail);
                stopIcon = true;
            }
            App.Settings.Logger.Report(AppLoggerEventType.SendMail, "", b);
            MessageBoxWindow.Show(str, App.Title, stopIcon, this);
            DialogResult = true;

        }
        //--------------------------
        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            if (keybordBorder.Visibility == Visibility.Collapsed)
                keybordBorder.Visibility = Visibility.Visible;
            else
                keybordBorder.Visibility = Visibility.Collapsed;
        }
        //--------------------------
        private void App_SkinChanged(object sender, System.EventArgs e)
        {
            if (keyboard.IsVisible)
            {
                keyboard.Visibility = Visibility.Hidden;
                App.DoEvents();
                keyboard.Visibility = Visibility.Visible;
            }
        }
        //--------------------------
        private void txt_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (App.VirtualKeyboardEnabled && App.Settings.Keyboard.Enabled && App.Settings.Keyboard.AutoOpen)
            {
                if (keybordBorder.Visibility == Visibility.Collapsed)
                    keybordBorder.Visibility = Visibility.Visible;
            }
        }
        //--------------------------
        private void keyboard_AutoHideKeyboard(object sender, RoutedEventArgs e)
        {
            if (keybordBorder.Visibility == Visibility.Visible)
                keybordBorder.Visibility = Visibility.Collapsed;
        }
        //--------------------------
        private void docHtml_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (customNavigation)
                customNavigation = false;
            else
            {
                e.Cancel = true;
            }
        }
        //--------------------------
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
        }
        //--------------------------
        private void CheckEnabling()
        {
            btnSend.IsEnabled = (!X.String.IsEmpty(txtFrom.Text) && !X.String.IsEmpty(txtSubject.Text) && !X.String.IsEmpty(txtTo.Text) && X.Mail.IsValidEmailsList(txtTo.Text));
        }
        //--------------------------
    }
    //=========================
}
