/*
 * Edits a WebUrl's online and offline addresses, its offline flag and its zoom in a modal window,
 * with an optional on-screen keyboard. Execute shows the window, Window_Loaded fills the controls
 * from the WebUrl, and only the OK handler writes values back to it. Execute returns true only
 * after OK, because Cancel sets DialogResult to false and closing the window otherwise leaves it
 * unset. The keyboard control is set up in Window_Loaded and torn down in Window_Closed, both only
 * when App.VirtualKeyboardEnabled is on.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using Object = System.Object;

namespace LorroTra {
  /// <summary>
  /// Interaction logic for WebUrlWindow.xaml
  /// </summary>
  public partial class WebUrlWindow : Window {

    WebUrl webUrl = null;


    public WebUrlWindow() {
      InitializeComponent();
      // Height follows the content while the width stays as set, so showing or hiding the keyboard
      // resizes the window only vertically.
      SizeToContent = SizeToContent.Height;
      // SourceInitialized fires once the native window handle exists and before the window is
      // shown, which is the first point where its extended style can be read and changed; the
      // handler clears one bit of that style.
      SourceInitialized += (x, y) =>{
        WindowInteropHelper helper = new WindowInteropHelper(this);
        int exStyle = Win32Api.GetWindowLong(helper.Handle, (int)Win32Api.GetWindowLongParam.GWL_EXSTYLE);
        exStyle &= ~0x80000;
        Win32Api.SetWindowLong(helper.Handle, (int)Win32Api.GetWindowLongParam.GWL_EXSTYLE, exStyle);
      };
   }
    public WebUrlWindow(WebUrl webUrl, Window ownerWindow, string title = null)
      : this() {

      this.webUrl = webUrl;
      Owner = ownerWindow;
      if (LorroTra.X.String.IsEmpty(title))
        Title = App.Title;
      else
        Title = title;
    }

    public void InitializeStrings() {
      tbOnlineUrl.Text = App.ConfigText(DText.WebUrlOnline);
      tbOfflineUrl.Text = App.ConfigText(DText.WebUrlOffline);

      tbZoomLabel.Text = App.ConfigText(DText.ToolLabel_Zoom);
      tbZoomUnit.Text = App.ConfigText(DText.ZoomUnit);
      chbUseOffline.Content = App.ConfigText(DText.UseOffline);
      btnCancel.Content = App.ConfigText(DText.Cancel);
      btnOK.Content = App.ConfigText(DText.OK);
      btnClear.Content = App.ConfigText(DText.Clear);

      btnShowKeyboard.Content = App.ConfigText(DText.ToolTip_ShowKeyboard);
      btnHideKeyboard.Content = App.ConfigText(DText.ToolTip_HideKeyboard);
    }


    public static bool Execute(WebUrl webUrl, Window ownerWindow, string title) {
      WebUrlWindow dlg = new WebUrlWindow(webUrl, ownerWindow, title);
      return dlg.ShowDialog().Value;
    }

    private void Window_Loaded(object sender, RoutedEventArgs e) {
      InitializeStrings();
      if(this.webUrl != null) {
        // The editors get new TextDictionary objects built from the WebUrl's values, and
        // btnOK_Click builds new ones again from the editors when writing back.
        txtOnlineUrl.TextDictionary = new TextDictionary(this.webUrl.Online);
        txtOfflineUrl.TextDictionary = new TextDictionary(this.webUrl.Offline);
        chbUseOffline.IsChecked = this.webUrl.UseOffline;
        // Zoom is stored as a factor and shown as a percent, e.g. 1.25 becomes 125. The cast
        // rounds to the nearest percent, so 1.257 becomes 126.
        numZoom.Value = (int)Math.Round(this.webUrl.Zoom * 100);
      }

      // The hide button starts Hidden so it keeps its layout slot, while the show button is
      // Collapsed and takes no space when the keyboard is disabled.
      btnHideKeyboard.Visibility = Visibility.Hidden;
      btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ?
        Visibility.Visible : Visibility.Collapsed;

      if(App.VirtualKeyboardEnabled) {
        keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
        keyboard.InitKeyboardCtrl();
        keyboard.InitKeys();
      }
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e) {
      DialogResult = false;
    }

    private void btnOK_Click(object sender, RoutedEventArgs e) {
      if(this.webUrl != null) {
        // Dividing by 100.0 keeps the fraction, e.g. 125 becomes 1.25, where integer division
        // would give 1. A cleared box keeps the stored zoom.
        this.webUrl.Zoom = numZoom.Value / 100.0 ?? this.webUrl.Zoom;
        this.webUrl.UseOffline = chbUseOffline.IsChecked.Value;
        this.webUrl.Online = new TextDictionary(txtOnlineUrl.TextDictionary);
        this.webUrl.Offline = new TextDictionary(txtOfflineUrl.TextDictionary);
      }
      DialogResult = true;
    }

    private void btnClear_Click(object sender, RoutedEventArgs e) {
      txtOfflineUrl.Clear();
      txtOnlineUrl.Clear();
      chbUseOffline.IsChecked = false;
      // 100 percent here becomes a factor of 1.0 once OK is pressed.
      numZoom.Value = 100;
    }

    private void btnShowKeyboard_Click(object sender, RoutedEventArgs e) {
      if(!App.VirtualKeyboardEnabled) return;

      btnShowKeyboard.Visibility = Visibility.Hidden;
      btnHideKeyboard.Visibility = Visibility.Visible;

      keyboard.Visibility = Visibility.Visible;
      App.DoEvents();
      // Reassigning SizeToContent makes the window refit its height to include the now-visible
      // keyboard, even if a manual resize had turned content sizing off.
      SizeToContent = SizeToContent.Height;
    }

    private void btnHideKeyboard_Click(object sender, RoutedEventArgs e) {
      btnShowKeyboard.Visibility = Visibility.Visible;
      btnHideKeyboard.Visibility = Visibility.Hidden;

      keyboard.Visibility = Visibility.Hidden;
      SizeToContent = SizeToContent.Height;
    }

    private void Window_Closed(object sender, EventArgs e) {
      // Teardown mirrors the setup in Window_Loaded, which ran only when the keyboard was enabled.
      if(App.VirtualKeyboardEnabled && keyboard != null)
        keyboard.DestroyKeyboardCtrl();
    }
  }
}
