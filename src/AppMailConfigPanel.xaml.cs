using System.Windows;

namespace LorroTra
{
    /// <summary>
    /// The mail page of the configurator: the SMTP server the kiosk sends with, the camera and
    /// countdown of the photos in send mail and postcards, and links to its sub-pages (write
    /// mail, read mail, postcards), which ConfigWindow shows on ShowPanel.
    /// </summary>
    public partial class AppMailConfigPanel : ConfigPanel
    {
        /// <summary>The camera chosen in SelectCameraDialog, written on UpdateSettings.</summary>
        int cameraDeviceIndex = 0;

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
            chbCameraEnabled.Content = App.ConfigText("AppMailConfigPanel.chbCameraEnabled");
            lnkSelectCamera.Text = App.ConfigText("AppMailConfigPanel.lnkSelectCamera");
            chbCountdownEnabled.Content = App.ConfigText("AppMailConfigPanel.chbCountdownEnabled");
            tbCountdownSeconds.Text = App.ConfigText("AppMailConfigPanel.tbCountdownSeconds");
            chbCountdownBeep.Content = App.ConfigText("AppMailConfigPanel.chbCountdownBeep");
            lnkSendMail.Text = App.ConfigText("ConfigWindow__MenuItem_WriteMail");
            lnkReadMail.Text = App.ConfigText("ConfigWindow__MenuItem_ReadMail");
            lnkPostcards.Text = App.ConfigText("ConfigWindow__MenuItem_Postcards");
        }

        public override void InitializeControls()
        {
            base.InitializeControls();
            CanRaiseModifySettingsEvent = false;
            smtpServer.InitControls(App.Settings.Mail.SMTPServer);
            chbCameraEnabled.IsChecked = App.Settings.Mail.CameraEnabled;
            cameraDeviceIndex = App.Settings.Mail.CameraDeviceIndex;
            chbCountdownEnabled.IsChecked = App.Settings.Mail.CountdownEnabled;
            numCountdownSeconds.Value = App.Settings.Mail.CountdownSeconds;
            chbCountdownBeep.IsChecked = App.Settings.Mail.CountdownBeep;
            CanRaiseModifySettingsEvent = true;
        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();
            smtpServer.UpdateSmtpServer(App.Settings.Mail.SMTPServer);
            App.Settings.Mail.CameraEnabled = chbCameraEnabled.IsChecked.Value;
            App.Settings.Mail.CameraDeviceIndex = cameraDeviceIndex;
            App.Settings.Mail.CountdownEnabled = chbCountdownEnabled.IsChecked.Value;
            App.Settings.Mail.CountdownSeconds = numCountdownSeconds.Value.GetValueOrDefault();
            App.Settings.Mail.CountdownBeep = chbCountdownBeep.IsChecked.Value;
        }

        void ModifySettings(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        void lnkSelectCamera_LinkClicked(object sender, RoutedEventArgs e)
        {
            int index = SelectCameraDialog.GetCameraIndex(App.MainWindow, cameraDeviceIndex);
            if (index == cameraDeviceIndex) return;
            cameraDeviceIndex = index;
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
