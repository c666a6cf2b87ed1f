#if TRIAL
#endif
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.ComponentModel;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class StartupAppDialog: Window {
		private const int GWL_STYLE = -16;
		private const int WS_SYSMENU = 0x80000;

		static StartupAppDialog() {
			LicenseManager.Validate(typeof(StartupAppDialog));
		}

		public StartupAppDialog() {
#if TRIAL 
			LicFile.Verify(); 
#endif
			InitializeComponent();
			InitializeStrings();
		}

		public void InitializeStrings() {
			Title = string.Format(App.ConfigText("StartupAppDialog"), App.Title);
			btnCancel.Content = App.ConfigText("Cancel");
			btnOK.Content = App.ConfigText("OK");
			btnShowKeyboard.Content = App.ConfigText("ShowKeyboard");
			btnHideKeyboard.Content = App.ConfigText("HideKeyboard");
			appParamsCtrl.InitializeStrings();
		}

		public void InitializeRunAppParamsCtrl(RunAppParams runAppParams) {
			if(runAppParams == null) 
				return;
			appParamsCtrl.InitializeControl(runAppParams, true);
		}

		public void UpdateRunAppParams(RunAppParams runAppParams) {
			if(runAppParams == null) 
				return;
			appParamsCtrl.UpdateParams(runAppParams);
		}
		
		private void btnCancel_Click(object sender, RoutedEventArgs e) {
			DialogResult = false;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e) {
			DialogResult = true;
		}

		private void btnShowKeyboard_Click(object sender, RoutedEventArgs e) {
			if(App.VirtualKeyboardEnabled == false) 
				return;
			btnShowKeyboard.Visibility = Visibility.Collapsed;
			btnHideKeyboard.Visibility = Visibility.Visible;
			keyboard.Visibility = Visibility.Visible;
		}

		private void btnHideKeyboard_Click(object sender, RoutedEventArgs e) {
			btnShowKeyboard.Visibility = Visibility.Visible;
			btnHideKeyboard.Visibility = Visibility.Collapsed;
			keyboard.Visibility = Visibility.Collapsed;
		}

		void Window_OnSourceInitialized(object sender, System.EventArgs e) {
			WindowInteropHelper wih = new WindowInteropHelper(this);
			int style = Win32Api.GetWindowLong(wih.Handle, GWL_STYLE);
			Win32Api.SetWindowLong(wih.Handle, GWL_STYLE, style & ~WS_SYSMENU);
		}

		private void Window_Closed(object sender, System.EventArgs e) {
			if(App.VirtualKeyboardEnabled && keyboard != null)
				keyboard.DestroyKeyboardCtrl();
		}

		protected override void OnInitialized(System.EventArgs e) {
			base.OnInitialized(e);
			SourceInitialized += new System.EventHandler(Window_OnSourceInitialized);
			btnHideKeyboard.Visibility = Visibility.Collapsed;		
			btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;
			if(App.VirtualKeyboardEnabled) {
				keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
				keyboard.InitKeyboardCtrl();
				keyboard.InitKeys();
			}
			SizeToContent = SizeToContent.Height;
		}
	}
}
