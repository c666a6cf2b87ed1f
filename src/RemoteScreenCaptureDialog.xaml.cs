using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using LorroTra.WebConfigWS;

namespace LorroTra
{
    /// <summary>
    /// Asks one kiosk, over the LAN or through the web configuration service, for a picture of its
    /// screen (the SendScreenCapture command its LanConfigWatcher or MessageServer answers) and
    /// shows it.
    /// </summary>
    public partial class RemoteScreenCaptureDialog : Window
    {
        private bool closing = false;

        public RemoteScreenCaptureDialog()
        {
            InitializeComponent();

            Title = string.Format(App.ConfigText("RemoteScreenCaptureTitle"), App.Title);
            btnCapture.Content = App.ConfigText("RemoteScreenCaptureCapture");
            btnClose.Content = App.ConfigText("Close");
        }

        public static void Execute(Window owner)
        {
            RemoteScreenCaptureDialog dialog = new RemoteScreenCaptureDialog();
            dialog.Owner = owner;
            dialog.ShowDialog();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (App.ConfigMode == ConfigMode.Lan)
            {
                if (File.Exists(App.LanKiosksFilePath))
                    cbKiosks.ItemsSource = X.Json.Deserialize<LanKioskCollection>(App.LanKiosksFilePath);
            }
            else if (App.ConfigMode == ConfigMode.Web)
            {
                cbKiosks.DisplayMemberPath = "Name";
                cbKiosks.SelectedValuePath = "KioskID";
                WebConfigMethods.ReadKioskList(null, cbKiosks);
            }
            btnCapture.IsEnabled = false;
        }

        private void cbKiosks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            btnCapture.IsEnabled = cbKiosks.SelectedItem != null;
        }

        private void btnCapture_Click(object sender, RoutedEventArgs e)
        {
            btnCapture.IsEnabled = false;
            tbMessage.Text = App.ConfigText("RemoteScreenCaptureWaiting");
            App.DoEvents();

            string image = null;
            try
            {
                if (App.ConfigMode == ConfigMode.Lan)
                    image = GetCaptureFromLan(cbKiosks.SelectedItem as LanKiosk);
                else if (App.ConfigMode == ConfigMode.Web)
                    image = GetCaptureFromWeb((int)cbKiosks.SelectedValue);

                if (!X.String.IsEmpty(image))
                    imgCapture.Source = X.Imaging.LoadBitmapImageFromBase64String(image);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                image = null;
            }
            if (closing) return;

            tbMessage.Text = X.String.IsEmpty(image) ? App.ConfigText("RemoteScreenCaptureFailed") : "";
            btnCapture.IsEnabled = true;
        }

        /// <summary>
        /// Puts the request into the kiosk's incoming folder and waits for the kiosk's reply file,
        /// named after the request, in its outgoing folder.
        /// </summary>
        private string GetCaptureFromLan(LanKiosk kiosk)
        {
            LanMessage message = new LanMessage();
            message.Command = LanCommand.SendScreenCapture;
            message.MessageId = Guid.NewGuid().ToString();
            message.Date = DateTime.Now;
            message.IntParam = 100;

            if (!LanConfigMethods.SendFromLanConfigToKioskMessage(kiosk, message, null, null)) return null;

            string path = Path.Combine(Path.Combine(kiosk.Path, C.Folders.LanUpdatesOut), message.MessageId);
            while (!File.Exists(path))
            {
                App.DoEvents();
                if (closing) return null;
                Thread.Sleep(200);
            }

            LanResult result = LanConfigMethods.GetResultFromZip(path);
            if (result == null || !result.Result) return null;
            return result.Image;
        }

        /// <summary>
        /// Leaves the request with the service and asks it for the kiosk's reply until it comes.
        /// </summary>
        private string GetCaptureFromWeb(int kioskId)
        {
            WebConfigMessage message = new WebConfigMessage();
            message.Command = WebConfigCommand.SendScreenCapture;
            message.MessageID = Guid.NewGuid().ToString();
            message.Date = DateTime.Now;
            message.IntParam = 100;
            message.KiosksID.Add(kioskId);

            if (!WebConfigMethods.SendMessage(message, this, true)) return null;

            while (true)
            {
                App.DoEvents();
                if (closing) return null;

                WebConfigClient client = new WebConfigClient();
                client.Url = App.UserSettings.WebConfig.ServerUrl;

                WebConfigParam param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;
                param.Message.MessageID = message.MessageID;

                string output = client.GetWebConfigMessage(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(output, WebConfigConst.WEB_RESULT_PASSWORD);
                if (result != null && result.Result) return result.WebConfigMessage.Blob;

                Thread.Sleep(1000);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Ends a wait for a kiosk's reply.
            closing = true;
        }
    }
}
