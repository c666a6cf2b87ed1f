 												/*
 												 * Shows a modal, license-checked dialog that imports
 												 * a zip archive into the application's root folder.
 												 * Execute checks the path, sets FilePath and the
 												 * owner, and shows the dialog. Import_Click can
 												 * first delete the user folder. DotNetZipImport then
 												 * checks every entry path and extracts the archive,
 												 * while the progress handler updates the bar and
 												 * pumps messages. The ownerIsClosing flag links the
 												 * import steps to Window_Closing: it is cleared
 												 * while extraction runs so the window cannot close,
 												 * and set again before DialogResult closes it.
 												 */
 												using System;
 												using System.ComponentModel;
 												using System.IO;
 												using System.Windows;
 												using LorroTra.Licensing;
 												
 												namespace LorroTra
 												{
 												    [LicenseProvider(typeof(Protection.LicenseProvider))]
 												    public partial class ImportDialog : Window
 												    {
 												        /// <summary>
 												        /// The dialog can close only while this is true, so
 												        /// it is set before Close or DialogResult is used.
 												        /// </summary>
 												        bool ownerIsClosing = false;
 												
 												        //Properties
 												        public string FilePath { get; set; }
 												
 												        //Metodos
 												        static ImportDialog()
 												        {
 												            // Runs once, before the first instance is created;
 												            // LicenseManager.Validate throws when the provider
 												            // refuses the type, so construction then fails.
 												            LicenseManager.Validate(typeof(ImportDialog));
 												        }
 												
 												        public ImportDialog()
 												        {
 												            // Closing is allowed until an import starts, so the
 												            // user can dismiss the dialog without importing.
 												            ownerIsClosing = true;
 												            InitializeComponent();
 															// The window height follows its content, so it
 															// adjusts when the label and progress bar change
 															// visibility.
 															this.SizeToContent = System.Windows.SizeToContent.Height;
 															// The label and progress bar stay hidden until
 															// Import_Click swaps them in for the checkbox and
 															// button.
 															this.tbLabel.Visibility = Visibility.Collapsed;
 															this.progressBar.Visibility = Visibility.Collapsed;
 												        }
 												
 												        public void InitializeStrings()
 												        {
 												            // The configured title text is a format string whose
 												            // first placeholder receives App.Title.
 												            this.Title = String.Format(LorroTra.App.ConfigText("import_dialog_window_title"), LorroTra.App.Title);
 												            this.tbLabel.Text = App.ConfigText("import_dialog_label");
 												            this.chbDeleteFiles.Content = App.ConfigText("import_dialog_check");
 												            this.btnImport.Content = App.ConfigText("import_dialog_button_import");
 												        }
 												
 												        void ChilkatImport()
 												        {
 												            try
 												            {
 												
 												
 												                Chilkat.Zip zip = new Chilkat.Zip();
 												
 												                bool success = zip.UnlockComponent(C.ChilkatCode.Zip);
 												
 												                zip.EnableEvents = true;
 												
 												                zip.OnPercentDone += new Chilkat.Zip.PercentDoneEventHandler(zip_OnPercentDone);
 												                zip.OnFileUnzipped += new Chilkat.Zip.FileUnzippedEventHandler(zip_OnFileUnzipped);
 												                zip.OnUnzipEnd += new Chilkat.Zip.UnzipEndEventHandler(zip_OnUnzipEnd);
 												                this.progressBar.Value = 0;
 												                zip.OpenZip(this.FilePath);
 												                zip.Unzip(App.Folders.Root);
 												                zip.CloseZip();
 												                MessageBox.Show(App.ConfigText("import_dialog_msg_success"), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
 												                this.DialogResult = true;
 												
 												            }
 												            catch (Exception e)
 												            {
 												                App.ReportException(e);
 												                MessageBox.Show(App.ConfigText("import_dialog_msg_error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
 												                this.DialogResult = false;
 												
 												            }
 												        }
 												        void DotNetZipImport()
 												        {
 												            try
 												            {
 												                using (var zip1 = Ionic.Zip.ZipFile.Read(this.FilePath))
 												                {
 												                    zip1.ExtractProgress += new EventHandler<Ionic.Zip.ExtractProgressEventArgs>(zip1_ExtractProgress);
 												                    // Normalizes the root to a full path ending in
 												                    // exactly one separator, so the prefix test below
 												                    // matches only whole folder names: with root
 												                    // C:\Data, the path C:\DataOld\x does not start with
 												                    // C:\Data\.
 												                    string rootPath = Path.GetFullPath(App.Folders.Root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
 												                    // Every entry is checked before ExtractAll runs, so
 												                    // one entry that resolves outside the root, such as
 												                    // ..\x.txt becoming C:\x.txt, throws and aborts the
 												                    // import with no entries extracted.
 												                    foreach (Ionic.Zip.ZipEntry entry in zip1)
 												                    {
 												                        string targetPath = Path.GetFullPath(Path.Combine(rootPath, entry.FileName));
 												                        if (!targetPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
 												                            throw new InvalidDataException(entry.FileName);
 												                    }
 												                    // Existing files with the same names are replaced
 												                    // without prompting.
 												                    zip1.ExtractAll(App.Folders.Root, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
 												                }
 												
 												                MessageBox.Show(App.ConfigText("import_dialog_msg_success"), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
 												                // Must be set before DialogResult, which closes the
 												                // window and raises Window_Closing; otherwise that
 												                // close would be cancelled.
 												                ownerIsClosing = true;
 												                this.DialogResult = true;
 												
 												            }
 												            catch (Exception e)
 												            {
 												                // Any failure, including a rejected entry path, is
 												                // reported, shown to the user and ends the dialog
 												                // with false.
 												                App.ReportException(e);
 												                MessageBox.Show(App.ConfigText("import_dialog_msg_error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
 												                ownerIsClosing = true;
 												                this.DialogResult = false;
 												
 												            }
 												        }
 												
 												        //Eventos
 												        void Window_Loaded(object sender, RoutedEventArgs e)
 												        {
 												            InitializeStrings();
 												        }
 												        void Window_Closing(object sender, CancelEventArgs e)
 												        {
 												
 												            // Cancels close requests, including the title-bar
 												            // button, while the flag is false; extraction pumps
 												            // messages through App.DoEvents, so without this the
 												            // window could close mid-import.
 												            e.Cancel = !ownerIsClosing;
 												        }
 												
 												        void Import_Click(object sender, RoutedEventArgs e)
 												        {
 												            // The options are hidden before work begins, so the
 												            // checkbox and button cannot be used again.
 												            this.chbDeleteFiles.Visibility = Visibility.Collapsed;
 												            this.btnImport.Visibility = Visibility.Collapsed;
 												            this.tbLabel.Visibility = Visibility.Visible;
 												            this.progressBar.Visibility = Visibility.Visible;
 												            // IsChecked is a nullable bool; only an explicit
 												            // true deletes the user folder, recursively with all
 												            // its contents.
 												            if (this.chbDeleteFiles.IsChecked == true)
 												                try
 												                {
 												                    Directory.Delete(App.Folders.User, true);
 												                }
 												                catch (Exception ex)
 												                {
 												                    App.ReportException(ex);
 												                    // After a failed delete the user chooses: Yes goes
 												                    // on with the import over whatever remains, and No
 												                    // closes the dialog without importing.
 												                    if (MessageBox.Show(App.ConfigText("import_dialog_msg_error_delete"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
 												                    {
 												                        ownerIsClosing = true;
 												                        this.Close();
 												                        return;
 												                    }
 												                }
 												            // Clearing the flag blocks closing for the
 												            // synchronous extraction that follows.
 												            ownerIsClosing = false;
 												            DotNetZipImport();
 												        }
 												
 												        void zip_OnPercentDone(object sender, Chilkat.PercentDoneEventArgs e)
 												        {
 												
 												                this.progressBar.Value = e.PercentDone;
 												                App.DoEvents();
 												        }
 												        void zip_OnUnzipEnd(object sender, EventArgs e)
 												        {
 												            this.ownerIsClosing = true;
 												        }
 												        void zip_OnFileUnzipped(object sender, Chilkat.FileUnzippedEventArgs e)
 												        {
 												                this.tbLabel.Text = e.FileName + " (" + Convert.ToString(e.FileSize) + ")";
 												                App.DoEvents();
 												        }
 												        void zip1_ExtractProgress(object sender, Ionic.Zip.ExtractProgressEventArgs e)
 												        {
 												
 												            // Both values come from the same event, so the fill
 												            // is BytesTransferred over TotalBytesToTransfer; for
 												            // example, 250 of 1000 bytes fills a quarter of the
 												            // bar.
 												            this.progressBar.Maximum = (Double)e.TotalBytesToTransfer;
 												            this.progressBar.Value = (Double)e.BytesTransferred;
 												            if (e.CurrentEntry != null) this.tbItem.Text = e.CurrentEntry.FileName;
 												            else this.tbItem.Text = "";
 												            // Extraction runs on the UI thread from the click
 												            // handler, so pumping pending messages here is what
 												            // lets the bar and text repaint meanwhile.
 												            App.DoEvents();
 												                
 												        }
 												
 												        //Funciones Estáticas
 												        public static bool Execute(string filePath)
 												        {
 												            // Returns false without creating or showing the
 												            // dialog when the existence check on filePath fails.
 												            if (X.IO.FileExists(filePath) == false) return false;
 												            ImportDialog dialog = new ImportDialog() { FilePath = filePath, Owner = App.MainWindow };
 												
 														
 												            // ShowDialog returns the DialogResult set by the
 												            // import: true on success and false on failure.
 												            return (bool)dialog.ShowDialog();
 												        }
 												    }
 												}
