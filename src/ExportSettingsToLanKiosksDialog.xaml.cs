/*
 * Sends the application's settings and user files to each LAN kiosk in a list, one kiosk after
 * another, while a modal window shows progress. Execute builds and shows the dialog, and the first
 * OnContentRendered runs the export on the UI thread, updating tbMessage before each send. A
 * Cancel click sets a flag that is checked before each kiosk and after the loop, so it stops
 * before the next send rather than during one. When the loop ends, a finished message stays up for
 * two seconds and the window closes itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Object = System.Object;

namespace LorroTra {
  /// <summary>
  /// Interaction logic for ExportSettingsToLanKiosksDialog.xaml
  /// </summary>
  public partial class ExportSettingsToLanKiosksDialog : System.Windows.Window {
    List<LanKiosk> kiosks = null;
    bool isLoaded = false;
    bool cancelled = false;
    bool showMessageBar;
    int messageBarTimeout;

    public ExportSettingsToLanKiosksDialog() {
      InitializeComponent();
      InitializeStrings();
    }

    public ExportSettingsToLanKiosksDialog(List<LanKiosk> kiosks, bool showMessageBar, int messageBarTimeout) : this() {
      this.kiosks = kiosks;
      this.showMessageBar = showMessageBar;
      this.messageBarTimeout = messageBarTimeout;
    }

    public static bool Execute(List<LanKiosk> kiosks, Window owner, bool showMessageBar, int messageBarTimeout) {
      ExportSettingsToLanKiosksDialog dialog = new ExportSettingsToLanKiosksDialog(kiosks, showMessageBar, messageBarTimeout) {
        Owner = owner
      };
      return dialog.ShowDialog().Value;
   }


    protected override void OnContentRendered(EventArgs e) {
      base.OnContentRendered(e);

      // Content can render more than once; this flag makes the export run only after the first
      // render.
      if(isLoaded) return;
      isLoaded = true;

      ExportSettingsToLanKiosks();
    }


    private void btnCancel_Click(object sender, RoutedEventArgs e) {
      cancelled = true;
      Close();
    }

    private void ExportSettingsToLanKiosks() {
      // A null or empty list skips the sends and goes straight to the finished message.
      if(kiosks != null && kiosks.Count > 0) {
        // The user-file list is read once and the same list is passed for every kiosk.
        List<string> filenames = App.Settings.GetUserFiles();

        foreach(LanKiosk kiosk in kiosks) {
          if(cancelled) return;
          ExportSettingsToLanKiosk(kiosk, filenames);
        }
      }
      if(cancelled) return;

      tbMessage.Text = App.ConfigText(DText.ExportSettingsFinished);
      App.DoEvents();
      Thread.Sleep(2000);

      Close();
    }

    private void ExportSettingsToLanKiosk(LanKiosk kiosk, List<string> userFiles) {
      if(kiosk == null) return;

      tbMessage.Text = string.Format(App.ConfigText(DText.ExportSettingsToLanKioskInProgress), kiosk.Name);
      App.DoEvents();

      LanMessage message = new LanMessage();

      message.Command = LanCommand.UpdateSettingsWithUserFiles;

      // A new GUID on each call gives every kiosk's message its own id.
      message.MessageId = Guid.NewGuid().ToString();
      message.Date = DateTime.Now;
      message.BoolParam = this.showMessageBar;
      message.IntParam = this.messageBarTimeout;

      bool result = LanConfigMethods.SendFromLanConfigToKioskMessage(kiosk, message, App.Settings, userFiles);
      // A failed send shows a failure text for two seconds, then the loop moves on to the next
      // kiosk, and the finished message still appears at the end.
      if(!result) {
        tbMessage.Text = string.Format(App.ConfigText(DText.ExportSettingsToLanKioskFailed), kiosk.Name);
        App.DoEvents();
        Thread.Sleep(2000);
      }
    }

    void InitializeStrings() {
      Title = String.Format(App.ConfigText(DText.ExportSettingsWindowTitle), App.Title);
      tbHeader.Text = App.ConfigText(DText.ExportSettingsToLanKiosks);
      tbMessage.Text = "";
      btnCancel.Content = App.ConfigText(DText.Cancel);
    }
  }
}
