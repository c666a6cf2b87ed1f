/*
 * Two WPF windows and a CefSharp download handler. The handler turns down every browser download.
 * WebExplorerApplicationDialog hosts weAppCtrl with localized OK/Cancel buttons and an optional
 * on-screen keyboard, removes the window's system menu once its handle exists, and keeps its
 * height fitted to its content. PhotoGalleryScreenSaverWindow covers the base screen area and
 * cycles through the image files of one folder on a DispatcherTimer. It closes as soon as the
 * InputInfoWatcher reports any user input.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CefSharp;

namespace LorroTra
{
    #region Classes

    /// <summary>
    /// Both callbacks return at once. Because OnBeforeDownload never calls callback.Continue,
    /// CefSharp does not start the download, so a browser using this handler cannot save files.
    /// </summary>
    public class ChromiumDownloadHandler : IDownloadHandler
    {
        #region Methods

        /// <summary>
        /// This function will be called right before a download begins.
        /// The download is not continued.
        /// </summary>
        public void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            return;
        }

        /// <summary>
        /// This function will be called when a download's status or progress information has been updated.
        /// </summary>
        public void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {
            return;
        }

        #endregion

        #region Constructors

        public ChromiumDownloadHandler()
        {
        }
        #endregion
    }


    /// <summary>
    /// Okno dialogu
    /// </summary>
    public partial class WebExplorerApplicationDialog : System.Windows.Window
    {
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        #region Constructors ******************************************************

        public WebExplorerApplicationDialog()
        {
            InitializeComponent();
            InitializeStrings();
        }

        #endregion Constructors ***************************************************

        public void InitializeStrings()
        {
            // The configured title text is used as a format pattern, and App.Title fills its {0}
            // placeholder.
            this.Title = String.Format(App.ConfigText("WebExplorerDlg_Title"), App.Title);

            btnCancel.Content = App.ConfigText("Cancel");
            btnOK.Content = App.ConfigText("OK");
            btnShowKeyboard.Content = App.ConfigText("ShowKeyboard");
            btnHideKeyboard.Content = App.ConfigText("HideKeyboard");

            // The hosted control localizes its own strings, so calling this method again refreshes
            // the whole dialog.
            this.weAppCtrl.InitializeStrings();
        }

        #region Set/Update params *********************************************

        internal void SetWebExplorerApp(WebExplorerApplication weApp)
        {
            // A null application is ignored and the control keeps whatever it showed before.
            if (weApp == null)
                return;

            this.weAppCtrl.InitializeControl(weApp, false);
        }

        internal void UpdateWebExplorerApp(WebExplorerApplication weApp)
        {
            if (weApp == null)
                return;

            this.weAppCtrl.UpdateParams(weApp);
        }
        #endregion Set/Update params *******************************************

        #region Events

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // For a window opened with ShowDialog, setting DialogResult closes it, and ShowDialog
            // returns this value.
            this.DialogResult = false;
        }

        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnShowKeyboard_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The button is already collapsed when the keyboard is disabled, so this guard only
            // covers a click that arrives some other way.
            if (!App.VirtualKeyboardEnabled)
                return;

            this.btnShowKeyboard.Visibility = Visibility.Collapsed;
            this.btnHideKeyboard.Visibility = Visibility.Visible;
            this.keyboard.Visibility = Visibility.Visible;

            //autosizing
            this.SizeToContent = System.Windows.SizeToContent.Manual;
            // Setting Height while the value is already Height is no change, so WPF would not
            // refit. Switching to Manual first forces the window to re-measure and grow to fit the
            // keyboard that was just shown.
            this.SizeToContent = System.Windows.SizeToContent.Height;
        }

        private void btnHideKeyboard_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.btnShowKeyboard.Visibility = Visibility.Visible;
            this.btnHideKeyboard.Visibility = Visibility.Collapsed;
            this.keyboard.Visibility = Visibility.Collapsed;
        }


        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(this);
            // GWL_STYLE (-16) reads the window style bits. Clearing only WS_SYSMENU (0x80000)
            // removes the system menu and the title-bar buttons, so the user has to close the
            // dialog with OK or Cancel. The HWND is needed for this, which is why the code runs at
            // SourceInitialized.
            int style = Win32Api.GetWindowLong(wih.Handle, GWL_STYLE);
            Win32Api.SetWindowLong(wih.Handle, GWL_STYLE, style & ~WS_SYSMENU);
        }


        private void Window_Closed(object sender, EventArgs e)
        {
            // This is the counterpart of InitKeyboardCtrl in OnInitialized, and it runs under the
            // same enabled condition.
            if (App.VirtualKeyboardEnabled && this.keyboard != null)
                this.keyboard.DestroyKeyboardCtrl();
        }


        private void weAppCtrl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            //autosizing
            this.SizeToContent = System.Windows.SizeToContent.Manual;
            // This uses the same Manual-then-Height toggle, so the window follows any size change
            // of the hosted control.
            this.SizeToContent = System.Windows.SizeToContent.Height;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // The handler is attached here, before the window handle is created, so that
            // SourceInitialized cannot be missed.
            this.SourceInitialized += new EventHandler(this.Window_SourceInitialized);

            this.btnHideKeyboard.Visibility = Visibility.Collapsed;

            // configure virtual keyboard
            this.btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;
            if (App.VirtualKeyboardEnabled)
            {
                // Settings are assigned before InitKeyboardCtrl and InitKeys, so both of those
                // steps can use the configured layout.
                this.keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                this.keyboard.InitKeyboardCtrl();
                this.keyboard.InitKeys();
            }

            //autosizing
            this.SizeToContent = System.Windows.SizeToContent.Height;
        }
        #endregion
    }



    /// <summary>
    /// Okno screensaveru
    /// </summary>
    public partial class PhotoGalleryScreenSaverWindow : System.Windows.Window
    {
        string Dir = null;
        List<string> Files = new List<string>();
        System.Windows.Threading.DispatcherTimer timer = null;
        /// <summary>
        /// IterImg is the index of the next image to show in Files, not the one currently
        /// displayed.
        /// </summary>
        int IterImg = 0;

        /// <summary>
        /// zachyceni zmeny vstupniho zarizeni uzivatele (myt, klavesnice, dotyk) a zavreni screenSaveru
        /// </summary>
        InputInfoWatcher _InputInfoWatcher = null;
        public InputInfoWatcher InputInfoWatcher
        {
            get
            {
                // The watcher is created on first access, so Window_Loaded and Window_Closed both
                // work with the same instance.
                if (_InputInfoWatcher == null)
                    _InputInfoWatcher = new InputInfoWatcher(0.5);
                return _InputInfoWatcher;
            }
            set { _InputInfoWatcher = value; }
        }

        #region Constructors ******************************************************

        public PhotoGalleryScreenSaverWindow()
        {
            InitializeComponent();
        }


        public PhotoGalleryScreenSaverWindow(string dir)
            : this()
        {
            // Dir is the folder scanned in Window_Loaded. With the parameterless constructor it
            // stays null, Directory.Exists returns false, no images load, and input still closes
            // the window.
            this.Dir = dir;
        }

        #endregion Constructors ***************************************************

        /// <summary>
        /// Zobrazeni dalsiho obrazku
        /// </summary>
        private void ShowImg()
        {
            // This wraps the index around. With 3 files, the calls show 0, 1 and 2; IterImg then
            // reaches 3, resets to 0, and the first image shows again.
            if (IterImg >= this.Files.Count)
                IterImg = 0;

            // The caller must ensure Files is not empty. Window_Loaded calls this only after
            // checking that.
            string file = Files[IterImg];

            // nastaveni zdroje obrazku
            img.Source = null;
            img.Source = LorroTra.X.Imaging.LoadBitmapImageFromFile(file, false); // nacteni primo do BitmapImage

            IterImg++;
        }

        #region Events

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The window is sized to the configured base area rather than being maximized.
            System.Windows.Rect r = App.Settings.WindowParams.GetBaseAreaBounds();
            this.Left = r.Left;
            this.Top = r.Top;
            this.Width = r.Width;
            this.Height = r.Height;

            // kontrola uzivatelova vstupu, pri kazde detekci vstupu se okno zavre
            this.InputInfoWatcher.Start();
            // From here on, any reported input closes the window, even when the folder yields no
            // images.
            this.InputInfoWatcher.InputInfoChangedEvent += new InputInfoChangedDelegate(InputInfoWatcher_InputInfoChangedEvent);

            // hledani obrazku ve slozce a vypis
            if (!System.IO.Directory.Exists(Dir))
                return;

            // GetFiles lists only the top level of the folder. Subfolders are not searched.
            string[] files = System.IO.Directory.GetFiles(Dir);
            if (files.Length == 0)
                return;

            // vyhledani obrazku
            // jsou-li v slozce pouze obrazky, vyhledani probehne rychle
            foreach (string file in files)
                if (LorroTra.X.Imaging.IsImageFile_Enum(file))
                    Files.Add(file);
            // If no image is found, no timer is started and the window stays blank until input
            // closes it.
            if (Files.Count == 0)
                return;

            // zobrazim prvni obrazek
            ShowImg();

            // spustim timer
            timer = new System.Windows.Threading.DispatcherTimer();
            // DisplayTime is used as whole seconds per image.
            timer.Interval = new TimeSpan(0, 0, (int)App.Settings.ScreenSaver.ImagesFromDirectory.DisplayTime);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        void InputInfoWatcher_InputInfoChangedEvent(object sender, uint code)
        {
            // Closing raises Window_Closed, which detaches from and releases the watcher.
            Close();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // odhlasuji ziskani vstupu zarizeni a ukoncim sledovani
            this.InputInfoWatcher.InputInfoChangedEvent -= new InputInfoChangedDelegate(InputInfoWatcher_InputInfoChangedEvent);
            // The -= above works even though it uses a new delegate instance, because delegates
            // compare equal by target and method. The watcher is then stopped and freed, and the
            // timer is stopped only if images were found and it was created.
            this.InputInfoWatcher.Stop();
            this.InputInfoWatcher.Free();

            // zastavim timer
            if (timer != null)
                timer.Stop();
        }

        /// <summary>
        /// udalost tiknuti casovace, prepnuti obrazku
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // zobrazeni dalsiho obrazku
            ShowImg();
        }
        #endregion
    }

    #endregion
}
