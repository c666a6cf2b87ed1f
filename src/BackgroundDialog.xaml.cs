/*
 * Modal dialog that edits a Background object in place. On load it copies the object's type, file
 * path, colour and linear gradient into the inputs. It shows only the editor that matches the
 * chosen type. OK writes every input back and Cancel leaves the object unchanged, both through
 * DialogResult. An optional on-screen keyboard is set up when the window is initialized and torn
 * down when it closes, and the system menu is removed once the native window exists.
 */
using System;
using System.Windows;
using System.IO;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Path = System.IO.Path;
using System.Windows.Threading;
using System.Windows.Interop;

namespace LorroTra {
	/// <summary>
	/// Interaction logic for BackgroundDialog.xaml
	/// </summary>
	public partial class BackgroundDialog : Window {
		/// <summary>
		/// The caller's object, changed directly by OK; when null, nothing is loaded or saved, but
		/// OK still returns true.
		/// </summary>
		private Background _background;

		public BackgroundDialog() {
			InitializeComponent();

            this.SizeToContent = SizeToContent.Height;
        }
		/// <summary>
		/// Chaining to this() runs InitializeComponent first, so cbBackgroundType exists before
		/// options are removed from it.
		/// </summary>
		public BackgroundDialog(Background background, System.Windows.Window owner, bool removeVideo = false) : this() {
			Owner = owner;
			_background = background;
            // Radial gradient is never offered; Video is also dropped when removeVideo is true.
            cbBackgroundType.Remove(BackgroundType.RadialGradient);
            if (removeVideo) cbBackgroundType.Remove(BackgroundType.Video);
        }

        public void InitializeStrings() {
            btnCancel.Content = App.ConfigText(StringResources.ModuleBackgroundDialog_Cancel);
            btnOK.Content = App.ConfigText(StringResources.ModuleBackgroundDialog_Ok);
            btnClear.Content = App.ConfigText(StringResources.ModuleBackgroundDialog_Clear);
            btnShowKeyboard.Content = App.ConfigText(StringResources.ModuleBackgroundDialog_ShowKeyboard);
            btnHideKeyboard.Content = App.ConfigText(StringResources.ModuleBackgroundDialog_HideKeyboard);

            tbBackgroundType.Text = App.ConfigText(StringResources.ModuleBackgroundDialog_BackgroundType);
            tbColor.Text = App.ConfigText(StringResources.ModuleBackgroundDialog_Color);
            tbFilePath.Text = App.ConfigText(StringResources.ModuleBackgroundDialog_FilePath);
            tbLinearGradient.Text = App.ConfigText(StringResources.ModuleBackgroundDialog_LinearGradient);

            // The configured title text is a format string whose {0} receives the application
            // title.
            Title = String.Format(App.ConfigText(StringResources.ModuleBackgroundDialog_Title), App.Title);
        }

        /// <summary>
        /// Every editor is collapsed first, so switching type never leaves the previous editor
        /// visible.
        /// </summary>
        private void UpdateBackgroundTypeView() {
            tbColor.Visibility = Visibility.Collapsed;
            colorPicker.Visibility = Visibility.Collapsed;
            tbFilePath.Visibility = Visibility.Collapsed;
            btxtFilePath.Visibility = Visibility.Collapsed;
            tbLinearGradient.Visibility = Visibility.Collapsed;
            linearGradientCtrl.Visibility = Visibility.Collapsed;

            // With nothing selected, all editors stay hidden.
            if (cbBackgroundType.SelectedValue == null) return;
            if (cbBackgroundType.SelectedEnumValue == BackgroundType.Color) {
                tbColor.Visibility = Visibility.Visible;
                colorPicker.Visibility = Visibility.Visible;
            } else if (cbBackgroundType.SelectedEnumValue == BackgroundType.Image || cbBackgroundType.SelectedEnumValue == BackgroundType.Video) {
                // Image and Video share the file path box.
                tbFilePath.Visibility = Visibility.Visible;
                btxtFilePath.Visibility = Visibility.Visible;
            } else if (cbBackgroundType.SelectedEnumValue == BackgroundType.LinearGradient) {
                tbLinearGradient.Visibility = Visibility.Visible;
                linearGradientCtrl.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs on Loaded instead of in the constructor, so the inputs are filled after the window
        /// and its controls are fully set up.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            if (_background != null) {
                cbBackgroundType.SelectedEnumValue = _background.BackgroundType;
                btxtFilePath.Text = _background.FilePath;
                colorPicker.SelectedColor = _background.Color;
                linearGradientCtrl.Settings = _background.LinearGradient;
                // Called explicitly so the visible editor matches the loaded type.
                UpdateBackgroundTypeView();
            }
        }

        private void BtnShowKeyboard_Click(object sender, RoutedEventArgs e) {
            // Keeps the show and hide buttons and the keyboard unchanged when the keyboard feature
            // is off.
            if(!App.VirtualKeyboardEnabled) return;
            btnShowKeyboard.Visibility = Visibility.Collapsed;
            btnHideKeyboard.Visibility = Visibility.Visible;
            keyboard.Visibility = Visibility.Visible;
        }

        private void BtnHideKeyboard_Click(object sender, RoutedEventArgs e) {
            btnShowKeyboard.Visibility = Visibility.Visible;
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            keyboard.Visibility = Visibility.Collapsed;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
		}

		/// <summary>
		/// All inputs are copied whatever type is selected, so values typed for the other types are
		/// stored too.
		/// </summary>
		private void btnOK_Click(object sender, RoutedEventArgs e) {
            if (_background != null) {
                _background.BackgroundType = cbBackgroundType.SelectedEnumValue;
                _background.Color = colorPicker.SelectedColor.Value;
                _background.FilePath = btxtFilePath.Text;
                _background.LinearGradient = linearGradientCtrl.Settings;
            }
			DialogResult = true;
		}

		private void btnClear_Click(object sender, RoutedEventArgs e) {
           
        }
        /// <summary>
        /// SourceInitialized is hooked here, before the native window handle exists, so the style
        /// change below can run once the handle is created.
        /// </summary>
        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);

            SourceInitialized += new EventHandler(Win_SourceInitialized);

            btnHideKeyboard.Visibility = Visibility.Collapsed;
            btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;
            // The keyboard is given its settings before InitKeyboardCtrl and InitKeys are called,
            // in that order.
            if (App.VirtualKeyboardEnabled) {
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
            }
            InitializeStrings();
           this.SizeToContent = SizeToContent.Height; 
        }
        void Win_SourceInitialized(object sender, EventArgs e) {
            // Clearing WS_SYSMENU from the window style removes the title-bar system menu and its
            // close button, so the dialog closes only through its own buttons.
            var hwnd = new WindowInteropHelper(this);
            // Get Window style
            int windowLong = Win32Api.GetWindowLong(hwnd.Handle, Win32Api.GWL_STYLE);
            // Remove style WS_SYSMENU
            Win32Api.SetWindowLong(hwnd.Handle, Win32Api.GWL_STYLE, windowLong & ~Win32Api.WS_SYSMENU);
        }

		/// <summary>
		/// Fires both on user choice and when Window_Loaded sets SelectedEnumValue.
		/// </summary>
		private void cbBackgroundType_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            UpdateBackgroundTypeView();
		}

		private void Window_Closed(object sender, EventArgs e)
		{
            // Only torn down when it was set up in OnInitialized.
            if (App.VirtualKeyboardEnabled && keyboard != null) keyboard.DestroyKeyboardCtrl();
		}
	}
}
