/*
 * Builds one settings-update message for a list of kiosk IDs, sends it, and closes the dialog, all
 * starting once the window has first rendered. The static Execute is the entry point: it creates
 * the dialog through the parameter constructor, which first chains to the default one so
 * components and strings exist before the options are stored. When user files are requested, the
 * existing files are zipped into a temp folder named after the message ID and uploaded by FTP with
 * live progress, and the upload path is recorded on the message. If the upload fails, the dialog
 * shows an error and closes without sending. The Cancel button only sets a flag, which is read
 * just before sending.
 */
namespace LorroTra
{
	/*--------------------------------------------------------------------------------
	 * Dialogs
	 *-------------------------------------------------------------------------------*/
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Runtime.CompilerServices;
	using System.IO;
    using Ionic.Zip;
	using LorroTra.X;

	public partial class ExportSettingsToWebKiosksDialog : Window
	{
		/// <summary>
		/// Target kiosk IDs; when null or empty, Execute sends nothing and only closes the window.
		/// </summary>
		List<int> Kiosks = null;
		/// <summary>
		/// Run-once guard for OnContentRendered; inside this class it hides the inherited
		/// FrameworkElement.IsInitialized property.
		/// </summary>
		bool IsInitialized = false;
		bool MessageBar = false;
		int Timeout = 0;
		bool ExportUserFiles = false;
		bool Cancelled = false;

