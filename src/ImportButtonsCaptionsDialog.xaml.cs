/*
 * Lets the user pick an Excel workbook and sheet, and reads every data row of that sheet into a
 * list of column-name-to-text dictionaries, which the static Execute returns. The list is null
 * unless the last OK attempt succeeded, because both cancelling and any error leave it null. Setup
 * is split across three stages. OnInitialized prepares the optional virtual keyboard and the
 * strings. SourceInitialized strips the window's system menu. Loaded applies the strings again and
 * enables OK only once a file path is entered. A successful OK sets DialogResult to true, which
 * closes the window. A failed one shows an error and keeps the dialog open, and Closed tears down
 * the keyboard.
 */
namespace LorroTra
{
    /*-------------------------------------------------------------------------------
     * Import buttons captions dialog
     *------------------------------------------------------------------------------*/

    using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Interop;
	using System.Runtime.CompilerServices;
	using LorroTra.X;
    using System.Data.OleDb;
    using System.Data;
	
    public partial class ImportButtonsCaptionsDialog : Window
	{
		/// <summary>
		/// Win32 index of the window style word, and the style bit that gives the title bar its
		/// system menu and close button.
		/// </summary>
		const int GWL_STYLE = -16;
		const int WS_SYSMENU = 0x80000;

		/// <summary>
		/// One dictionary per data row, keyed by the trimmed header text from the sheet's first
		/// row.
		/// </summary>
		public List<Dictionary<string, string>> ButtonsCaptions { get; set; }

		public ImportButtonsCaptionsDialog()
		{
			/*-------------------------------------------------------------------------------
			 * Constructor
			 *------------------------------------------------------------------------------*/
			ButtonsCaptions = null;
			InitializeComponent();
		}

		public void InitializeStrings()
		{
			/*-------------------------------------------------------------------------------
			 * Initialize strings
			 *------------------------------------------------------------------------------*/
			Title = string.Format(App.ConfigText("{0} - import napisow z pliku xls"), App.Title);
			tbFilePath.Text = App.ConfigText("Sciezka pliku:");
			tbSheet.Text = App.ConfigText("Nazwa arkusza:");
			btnCancel.Content = App.ConfigText("Anuluj");
			btnOK.Content = App.ConfigText("OK");
			btnShowKeyboard.Content = App.ConfigText("Klawiatura");
			btnHideKeyboard.Content = App.ConfigText("Zamknij");
		}

		/// <summary>
		/// IsInitialized here is the inherited FrameworkElement property, so change events raised
		/// before initialization finishes return early. Only the file path is required, because a
		/// blank sheet name falls back to the first sheet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshButtons()
		{
			/*-------------------------------------------------------------------------------
			 * Refresh buttons
			 *------------------------------------------------------------------------------*/
			if (!IsInitialized)
				return;

			btnOK.IsEnabled = !X.String.IsEmpty(txtFilePath.Text);
		}


