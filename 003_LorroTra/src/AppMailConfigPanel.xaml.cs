using System.Windows;

namespace LorroTra
{
    /// <summary>
    /// The mail page of the configurator: the SMTP server the kiosk sends with, and links to its
    /// sub-pages (write mail, read mail, postcards), which ConfigWindow shows on ShowPanel.
    /// </summary>
    public partial class AppMailConfigPanel : ConfigPanel
    {
        public AppMailConfigPanel()
        {
            InitializeComponent();
            // Each change of the SMTP server's fields is offered for saving.
            smtpServer.txtHost.TextChanged += ModifySettings;
            smtpServer.txtEmail.TextChanged += ModifySettings;
            smtpServer.numPort.ValueChanged += ModifySettings;
            smtpServer.chbSSL.Click += ModifySettings;
            smtpServer.chbAuthorization.Click += ModifySettings;
            smtpServer.txtUser.TextChanged += ModifySettings;
            smtpServer.txtPassword.PasswordChanged += ModifySettings;
        }

        public override void InitializeStrings()
        {
            base.InitializeStrings();
            tbTitle.Text = App.ConfigText("ConfigWindow__MenuItem_Mail");
            smtpServer.InitializeStrings();
            lnkSendMail.Text = App.ConfigText("ConfigWindow__MenuItem_WriteMail");
            lnkReadMail.Text = App.ConfigText("ConfigWindow__MenuItem_ReadMail");
            lnkPostcards.Text = App.ConfigText("ConfigWindow__MenuItem_Postcards");
        }

        public override void InitializeControls()
        {
            base.InitializeControls();
            CanRaiseModifySettingsEvent = false;
            smtpServer.InitControls(App.Settings.Mail.SMTPServer);
            CanRaiseModifySettingsEvent = true;
        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();
            smtpServer.UpdateSmtpServer(App.Settings.Mail.SMTPServer);
        }

        void ModifySettings(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        void lnkSendMail_LinkClicked(object sender, RoutedEventArgs e)
        {
            RaiseShowPanel(ConfigPanelType.SendMail);
        }

        void lnkReadMail_LinkClicked(object sender, RoutedEventArgs e)
        {
            RaiseShowPanel(ConfigPanelType.ReadMail);
        }

        void lnkPostcards_LinkClicked(object sender, RoutedEventArgs e)
        {
            RaiseShowPanel(ConfigPanelType.Postcards);
        }
    }
}
