/*
 * A WPF dialog that edits a ControlBackground handed in by its caller. Window_Loaded copies the
 * background's type, colour, file path and linear gradient into the inputs. StVisibility then
 * shows only the label and input that belong to the selected type, and runs again whenever the
 * selection changes. OK writes the inputs back into the same object and closes with true; Cancel
 * closes with false and leaves the object untouched. An optional virtual keyboard is set up when
 * the window is initialized and torn down when it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Timers;

namespace LorroTra
{
    public partial class ControlBackgroundDialog : Window
    {
        /// <summary>
        /// The object being edited in place; it stays null with the parameterless constructor, so
        /// loading and OK then touch no data.
        /// </summary>
        private ControlBackground mbackground;
        public ControlBackgroundDialog()
        {
            mbackground = null;
            InitializeComponent();

            // Only the height follows the content, so collapsing input rows shrinks the window
            // while its width stays as laid out.
            this.SizeToContent = SizeToContent.Height;
        }

        public ControlBackgroundDialog(ControlBackground background, Window owner) : this()
        {
            this.Owner = owner;
            mbackground = background;
            // Radial gradients are not offered here, so the type list holds only the kinds this
            // dialog can edit.
            this.cbBackgroundType.Remove(ControlBackgroundType.RadialGradient);
        }

        public void InitializeStrings()
        {
            btnCancel.Content = App.ConfigText("Cancel");
            btnOK.Content = App.ConfigText("OK");
            btnClear.Content = App.ConfigText("Clear");
            btnShowKeyboard.Content = App.ConfigText("Show_keyboard");
            btnHideKeyboard.Content = App.ConfigText("Hide_keyboard");

            tbBackgroundType.Text = App.ConfigText("BackgroundType:");
            tbColor.Text = App.ConfigText("Color:");
            tbFilePath.Text = App.ConfigText("FilePath:");
            tbLinearGradient.Text = App.ConfigText("LinearGradient:");

            // The configured title text is a format string, and the application title fills its
            // first placeholder.
            this.Title = string.Format(App.ConfigText("ConfigBackgroundTitle"), App.Title);
        }

        /// <summary>
        /// Everything is hidden first so that only one label and input pair shows at a time; with
        /// no selection, or a type outside the three handled, no input is visible.
        /// </summary>
        private void StVisibility()
        {
            this.tbColor.Visibility = Visibility.Collapsed;
            this.colorPicker.Visibility = Visibility.Collapsed;
            this.tbFilePath.Visibility = Visibility.Collapsed;
            this.btxtFilePath.Visibility = Visibility.Collapsed;
            this.tbLinearGradient.Visibility = Visibility.Collapsed;
            this.linearGradientCtrl.Visibility = Visibility.Collapsed;

            if (cbBackgroundType.SelectedValue == null)
                return;

            if (cbBackgroundType.SelectedEnumValue == ControlBackgroundType.Color)
            {
                this.tbColor.Visibility = Visibility.Visible;
                this.colorPicker.Visibility = Visibility.Visible;
            }
            else if (cbBackgroundType.SelectedEnumValue == ControlBackgroundType.Image)
            {
                this.tbFilePath.Visibility = Visibility.Visible;
                this.btxtFilePath.Visibility = Visibility.Visible;
            }
            else if (cbBackgroundType.SelectedEnumValue == ControlBackgroundType.LinearGradient)
            {
                this.tbLinearGradient.Visibility = Visibility.Visible;
                this.linearGradientCtrl.Visibility = Visibility.Visible;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (mbackground != null)
            {
                this.cbBackgroundType.SelectedEnumValue = mbackground.BackgroundType;
                this.btxtFilePath.Text = mbackground.FilePath;
                this.colorPicker.SelectedColor = mbackground.Color;
                this.linearGradientCtrl.Settings = mbackground.LinearGradient;

                StVisibility();
            }
        }

        private void ShowKeyboard(object sender, RoutedEventArgs e)
        {
            if (!App.VirtualKeyboardEnabled)
                return;

            btnShowKeyboard.Visibility = Visibility.Collapsed;
            btnHideKeyboard.Visibility = Visibility.Visible;
            keyboard.Visibility = Visibility.Visible;
        }

        private void HideKeyboard(object sender, RoutedEventArgs e)
        {
            btnShowKeyboard.Visibility = Visibility.Visible;
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            keyboard.Visibility = Visibility.Collapsed;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // All four values are written whatever type is selected, so values for the unused
            // types are kept too.
            if (mbackground != null)
            {
                mbackground.BackgroundType = cbBackgroundType.SelectedEnumValue;
                mbackground.Color = colorPicker.SelectedColor.Value;
                mbackground.FilePath = btxtFilePath.Text;
                mbackground.LinearGradient = linearGradientCtrl.Settings;
            }

            DialogResult = true;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            int style = Win32Api.GetWindowLong(helper.Handle, Win32Api.GWL_STYLE);
            // Clearing the WS_SYSMENU bit removes the title bar's system menu and close button. It
            // needs the window handle, which is why it runs on SourceInitialized and not earlier.
            Win32Api.SetWindowLong(helper.Handle, Win32Api.GWL_STYLE, style & ~Win32Api.WS_SYSMENU);
        }

        private void cbBackgroundType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StVisibility();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The keyboard is only initialized when the virtual keyboard is enabled, so it is only
            // destroyed then; the cast makes the null test a plain reference check.
            if (App.VirtualKeyboardEnabled && (object)this.keyboard != null)
                this.keyboard.DestroyKeyboardCtrl();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // OnInitialized runs once the XAML elements exist, so the named controls can be set up
            // here.
            SourceInitialized += OnSourceInitialized;
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;

            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
            }

            InitializeStrings();

            // Set again after the localized strings are in, so the height fits the final text.
            this.SizeToContent = SizeToContent.Height;
        }
    }
}
