/*
 * Shows a modal dialog that asks for a name and a module type for a new module. Execute opens it
 * over the owner and copies the chosen type and name into the caller's ref arguments only when the
 * user confirms. On load, the type list drops each type that Module.CanUseModule rejects, and the
 * first item is selected. OK stays disabled until a name is given and a later entry is picked. The
 * window's system menu is removed, and an optional on-screen keyboard can be shown, hidden and is
 * destroyed on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace LorroTra
{
    public partial class AddModuleDialog : Window
    {
        /// <summary>
        /// Reads the combo box each time it is accessed, so it is only meaningful once the dialog
        /// has closed with OK, which is when Execute reads it.
        /// </summary>
        public ModuleType ModuleType
        {
            get { return cbType.SelectedEnumValue; }
        }

        public string ModuleName
        {
            get { return txtName.Text; }
        }

        public AddModuleDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called from both OnInitialized and Window_Loaded, so the texts are assigned twice. The
        /// title template receives App.Title as its format argument.
        /// </summary>
        public void InitializeStrings()
        {
            Title = string.Format(App.ConfigText("DlgAddModule.Title"), App.Title);
            tbName.Text = App.ConfigText("DlgAddModule.IdName");
            tbType.Text = App.ConfigText("DlgAddModule.IdType");
            btnCancel.Content = App.ConfigText("Common.ButtonCancel");
            btnOK.Content = App.ConfigText("Common.ButtonOK");
            btnShowKeyboard.Content = App.ConfigText("Common.ShowKeyboard");
            btnHideKeyboard.Content = App.ConfigText("Common.HideKeyboard");
        }

        /// <summary>
        /// The IsInitialized guard keeps change events raised while the XAML is still loading from
        /// reaching btnOK before initialization finishes.
        /// </summary>
        public void RefreshButtons()
        {
            if (!IsInitialized)
                return;

            // Index 0 never enables OK. For example, name "abc" at index 0 leaves OK disabled, and
            // the same name at index 1 enables it, provided X.String.IsEmpty returns false for the
            // text.
            btnOK.IsEnabled = (!X.String.IsEmpty(txtName.Text))
                && cbType.SelectedIndex > 0;
        }

        /// <summary>
        /// On Cancel the ref arguments keep the values the caller passed in.
        /// </summary>
        public static bool Execute(Window owner, ref ModuleType moduleType, ref string moduleName)
        {
            AddModuleDialog dlg = new AddModuleDialog();
            dlg.Owner = owner;
            bool bOk = dlg.ShowDialog().Value;
            if (bOk)
            {
                moduleType = dlg.ModuleType;
                moduleName = dlg.ModuleName;
            }
            return bOk;
        }

        /// <summary>
        /// None is skipped and never removed here. Selecting index 0 afterwards leaves OK disabled
        /// until the user chooses another entry.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeStrings();
            foreach (ModuleType type in Enum.GetValues(typeof(ModuleType)))
            {
                if (type == ModuleType.None)
                    continue;
                if (!Module.CanUseModule(type))
                    cbType.Remove(type);
            }
            // If every item was removed, nothing is selected, and RefreshButtons keeps OK
            // disabled.
            if (cbType.Items.Count > 0)
                cbType.SelectedIndex = 0;
            RefreshButtons();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Assigning DialogResult closes the modal window and becomes the value ShowDialog
            // returns to Execute.
            DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
        {
            // Without the virtual keyboard the show button is already collapsed by OnInitialized.
            // This check also stops the keyboard panel from being shown through any other path.
            if (!App.VirtualKeyboardEnabled)
                return;
            btnShowKeyboard.Visibility = Visibility.Collapsed;
            btnHideKeyboard.Visibility = Visibility.Visible;
            keyboard.Visibility = Visibility.Visible;
        }

        private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
        {
            btnShowKeyboard.Visibility = Visibility.Visible;
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            keyboard.Visibility = Visibility.Collapsed;
        }

        private void txtName_TextChanged(object sender, TextChangedEventArgs e)
        {
            RefreshButtons();
        }

        private void cbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Exceptions are passed to App.ReportException instead of escaping the selection
            // event.
            try
            {
                RefreshButtons();
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // remove the system menu (WS_SYSMENU) from the window style
            WindowInteropHelper helper = new WindowInteropHelper(this);
            int value = Win32Api.GetWindowLong(helper.Handle, Win32Api.GWL_STYLE);
            // Only the WS_SYSMENU bit is cleared, so every other style bit is kept. In Win32 this
            // also removes the title-bar close button, which leaves OK and Cancel as the ways to
            // close the dialog.
            Win32Api.SetWindowLong(helper.Handle, Win32Api.GWL_STYLE, (value & ~Win32Api.WS_SYSMENU));
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The keyboard is only initialized in OnInitialized when the same flag is set, so only
            // then is it destroyed.
            if (App.VirtualKeyboardEnabled && keyboard != null)
                keyboard.DestroyKeyboardCtrl();
        }

        #region custom initialization

        /// <summary>
        /// Runs once the XAML content exists and before the native window is created, so
        /// subscribing to SourceInitialized here still catches that event. The keyboard gets its
        /// settings before InitKeyboardCtrl and InitKeys are called. SizeToContent.Height lets the
        /// height follow the content while the width stays as declared.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            SourceInitialized += new EventHandler(Window_SourceInitialized);
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;
            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
            }
            InitializeStrings();
            this.SizeToContent = SizeToContent.Height;
        }
        #endregion

    }
}
