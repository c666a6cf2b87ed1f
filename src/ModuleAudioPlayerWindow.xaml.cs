/*
 * Dialog that edits audio-player settings held in Settings. The owner-taking constructor stores
 * the given settings after passing them through X.Json.Clone. On load, the values go into the
 * controls, and RefreshControls then sets which controls are enabled. OK writes the control values
 * back into Settings and closes with DialogResult true. Cancel sets UserCancel and closes with
 * false, leaving Settings as it was. OnInitialized removes the system menu, sets up the optional
 * on-screen keyboard and localized strings, and Window_Closed tears the keyboard down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class ModuleAudioPlayerWindow : BaseWindow
	{
		static ModuleAudioPlayerWindow()
		{
			LicenseManager.Validate(typeof(ModuleAudioPlayerWindow));
		}

		/// <summary>
		/// Set only by the Cancel button, so any other way of closing leaves it false.
		/// </summary>
		bool _userCancel = false;
		public bool UserCancel
		{
			get { return _userCancel; }
			set { _userCancel = value; }
		}

		/// <summary>
		/// A fresh default settings object is created on first read when none was supplied.
		/// </summary>
		ModuleAudioPlayerSettings _settings;
		public ModuleAudioPlayerSettings Settings
		{
			get
			{
				if (_settings == null) _settings = new ModuleAudioPlayerSettings();
				return _settings;
			}
			set
			{
				_settings = value;
			}
		}

		public ModuleAudioPlayerWindow()
		{
			InitializeComponent();
		}

		public ModuleAudioPlayerWindow(ModuleAudioPlayerSettings settings, Window owner)
			: this()
		{
			this.Owner = owner;
			if (settings != null) this.Settings = X.Json.Clone(settings);
		}

		#region UI
		public void InitializeStrings()
		{
			// The localized format string receives App.Title as its first placeholder.
			this.Title = string.Format(App.ConfigText("ModuleAudioPlayerWindow.Title"), App.Title);
			this.chbEnabled.Content = App.ConfigText("ModuleAudioPlayerWindow.Enabled");
			this.tbFiles.Text = App.ConfigText("ModuleAudioPlayerWindow.Files");
			this.tbDelay.Text = App.ConfigText("ModuleAudioPlayerWindow.Delay");
			this.tbRepeatMode.Text = App.ConfigText("ModuleAudioPlayerWindow.RepeatMode");
			this.tbRepeatNumber.Text = App.ConfigText("ModuleAudioPlayerWindow.RepeatNumber");
			this.chbShowCloseButton.Content = App.ConfigText("ModuleAudioPlayerWindow.ShowCloseButton");
			this.tbVolume.Content = App.ConfigText("ModuleAudioPlayerWindow.ChangeVolume");
			this.btnCancel.Content = App.ConfigText("MENU.ASREANA.CANCEL");
			this.btnOK.Content = App.ConfigText("OK");
			this.btnShowKeyboard.Content = App.ConfigText("MENU.CONFIG.keyboard_show");
			this.btnHideKeyboard.Content = App.ConfigText("MENU.CONFIG.keyboard_hide");
		}
		public void InitializeControls()
		{
			this.chbEnabled.IsChecked = Settings.Enabled;
			this.txtFiles.TextDictionary = X.Json.Clone(Settings.Files);
			this.numDelay.Value = Settings.Delay;
			this.cbRepeatMode.SelectedEnumValue = Settings.RepeatMode;
			this.numRepeatNumber.Value = Settings.RepeatNumber;
			this.chbShowCloseButton.IsChecked = Settings.ShowCloseButton;
			this.slVolume.Value = Settings.Volume;
			this.tbVolume.IsChecked = Settings.ChangeVolume;
		}
		public void RefreshControls()
		{
			// "Enabled" gates every input. The repeat count is active only in Fixed mode, and the
			// volume slider only when the volume toggle is checked. For example, with Enabled
			// checked, a non-Fixed mode and the toggle off, only the repeat-count pair and the
			// slider are disabled.
			bool e = this.chbEnabled.IsChecked.Value;
			bool b = this.cbRepeatMode.SelectedEnumValue == ModuleAudioPlayerRepeatMode.Fixed;
			this.tbFiles.IsEnabled = e;
			this.tbDelay.IsEnabled = e;
			this.tbRepeatMode.IsEnabled = e;
			this.tbRepeatNumber.IsEnabled = (e && b);
			this.chbShowCloseButton.IsEnabled = e;
			this.tbVolume.IsEnabled = e;

			this.txtFiles.IsEnabled = e;
			this.numDelay.IsEnabled = e;
			this.cbRepeatMode.IsEnabled = e;
			this.numRepeatNumber.IsEnabled = (e && b);
			this.slVolume.IsEnabled = e && tbVolume.IsChecked.GetValueOrDefault() == true;

		}
		#endregion		

		#region Events
		/// <summary>
		/// Controls are filled before the refresh so that enablement reflects the loaded values.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Init controls
			this.InitializeControls();
			// Refresh controls
			this.RefreshControls();
		}

		private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
		{
			// Does nothing when the virtual keyboard is off, so the keyboard panel is never shown
			// in that case.
			if (!App.VirtualKeyboardEnabled) return;
			this.btnShowKeyboard.Visibility = System.Windows.Visibility.Collapsed;
			this.btnHideKeyboard.Visibility = System.Windows.Visibility.Visible;
			this.keyboard.Visibility = System.Windows.Visibility.Visible;
		}

		private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
		{
			this.btnShowKeyboard.Visibility = System.Windows.Visibility.Visible;
			this.btnHideKeyboard.Visibility = System.Windows.Visibility.Collapsed;
			this.keyboard.Visibility = System.Windows.Visibility.Collapsed;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.UserCancel = true;
			// Setting DialogResult on a dialog shown modally also closes it.
			this.DialogResult = false;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			this.Settings.Enabled = this.chbEnabled.IsChecked.Value;
			this.Settings.Files = X.Json.Clone(this.txtFiles.TextDictionary);
			// An up-down box cleared to empty keeps the stored number.
			this.Settings.Delay = this.numDelay.Value ?? this.Settings.Delay;
			this.Settings.RepeatMode = this.cbRepeatMode.SelectedEnumValue;
			this.Settings.RepeatNumber = this.numRepeatNumber.Value ?? this.Settings.RepeatNumber;
			this.Settings.ShowCloseButton = this.chbShowCloseButton.IsChecked.Value;
			// Volume is stored even when ChangeVolume is off, so the slider value survives a later
			// re-enable.
			this.Settings.Volume = this.slVolume.Value;
			this.Settings.ChangeVolume = this.tbVolume.IsChecked.Value;
			this.DialogResult = true;
		}
		void Window_SourceInitialized(object sender, EventArgs e)
		{
			var interop = new WindowInteropHelper(this);
			// Clearing WS_SYSMENU removes the system menu and the title-bar close button, so the
			// dialog offers OK and Cancel as its close buttons.
			var pStyle = Win32Api.GetWindowLong(interop.Handle, Win32Api.GWL_STYLE);
			Win32Api.SetWindowLong(interop.Handle, Win32Api.GWL_STYLE, pStyle & ~Win32Api.WS_SYSMENU);
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// Guarded by the same flag as the keyboard setup in OnInitialized, so teardown runs
			// only when setup did.
			if (App.VirtualKeyboardEnabled && this.keyboard != null) this.keyboard.DestroyKeyboardCtrl();
		}

		/// <summary>
		/// This handler and the ones below only recompute enablement whenever a control that
		/// affects it changes.
		/// </summary>
		private void chbEnabled_Unchecked(object sender, RoutedEventArgs e)
		{
			this.RefreshControls();
		}

		private void chbEnabled_Checked(object sender, RoutedEventArgs e)
		{
			this.RefreshControls();
		}

		private void cbRepeatMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.RefreshControls();
		}

		private void tbVolume_Checked(object sender, RoutedEventArgs e)
		{
			this.RefreshControls();
		}
		private void tbVolume_Unchecked(object sender, RoutedEventArgs e)
		{
			this.RefreshControls();
		}
		#endregion		
		#region Overrided Functions
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			// The native handle needed by Window_SourceInitialized exists only once
			// SourceInitialized fires, so the style change is attached here.
			SourceInitialized += this.Window_SourceInitialized;

			// Keyboard
			this.btnHideKeyboard.Visibility = System.Windows.Visibility.Collapsed;
			this.btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			if (App.VirtualKeyboardEnabled)
			{
				// The keyboard's settings are assigned before its two init calls.
				this.keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
				this.keyboard.InitKeyboardCtrl();
				this.keyboard.InitKeys();
			}

			//Init strings
			InitializeStrings();
			// The height follows the content while the width keeps its layout value, so the window
			// fits whether or not the keyboard panel is shown.
			this.SizeToContent = System.Windows.SizeToContent.Height;
		}
		#endregion
	}
}
