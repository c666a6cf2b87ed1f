/*
 * Provides a modal WPF dialog that edits one TextDictionary: one text box per language, plus an
 * optional common field. Execute builds the window, and Window_Loaded copies the stored values
 * into the boxes and sets up browse buttons, filters and the on-screen keyboard. btnSave_Click
 * rebuilds the dictionary from the checked boxes and then closes the dialog with true, while
 * Cancel closes it with false. The dictionary is changed in place, so the caller sees the edits
 * through its own reference.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
	[System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
	public partial class TextDictionaryWindow : Window
	{
		/// <summary>
		/// Win32 window-style index and the style bit for the title-bar system menu; they are used
		/// together to strip that menu from the window.
		/// </summary>
		private const int GWL_STYLE = -16;
		private const int WS_SYSMENU = 0x80000;

		/// <summary>
		/// The caller's dictionary, edited in place on save; when it is null the dialog only shows
		/// empty boxes and saves nothing.
		/// </summary>
		private TextDictionary td = null;
		private TextDictionaryWindowButtonType buttonType = TextDictionaryWindowButtonType.None;
		/// <summary>
		/// When not null, this value is handed to every text box in Window_Loaded.
		/// </summary>
		private string FilterID = null;
		/// <summary>
		/// Decides whether the common field is shown, loaded and saved, and whether saving clears
		/// it.
		/// </summary>
		private bool EditCommon = false;

		static TextDictionaryWindow()
		{
			System.ComponentModel.LicenseManager.Validate(typeof(TextDictionaryWindow));
		}

		public TextDictionaryWindow()
		{
			// SourceInitialized fires once the native window handle exists, so the handler is
			// attached here, before the dialog is shown.
			this.SourceInitialized += new EventHandler(TextDictionaryWindow_SourceInitialized);

			this.InitializeComponent();

			// The window keeps a content-driven height; the keyboard handlers set this again after
			// changing what is visible.
			this.SizeToContent = System.Windows.SizeToContent.Height;
		}

		public TextDictionaryWindow(TextDictionary textDict, Window ownerWindow, string title, bool editCommon, TextDictionaryWindowButtonType buttonType = TextDictionaryWindowButtonType.None, string filter_id = null)
			: this()
		{
			this.Owner = ownerWindow;
			this.td = textDict;

			// A blank or whitespace title falls back to the configured format string filled with
			// the application title.
			if (String.IsNullOrWhiteSpace(title))
				this.Title = String.Format(App.ConfigText(88700), App.Title);
			else
				this.Title = title;

			this.buttonType = buttonType;
			this.FilterID = filter_id;
			this.EditCommon = editCommon;
		}

		void TextDictionaryWindow_SourceInitialized(object sender, EventArgs e)
		{
			// Reads the current style and writes it back without WS_SYSMENU, which removes the
			// system menu and close button from the title bar.
			System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(this);
			int style = Win32Api.GetWindowLong(wih.Handle, GWL_STYLE);
			Win32Api.SetWindowLong(wih.Handle, GWL_STYLE, style & ~WS_SYSMENU);
		}

		/// <summary>
		/// Clears only the text, not the check state, so a cleared but checked language is saved as
		/// an empty string.
		/// </summary>
		private void btnClear_Click(object sender, RoutedEventArgs e)
		{
			this.txtCs.Clear();
			this.txtEn.Clear();
			this.txtEs.Clear();
			this.txtFr.Clear();
			this.txtGe.Clear();
			this.txtIt.Clear();
			this.txtPl.Clear();
			this.txtRu.Clear();
			this.txtSk.Clear();

			// The common field is cleared only when it is being edited.
			if (this.EditCommon)
				this.txtCommon.Clear();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			InitializeStrings();

			// Hides both the label and the box of the common field when it is not being edited.
			if (!this.EditCommon)
			{
				this.tbCommon.Visibility = System.Windows.Visibility.Collapsed;
				this.txtCommon.Visibility = System.Windows.Visibility.Collapsed;
			}

			if (FilterID != null)
			{
				this.txtCommon.FilterID = this.FilterID;
				this.txtCs.FilterID = this.FilterID;
				this.txtEn.FilterID = this.FilterID;
				this.txtEs.FilterID = this.FilterID;
				this.txtFr.FilterID = this.FilterID;
				this.txtGe.FilterID = this.FilterID;
				this.txtIt.FilterID = this.FilterID;
				this.txtPl.FilterID = this.FilterID;
				this.txtRu.FilterID = this.FilterID;
				this.txtSk.FilterID = this.FilterID;
			}

			// None hides every browse button, while File and Folder only set the mode and leave
			// button visibility as declared in the markup.
			if (buttonType == TextDictionaryWindowButtonType.None)
			{
				this.txtCommon.BrowseButtonVisible = false;
				this.txtCs.BrowseButtonVisible = false;
				this.txtEn.BrowseButtonVisible = false;
				this.txtEs.BrowseButtonVisible = false;
				this.txtFr.BrowseButtonVisible = false;
				this.txtGe.BrowseButtonVisible = false;
				this.txtIt.BrowseButtonVisible = false;
				this.txtPl.BrowseButtonVisible = false;
				this.txtRu.BrowseButtonVisible = false;
				this.txtSk.BrowseButtonVisible = false;

				this.txtCommon.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtCs.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtEn.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtEs.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtFr.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtGe.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtIt.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtPl.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtRu.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
				this.txtSk.BrowseMode = ButtonTextBoxCtrlBrowseMode.None;
			}
			else if (buttonType == TextDictionaryWindowButtonType.File)
			{
				this.txtCommon.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtCs.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtEn.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtEs.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtFr.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtGe.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtIt.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtPl.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtRu.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
				this.txtSk.BrowseMode = ButtonTextBoxCtrlBrowseMode.File;
			}
			else if (buttonType == TextDictionaryWindowButtonType.Folder)
			{
				this.txtCommon.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtCs.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtEn.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtEs.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtFr.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtGe.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtIt.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtPl.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtRu.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
				this.txtSk.BrowseMode = ButtonTextBoxCtrlBrowseMode.Folder;
			}

			// Only languages present in the dictionary get checked and filled; the others keep
			// their default check state and empty text.
			if (this.td != null)
			{
				if (this.td.ContainsLanguage(Lang.pl))
				{
					this.txtPl.IsChecked = true;
					this.txtPl.Text = this.td.GetValue(Lang.pl, null);
				}
				if (this.td.ContainsLanguage(Lang.en))
				{
					this.txtEn.IsChecked = true;
					this.txtEn.Text = this.td.GetValue(Lang.en, null);
				}
				if (this.td.ContainsLanguage(Lang.ge))
				{
					this.txtGe.IsChecked = true;
					this.txtGe.Text = this.td.GetValue(Lang.ge, null);
				}
				if (this.td.ContainsLanguage(Lang.fr))
				{
					this.txtFr.IsChecked = true;
					this.txtFr.Text = this.td.GetValue(Lang.fr, null);
				}
				if (this.td.ContainsLanguage(Lang.es))
				{
					this.txtEs.IsChecked = true;
					this.txtEs.Text = this.td.GetValue(Lang.es, null);
				}
				if (this.td.ContainsLanguage(Lang.it))
				{
					this.txtIt.IsChecked = true;
					this.txtIt.Text = this.td.GetValue(Lang.it, null);
				}
				if (this.td.ContainsLanguage(Lang.ru))
				{
					this.txtRu.IsChecked = true;
					this.txtRu.Text = this.td.GetValue(Lang.ru, null);
				}
				if (this.td.ContainsLanguage(Lang.sk))
				{
					this.txtSk.IsChecked = true;
					this.txtSk.Text = this.td.GetValue(Lang.sk, null);
				}
				if (this.td.ContainsLanguage(Lang.cs))
				{
					this.txtCs.IsChecked = true;
					this.txtCs.Text = this.td.GetValue(Lang.cs, null);
				}
				// The common value is loaded without any check state, because it is always saved
				// when it is edited.
				if (this.EditCommon)
				{
					this.txtCommon.Text = this.td.GetValue(Lang.common, null);
				}
			}

			// The hide button starts collapsed, and the show button appears only when the virtual
			// keyboard is enabled.
			btnHideKeyboard.Visibility = System.Windows.Visibility.Collapsed;
			btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			if (App.VirtualKeyboardEnabled)
			{
				// Settings are assigned before InitKeyboardCtrl and InitKeys, which come after
				// them.
				keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
				keyboard.InitKeyboardCtrl();
				keyboard.InitKeys();
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the modal window, and ShowDialog returns false.
			this.DialogResult = false;
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			if (this.td != null)
			{
				// When the common field is hidden, ClearWithoutCommon is used instead of Clear,
				// because this window has no common value to write back.
				if (this.EditCommon)
					this.td.Clear();
				else
					this.td.ClearWithoutCommon();

				// Only checked languages are added back, so unchecking a box removes that
				// language. For example, a dictionary holding pl and en with en unchecked keeps
				// only pl after saving.
				if (this.txtCs.IsChecked) td.Add(new TextDictionaryItem(Lang.cs, this.txtCs.Text));
				if (this.txtEn.IsChecked) td.Add(new TextDictionaryItem(Lang.en, this.txtEn.Text));
				if (this.txtEs.IsChecked) td.Add(new TextDictionaryItem(Lang.es, this.txtEs.Text));
				if (this.txtFr.IsChecked) td.Add(new TextDictionaryItem(Lang.fr, this.txtFr.Text));
				if (this.txtGe.IsChecked) td.Add(new TextDictionaryItem(Lang.ge, this.txtGe.Text));
				if (this.txtIt.IsChecked) td.Add(new TextDictionaryItem(Lang.it, this.txtIt.Text));
				if (this.txtPl.IsChecked) td.Add(new TextDictionaryItem(Lang.pl, this.txtPl.Text));
				if (this.txtRu.IsChecked) td.Add(new TextDictionaryItem(Lang.ru, this.txtRu.Text));
				if (this.txtSk.IsChecked) td.Add(new TextDictionaryItem(Lang.sk, this.txtSk.Text));

				// The common value is added even when its text is empty.
				if (this.EditCommon)
					td.Add(new TextDictionaryItem(Lang.common, this.txtCommon.Text));
			}

			// The dialog closes with true even when no dictionary was given and nothing was saved.
			this.DialogResult = true;
		}

		private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
		{
			// Guards against showing the keyboard when it is disabled, even if the button could be
			// clicked.
			if (!App.VirtualKeyboardEnabled)
				return;

			this.btnShowKeyboard.Visibility = Visibility.Collapsed;
			this.btnHideKeyboard.Visibility = Visibility.Visible;

			this.keyboard.Visibility = System.Windows.Visibility.Visible;

			// Re-applies height sizing so the window grows to fit the keyboard now made visible.
			this.SizeToContent = System.Windows.SizeToContent.Height;
		}

		private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
		{
			this.btnShowKeyboard.Visibility = Visibility.Visible;
			this.btnHideKeyboard.Visibility = Visibility.Collapsed;

			this.keyboard.Visibility = System.Windows.Visibility.Collapsed;
			// Re-applies height sizing so the window shrinks back once the keyboard is collapsed.
			this.SizeToContent = System.Windows.SizeToContent.Height;
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// The keyboard control is destroyed only when it was enabled, matching the
			// initialization done in Window_Loaded.
			if (App.VirtualKeyboardEnabled && this.keyboard != null)
				this.keyboard.DestroyKeyboardCtrl();
		}

		/// <summary>
		/// Metoda zobrazuje dialogove okno pro editaci textoveho slovniku s ohledem na logiku editace textoveho slovniku
		/// </summary>
		/// <param name="textDict">Instance textoveho slovniku</param>
		/// <param name="ownerWindow">Rodicovske dialogove okno</param>
		/// <param name="editCommon">Priznak, ze se edituje element s common slovnikem</param>
		/// <returns>Priznak, ze se zvoleni jazykove mutace je uspesne provedeno</returns>
		public static bool Execute(TextDictionary textDict, Window ownerWindow, string title, bool editCommon, TextDictionaryWindowButtonType buttonType = TextDictionaryWindowButtonType.None, string filter_id = null)
		{
			// All arguments pass straight to the constructor; the window sets its owner and stores
			// the dictionary for use on load and save.
			TextDictionaryWindow win = new TextDictionaryWindow(textDict, ownerWindow, title, editCommon, buttonType, filter_id);

			// In WPF, a modal window closed without DialogResult set returns false, so the
			// nullable result cast here resolves to a bool.
			return (bool)win.ShowDialog();
		}

		public void InitializeStrings()
		{
			// Labels and button captions are looked up by numeric key in the application's
			// configured texts.
			tbCommon.Text = App.ConfigText(88764);
			tbEn.Text = App.ConfigText(88826);
			tbGe.Text = App.ConfigText(88890);
			tbFr.Text = App.ConfigText(88952);
			tbEs.Text = App.ConfigText(89014);
			tbIt.Text = App.ConfigText(89078);
			tbPl.Text = App.ConfigText(89142);
			tbCs.Text = App.ConfigText(89204);
			tbSk.Text = App.ConfigText(89264);
			tbRu.Text = App.ConfigText(89326);
			btnCancel.Content = App.ConfigText(1104);
			btnOK.Content = App.ConfigText(1062);
			btnClear.Content = App.ConfigText(29738);
			btnShowKeyboard.Content = App.ConfigText(1270);
			btnHideKeyboard.Content = App.ConfigText(1332);
		}
	}
}