		public ExportSettingsToWebKiosksDialog()
		{
			/*--------------------------------------------------------------------------------
			 * Constructor
			 *-------------------------------------------------------------------------------*/
			Kiosks = null;
			ExportUserFiles = false;
			Cancelled = false;
			InitializeComponent();
			InitializeStrings();
			dpUploadProgress.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Chaining to this() runs InitializeComponent and InitializeStrings before the options
		/// below are stored.
		/// </summary>
		public ExportSettingsToWebKiosksDialog(List<int> kiosks, bool showMessageBar, int messageBarTimeout, bool exportUserFiles)
			: this()
		{
			/*--------------------------------------------------------------------------------
			 * Constructor
			 *-------------------------------------------------------------------------------*/
			Kiosks = kiosks;
			MessageBar = showMessageBar;
			Timeout = messageBarTimeout;
			ExportUserFiles = exportUserFiles;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Execute(List<int> kiosks, Window owner, bool showMessageBar, int messageBarTimeout, bool export_user_files)
		{
			/*--------------------------------------------------------------------------------
			 * Show the dialog
			 *-------------------------------------------------------------------------------*/
			ExportSettingsToWebKiosksDialog dlg = new ExportSettingsToWebKiosksDialog(kiosks, showMessageBar, messageBarTimeout, export_user_files);
			dlg.Owner = owner;
			// ShowDialog blocks until the export path calls Close, and its nullable result is
			// unwrapped with Value.
			return dlg.ShowDialog().Value;
		}

		/// <summary>
		/// The work runs here rather than in the constructor so the window is already on screen
		/// while the export proceeds; the guard stops a later render from starting a second export.
		/// </summary>
		protected override void OnContentRendered(EventArgs e)
		{
			/*-------------------------------------------------------------------------------
			 * Run the export once, after the first render
			 *------------------------------------------------------------------------------*/
			base.OnContentRendered(e);
			if (IsInitialized)
				return;

			IsInitialized = true;
			App.DoEvents();
			Execute();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
            // The flag is read only just before SendMessage, so a click handled during the upload
            // keeps the message from being sent.
            Cancelled = true;
			Close();
		}

		private void Execute()
		{
			/*--------------------------------------------------------------------------------
			 * Export UserData
			 *-------------------------------------------------------------------------------*/
			if (Kiosks != null && Kiosks.Count > 0)
			{
				WebConfigMessage message = new WebConfigMessage();
				message.Command = ExportUserFiles ? WebConfigCommand.UpdateSettingsWithUserFiles : WebConfigCommand.UpdateSettings;
				message.Date = DateTime.Now;
				message.AfterExecutionAction = WebConfigAfterMessageExecutionAction.None;
				message.Date = DateTime.Now;
				// Clearing first makes the recipient list exactly the Kiosks passed in.
				message.KiosksID.Clear();
				message.KiosksID.AddRange(Kiosks);
				// The GUID string also names the temp folder and the remote archive path, which
				// ties the message to its upload.
				message.MessageID = Guid.NewGuid().ToString();
				message.StringParam = Json.SecureSerializeToString(App.Settings, WebConfigConst.WEB_SETTINGS_PASSWORD);
				message.BoolParam = MessageBar;
				message.IntParam = Timeout;
				string details = "";

				if (ExportUserFiles)
				{
					MemoryStream memStream = null;
					try
					{
						memStream = new MemoryStream();
						List<string> userFiles = App.Settings.GetUserFiles();
						string fileName1 = App.Folders.GetTempFilePath(message.MessageID) + @"\UserData.zip";
						// With no user files, no archive is built and Blob stays unset, but the
						// message is still sent.
						if (userFiles.Count > 0)
						{
							using (ZipFile zip = new ZipFile())
							{
								foreach (string userFile in userFiles)
								{
									if (File.Exists(userFile))
									{
										// The entry folder is the file's path relative to
										// App.Folders.Root, compared in lower case with
										// AppProps.BackSlash swapped for AppProps.Slash; e.g. if
										// those are \ and /, Root "C:\App" and file
										// "C:\App\Img\a.png" give "img/a.png", so the entry goes
										// under "img". A file outside Root keeps its full
										// directory.
										string fileNameLC = userFile.ToLower().Replace(AppProps.BackSlash, AppProps.Slash);
										zip.AddFile(userFile, Path.GetDirectoryName(fileNameLC.Replace(App.Folders.Root.ToLower().Replace(AppProps.BackSlash, AppProps.Slash) + AppProps.Slash, "")));
									}
								}
								zip.Save(fileName1);
							}

							if (memStream.CanSeek)
								memStream.Seek(0, SeekOrigin.Begin);

							dpUploadProgress.Visibility = Visibility.Visible;

							long byteslimit = 0;
							// The archive size goes into the byteslimit out parameter, which
							// becomes the progress bar's maximum, so progress is tracked in bytes.
							tbTotal.Text = IO.GetFileSizeInfo(fileName1, out byteslimit);
							progress.IsIndeterminate = false;
							progress.Minimum = 0;
							progress.Maximum = byteslimit;

							App.DoEvents();
							// The remote path is "<MessageID>\UserData.zip"; the upload updates
							// tbSent, tbRate and the progress bar, and returns its status text in
							// details.
							bool uploadSucceed = WebConfigMethods.SendToFtpFromWebConfig(message.MessageID + @"\UserData.zip", fileName1, tbSent, tbRate, progress, out details);

							dpUploadProgress.Visibility = Visibility.Collapsed;
							tbMessage.Text = details;

							// On failure the method closes and returns here, so the message is
							// never sent.
							if (!uploadSucceed)
							{
								MessageBox.Show(string.Format(App.ConfigText("Eksport do internetowych kioskow zakonczony niepowodzeniem!\nSzczegoly: {0}"), details), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
								message.Blob = message.MessageID + @"\UserData.zip";

								Close();
								return;
							}
							message.Blob = message.MessageID + @"\UserData.zip";
						}
					}
					catch (Exception e)
					{
						App.ReportException(e);
					}
					finally
					{
						// This also runs on the early return after a failed upload, so the
						// progress panel is always hidden again.
						dpUploadProgress.Visibility = Visibility.Collapsed;
					}
				}
				progress.IsIndeterminate = true;
				if (!Cancelled)
					WebConfigMethods.SendMessage(message, this, false);
			}
			Close();
		}
        
		/// <summary>
		/// Called from the constructor after InitializeComponent, because it needs the named
		/// elements to exist.
		/// </summary>
		private void InitializeStrings()
		{
			/*--------------------------------------------------------------------------------
			 * Inicjuje wszystkie stringi na formularzu
			 *-------------------------------------------------------------------------------*/
			Title = string.Format(App.ConfigText("{0} - eksport ustawien do wszystkich kioskow internetowych"), App.Title);
			tbHeader.Text = App.ConfigText("Eksport ustawien do wszystkich kioskow internetowych...");
			tbMessage.Text = "";
			btnCancel.Content = App.ConfigText("Anuluj");
			tbTotalInfo.Text = App.ConfigText("Ilosc danych do przeslania:");
			tbTotalSent.Text = App.ConfigText("Ilosc danych przeslanych:");
			tbUploadRate.Text = App.ConfigText("Predkosc wysylania plikow:");
		}
	}
}
