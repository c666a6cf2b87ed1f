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
