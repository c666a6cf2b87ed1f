/*
 * Runs a modal export of the application's data folders into a single zip file chosen by the
 * caller, showing the entry being written and a progress bar while it works. Execute opens the
 * window, Window_Loaded starts a timer, and its first tick runs the export once the window is on
 * screen and then closes it. The export runs on the UI thread, so the progress handlers call
 * App.DoEvents to keep the window repainting. CanExit is shared between the export code and
 * Window_Closing, which refuses to close the window until an export has finished.
 */
using System;

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using LorroTra.X;
using Ionic.Zip;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class ExportDialog : Window
    {
        public string FilePath { get; set; }

        /// <summary>
        /// Stays false until an export completes (or fails, in the DotNetZip path); while false,
        /// Window_Closing cancels every close request.
        /// </summary>
        bool CanExit;
        Timer ExportTimer;

        static ExportDialog()
        {
            // LicenseManager.Validate throws when no license is granted, so a failure here
            // surfaces as a TypeInitializationException on first use of the class.
            LicenseManager.Validate(typeof(ExportDialog));
        }

        public ExportDialog()
        {
            CanExit = false;

            InitializeComponent();
            SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            tbItem.Text = "";
            InitializeStrings();
        }

        void InitializeStrings()
        {
            Title = string.Format(App.ConfigText("menu.export.title"), App.Title);
            tbLabel.Text = App.ConfigText("menu.export.message");
        }

        void ExportByWinZip()
        {
            Chilkat.Zip zip = new Chilkat.Zip();
            zip.UnlockComponent(LorroTra.C.ChilkatCode.Zip);

            zip.EnableEvents = true;

            // WriteZipEnd is what releases CanExit on this path; OnPercentDone reports 0 to 100,
            // matching the progress bar's range since Maximum is not changed here.
            zip.OnWriteZipEnd += new Chilkat.Zip.WriteZipEndEventHandler(zip_OnWriteZipEnd);
            zip.OnPercentDone += new Chilkat.Zip.PercentDoneEventHandler(this.OnPercentDone);

            zip.NewZip(FilePath);

            zip.AppendFromDir = App.Folders.Root;
            // Paths are taken relative to AppendFromDir, so each pattern adds everything beneath
            // that folder of the application root.
            zip.AppendFilesEx(string.Format("{0}/**/*", C.Folders.Settings), true, true, false, false, false);
            zip.AppendFilesEx(string.Format("{0}/**/*", C.Folders.Data), true, true, false, false, false);
            zip.AppendFilesEx(string.Format("{0}/**/*", C.Folders.User), true, true, false, false, false);

            bool success = zip.WriteZipAndClose();
            if (success)
                MessageBox.Show(App.ConfigText("menu.export.finished"), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            else
                MessageBox.Show(App.ConfigText("menu.export.failure"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void ExportByIconZip()
        {
            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    // The second argument is the folder name used inside the archive, so user
                    // files and the settings file land under their own top-level folders.
                    zip.AddDirectory(App.Folders.User, C.Folders.User);
                    zip.AddFile(App.SettingsFilePath, C.Folders.Settings);

                    zip.SaveProgress += zip_SaveProgress;

                    zip.Save(FilePath);
                }
                MessageBox.Show(App.ConfigText("menu.export.finished"), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                MessageBox.Show(App.ConfigText("menu.export.failure"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Set on success and failure alike, so the Close call that follows in the timer tick
            // is not cancelled.
            CanExit = true;
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ExportTimer = new Timer(true, 1);
            ExportTimer.Tick += ExportTimer_Tick;
            ExportTimer.Start();
        }

        void ExportTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the export run only once, even though the export itself pumps
            // messages through DoEvents.
            ExportTimer.Stop();
            progressBar.Value = 0;
            // Lets the window render its reset progress bar before the blocking export starts.
            App.DoEvents();
            ExportByIconZip();

            Close();
        }

        public void OnPercentDone(object source, Chilkat.PercentDoneEventArgs args)
        {
            progressBar.Value = args.PercentDone;
            App.DoEvents();
        }

        void zip_OnWriteZipEnd(object sender, EventArgs e)
        {
            App.DoEvents();
            CanExit = true;
        }

        void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = !CanExit;
        }

        void zip_SaveProgress(object sender, SaveProgressEventArgs e)
        {
            if (e.CurrentEntry != null)
                tbItem.Text = e.CurrentEntry.FileName;
            else
                tbItem.Text = "";

            // Progress is measured in bytes: with 200 of 800 bytes written, Maximum is 800 and
            // Value 200, a quarter-full bar.
            progressBar.Maximum = e.TotalBytesToTransfer;
            progressBar.Value = e.BytesTransferred;

            App.DoEvents();
        }

        public static void Execute(string filePath)
        {
            // An empty path returns without showing any window.
            if( filePath.IsEmpty() )
                return;

            ExportDialog export = new ExportDialog()
            {
                FilePath = filePath,
                Owner = App.MainWindow
            };

            export.ShowDialog();
        }
    }
}