		public static List<Dictionary<string, string>> Execute(Window owner)
		{
			/*-------------------------------------------------------------------------------
			 * Show the dialog
			 *------------------------------------------------------------------------------*/
			ImportButtonsCaptionsDialog dlg = new ImportButtonsCaptionsDialog();
			dlg.Owner = owner;
			dlg.ShowDialog();

			return dlg.ButtonsCaptions;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			/*-------------------------------------------------------------------------------
			 * Window_Loaded
			 *------------------------------------------------------------------------------*/
			InitializeStrings();
			RefreshButtons();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the modal window, and ButtonsCaptions stays as it is
			// (null unless a previous OK succeeded, which would already have closed the dialog).
			DialogResult = false;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			/*-------------------------------------------------------------------------------
			 * Import Text
			 *------------------------------------------------------------------------------*/
			OleDbConnection excelDBConnection = null;
			try
			{
				string filePath = App.GetAbsoluteFilePath(txtFilePath.Text);
				// The bare exceptions thrown in this block all land in the catch below, which
				// shows one generic error message.
				if (!IO.FileExists(filePath))
					throw new Exception();

				string sheetName = txtSheet.Text;
				// With no sheet name given, the first name returned by Excel.GetExcelSheetNames is
				// used.
				if (string.IsNullOrWhiteSpace(sheetName))
				{
					//Nie znaleziono nazwy arkusza to wybieram pierwszy
					string[] names = Excel.GetExcelSheetNames(filePath);
					if (names == null || names.Length == 0)
						throw new Exception();

					sheetName = names[0];
					if (string.IsNullOrWhiteSpace(sheetName))
						throw new Exception();
				}

				// The query appends its own "$", so a trailing one is removed first; e.g.
				// "Sheet1$" becomes "Sheet1", and the query reads "[Sheet1$]".
				if (sheetName.EndsWith("$"))
					sheetName = sheetName.Substring(0, sheetName.Length - 1);

				// Brackets are rejected because the name is placed inside [ ] in the SQL text.
				if (sheetName.IndexOfAny(new char[] { '[', ']' }) >= 0)
					throw new Exception();

				ButtonsCaptions = new List<Dictionary<string, string>>();
				// The connection string uses Jet OLE DB with "Excel 8.0" for .xls workbooks.
				// HDR=Yes makes the first row the column names, and IMEX=1 reads mixed-type
				// columns as text.
				excelDBConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + @";Extended Properties=""Excel 8.0;HDR=Yes;IMEX=1""");
				excelDBConnection.Open();

				OleDbCommand cmdSelect = new OleDbCommand() { Connection = excelDBConnection, CommandType = CommandType.Text, CommandText = string.Format("SELECT * FROM [{0}$]", sheetName) };
				OleDbDataReader dataReader = cmdSelect.ExecuteReader();

				while (dataReader.Read())
				{
					Dictionary<string, string> item = new Dictionary<string, string>();

					for (int j = 0; j < dataReader.FieldCount; j++)
					{
						try
						{
							// If two columns share a header name, only the first is kept. A cell
							// that throws is skipped by the empty catch, and the rest of the row
							// is still read.
							string name = dataReader.GetName(j).Trim();
							object val = dataReader.GetValue(j);

							string text = "";
							// Empty cells come back as DBNull rather than null, and
							// DBNull.ToString() gives "", so such cells also become empty strings.
							if (val != null)
								text = val.ToString();

							if (!item.ContainsKey(name))
								item.Add(name, text);
						}
						catch
						{
						}
					}

					ButtonsCaptions.Add(item);
				}

				MessageBox.Show(string.Format(App.ConfigText("Wczytano napisy dla {0} przyciskow"), ButtonsCaptions.Count), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);

				// Setting DialogResult to true closes the dialog, and Execute then returns the
				// filled list.
				DialogResult = true;
			}
			catch
			{
				ButtonsCaptions = null;
				MessageBox.Show(App.ConfigText("Wystapil blad - nie wczytano napisow dla przyciskow"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				// The connection is closed on both the success path and the error path.
				if (excelDBConnection != null)
					excelDBConnection.Close();
			}
		}

		/// <summary>
		/// Has no effect when the virtual keyboard is disabled, since the keyboard was never
		/// initialized in OnInitialized.
		/// </summary>
		private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
		{
			/*-------------------------------------------------------------------------------
			 * Show Keyboard
			 *------------------------------------------------------------------------------*/
			if (!App.VirtualKeyboardEnabled)
				return;

			btnShowKeyboard.Visibility = Visibility.Collapsed;
			btnHideKeyboard.Visibility = Visibility.Visible;
			keyboard.Visibility = Visibility.Visible;
		}

		private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
		{
			/*-------------------------------------------------------------------------------
			 * Hide Keyboard
			 *------------------------------------------------------------------------------*/
			btnShowKeyboard.Visibility = Visibility.Visible;
			btnHideKeyboard.Visibility = Visibility.Collapsed;
			keyboard.Visibility = Visibility.Collapsed;
		}

		private void txtSheet_TextChanged(object sender, TextChangedEventArgs e)
		{
			RefreshButtons();
		}

		private void Window_SourceInitialized(object sender, EventArgs e)
		{
			// The window handle exists by the time SourceInitialized fires. Clearing WS_SYSMENU
			// removes the close box, so the window is closed only through the buttons.
			WindowInteropHelper helper = new WindowInteropHelper(this);
			int style = Win32Api.GetWindowLong(helper.Handle, GWL_STYLE);
			Win32Api.SetWindowLong(helper.Handle, GWL_STYLE, style & ~WS_SYSMENU);
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			/*---------------------------------------------------------------------------
			 * Window Closed
			 *--------------------------------------------------------------------------*/
			if (App.VirtualKeyboardEnabled && keyboard != null)
				keyboard.DestroyKeyboardCtrl();
		}

		private void txtFilePath_ModifyDataEvent(object sender, RoutedEventArgs e)
		{
			RefreshButtons();
		}

		/// <summary>
		/// This runs after InitializeComponent, so named elements and the keyboard control are
		/// available. The handler is attached here so it is in place before the native window is
		/// created.
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			SourceInitialized += Window_SourceInitialized;
			btnHideKeyboard.Visibility = Visibility.Collapsed;
			btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;

			if (App.VirtualKeyboardEnabled)
			{
				keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
				keyboard.InitKeyboardCtrl();
				keyboard.InitKeys();
			}

            InitializeStrings();

            // The window sizes its height to its content, so showing or hiding the keyboard
            // changes the window's height.
            SizeToContent = SizeToContent.Height;
		}
	}
}
