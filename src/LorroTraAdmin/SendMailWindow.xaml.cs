using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#if TOUCH_ADMIN
namespace LorroTraAdmin
#else
namespace LorroTra
#endif
{
    /// <summary>
    /// Mail dialog
    /// </summary>
    public partial class SendMailWindow : AppDialog
    {
        private bool disableEditAddress = false;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public SendMailWindow()
        {
            InitializeComponent();
            App.SkinChanged += new EventHandler(SkinListProxyCtrl_App_SkinChanged);
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="url">Url of mail</param>
        public SendMailWindow(string url) : this()
        {
            if (!LorroTra.X.String.IsEmpty(url))
            {
                string from = "";
                string to = "";
                string subject = "";
                string body = "";

                if (LorroTra.X.Mail.GetMailParts(url, ref from, ref to, ref subject, ref body))
                {
                    txtBody.Text = body;
                    txtFrom.Text = from;
                    txtSubject.Text = subject;
                    txtTo.Text = to;
                }
            }
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="from">From</param>
        /// <param name="to">To</param>
        /// <param name="subject">Subject</param>
        /// <param name="body">Body</param>
        public SendMailWindow(string from, string to, string subject, string body, bool disableEditAddress)
            : this()
        {
            txtBody.Text = body;
            txtFrom.Text = from;
            txtSubject.Text = subject;
            txtTo.Text = to;
            this.disableEditAddress = disableEditAddress;
        }
        /// <summary>
        /// BtnCancel button click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// BtnClear button click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnClear_Click(object sender, RoutedEventArgs e)
        {
            txtBody.Text = null;
            txtFrom.Text = null;
            txtSubject.Text = null;
            if (!disableEditAddress) txtTo.Text = null;
            UpdateButtonsEnable();
        }
        /// <summary>
        /// Window loaded.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateButtonsEnable();
            if (disableEditAddress) txtTo.IsEnabled = false;
            btnKeyboard.Visibility = (App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed);
            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = App.Settings.Keyboard;
                keyboard.InitKeys();
                keyboard.InitKeyboardCtrl();
            }
            this.ScaleAndCenterOverOwner(0.9, 0.9);
            Visibility = Visibility.Hidden;
            App.DoEvents();
            Visibility = Visibility.Visible;
        }
        /// <summary>
        /// OnTextChanged event handler.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="TextChangedEventArgs"/> instance containing the event data.</param>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateButtonsEnable();
        }
        /// <summary>
        /// BtnHeaderBackground_MouseLeftButtonDown event handler.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        void btnHeaderBackground_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        /// <summary>
        /// BtnSend button click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnSend_Click(object sender, RoutedEventArgs e)
        {
            bool result = LorroTra.X.Mail.SaveMail(txtTo.Text, txtFrom.Text, App.Settings.Mail.SMTPServer.Address,
                txtSubject.Text, txtBody.Text);

            string message;
            bool alert = false;

            if (result)
            {
                message = App.ConfigText("Dialog.MailSucceed");
            }
            else
            {
                message = App.ConfigText("Dialog.MailFailed");
                alert = true;
            }

            App.Settings.Logger.Report(AppLoggerEventType.SendMail, "", result);
            MessageBoxWindow.Show(message, App.Title, alert, this);
            this.DialogResult = true;
        }
        /// <summary>
        /// BtnKeyboard click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            if (keybordBorder.Visibility == Visibility.Collapsed)
                keybordBorder.Visibility = Visibility.Visible;
            else keybordBorder.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Update buttons status.
        /// </summary>
        private void UpdateButtonsEnable()
        {
            btnSend.IsEnabled = 
                !LorroTra.X.String.IsEmpty(txtBody.Text) && 
                !LorroTra.X.String.IsEmpty(txtFrom.Text) &&
                !LorroTra.X.String.IsEmpty(txtSubject.Text) &&
                !LorroTra.X.String.IsEmpty(txtTo.Text) && 
                LorroTra.X.Mail.IsValidEmailsList(txtTo.Text);
        }
        /// <summary>
        /// App.SkinChanged event handler.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void SkinListProxyCtrl_App_SkinChanged(object sender, EventArgs e)
        {
            if (keyboard.IsVisible)
            {
                keyboard.Visibility = Visibility.Hidden;
                App.DoEvents();
                keyboard.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// PreviewMouseDown event handler for all textbox.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void txt_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (App.VirtualKeyboardEnabled && App.Settings.Keyboard.Enabled && App.Settings.Keyboard.AutoOpen)
            {
                if (keybordBorder.Visibility == Visibility.Collapsed)
                    keybordBorder.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// AutoHideKeyboard event handler.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void keyboard_AutoHideKeyboard(object sender, RoutedEventArgs e)
        {
            if (keybordBorder.Visibility == Visibility.Visible) keybordBorder.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Window initialized.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }
    }
}
