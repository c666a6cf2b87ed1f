/*
 * Holds the process-wide state of a WPF kiosk program that runs as one of several editions (Type)
 * either as the kiosk itself or as a configurator in Local, Lan or Web mode (ConfigMode). Run
 * drives startup in a fixed order: command line, single-instance check, folders, texts, user
 * settings, configurator login, settings file, license, database, main window and then the
 * background services; each failure closes the splash window and returns an AppResult. Exit and
 * the close paths undo those services. Most other members are lazily created singletons or derive
 * paths, registry keys, titles and ids from Type and ConfigMode, so they give edition-specific
 * results only after Run has set those two. A separate monitor process is reached through
 * WM_COPYDATA, found by a window title that contains Token.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.VisualBasic.ApplicationServices;
using System.Diagnostics;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using LorroTra.X;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Security.Principal;
using System.ComponentModel;
using Gnostice.Documents;
using System.Threading;
using System.Printing;
using System.Management;
using System.Windows.Media.Animation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace LorroTra
{
    /// <summary>
    /// Any first use of App runs the static constructor, which calls LicenseManager.Validate with
    /// this provider; if that throws, the type initializer fails and every later access to App
    /// throws a TypeInitializationException.
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class App
    {
        /// <summary>
        /// Raised only by the ConfigLang setter, and only when the new value differs from the
        /// current one.
        /// </summary>
        public static event LanguageChangedDelegate ConfigLangChanged;
        /// <summary>
        /// Raised by the AppLang setter on a real change, before the main window refreshes its own
        /// texts.
        /// </summary>
        public static event LanguageChangedDelegate AppLangChanged;
        /// <summary>
        /// Raised with a null sender and null arguments after a hot key cycles the skin.
        /// </summary>
        public static event EventHandler SkinChanged;

        public static DateTime ReleaseDate
        {
            get
            {
                return new DateTime(2016, 7, 6);
            }
        }

        /// <summary>
        /// Stays None until Run copies in the edition, so Name, Title, GUID and every derived path
        /// read before that use None.
        /// </summary>
        public static AppType Type { get; set; } = AppType.None;
        /// <summary>
        /// None means the kiosk itself; Local, Lan and Web mean a configurator. Run sets it before
        /// Type.
        /// </summary>
        public static ConfigMode ConfigMode { get; set; } = ConfigMode.None;
        /// <summary>
        /// Run sets this to ConfigMode != None. It is kept as a separate flag and is not recomputed
        /// if ConfigMode changes later.
        /// </summary>
        public static bool IsConfig { get; set; } = false;
        /// <summary>
        /// Created on first read. Assigning null makes the next read build a fresh instance.
        /// </summary>
        private static AppFolders _appFolders = null;
        public static AppFolders Folders
        {
            get { if (_appFolders == null) _appFolders = new AppFolders(); return _appFolders; }
            set { _appFolders = value; }
        }
        /// <summary>
        /// Language for the configurator's texts, used by ConfigText, ConfigEnumText, GetTitle and
        /// CheckForUpdates.
        /// </summary>
        private static Lang _configLang = Lang.en;
        public static Lang ConfigLang
        {
            get
            {
                return _configLang;
            }
            set
            {
                // The equality guard means repeated assignments of the same language raise no
                // event.
                if (value == _configLang) return;
                _configLang = value;
                // The delegate is copied to a local, so a handler that unsubscribes between the
                // null check and the call cannot cause a null invocation.
                var evh = ConfigLangChanged;
                if (evh != null) evh(value);
            }
        }
        /// <summary>
        /// Language of the kiosk's own screens, used by AppText and AppEnumText. Run takes it from
        /// the settings file.
        /// </summary>
        private static Lang _appLang = Lang.en;
        public static Lang AppLang
        {
            get
            {
                return _appLang;
            }
            set
            {
                if (value == _appLang) return;
                _appLang = value;
                var evh = AppLangChanged;
                if (evh != null) evh(value);
                // After the event handlers, only an AppWindow refreshes itself here; a
                // ConfigWindow as main window is left to the event subscribers.
                if (MainWindow is AppWindow) (MainWindow as AppWindow).UpdateLanguage();
            }
        }
        /// <summary>
        /// Collects startup failure messages that ShowRunAppErrors later lists; Run adds to it on
        /// each failure that returns AppResult.Errors.
        /// </summary>
        private static List<string> _errors = null;
        public static List<string> Errors
        {
            get { if (_errors == null) _errors = new List<string>(); return _errors; }
            set { _errors = value; }
        }
        /// <summary>
        /// Run calls Parse on this before reading any parameter, including the edition and mode
        /// overrides.
        /// </summary>
        private static AppCommandLine _commandLine = null;
        public static AppCommandLine CommandLine
        {
            get { if (_commandLine == null) _commandLine = new AppCommandLine(); return _commandLine; }
            set { _commandLine = value; }
        }
        /// <summary>
        /// ReadAppSettings replaces this object wholesale with the deserialized one, so a reference
        /// to the old instance taken earlier does not see the loaded values.
        /// </summary>
        private static AppSettings _settings = null;
        public static AppSettings Settings
        {
            get { if (_settings == null) _settings = new AppSettings(); return _settings; }
            set { _settings = value; }
        }
        /// <summary>
        /// Recomputed on each read; in configurator modes the result also depends on ConfigLang,
        /// through translated templates.
        /// </summary>
        public static string Title
        {
            get
            {
                return GetTitle(App.Type);
            }
        }

        /// <summary>
        /// For example, Type Basic gives "BasicApp". Settings, license, database and kiosk-list
        /// file names are built from it.
        /// </summary>
        public static string Name
        {
            get
            {
                return GetName(App.Type);
            }
        }

        /// <summary>
        /// Cached after the first non-blank result.
        /// </summary>
        private static string _guid = null;
        public static string GUID
        {
            get
            {
                // If this is read before Type is set, GetAppGUID returns null, and the blank check
                // makes the next read look it up again instead of keeping the null.
                if (string.IsNullOrWhiteSpace(_guid))
                    _guid = GetAppGUID(App.Type);
                return _guid;
            }
        }

        /// <summary>
        /// Set by CreateAppWindow. Many members check for null, or for an AppWindow, before using
        /// it.
        /// </summary>
        private static Window _mainWindow = null;
        public static Window MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }
        public static string SettingsFilePath
        {
            get
            {
                return GetSettingsFilePath(App.Type);
            }
        }
        /// <summary>
        /// Builds the database file name from App.Name and places it in the data folder.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                return GetDatabaseFilePath(App.Type);
            }
        }
        /// <summary>
        /// The update program path is formed from a pattern filled with the updates folder name,
        /// then made absolute under the root folder.
        /// </summary>
        public static string UpdateExeFilePath
        {
            get
            {
                // This relative name is formatted first so that Path.Combine receives one relative
                // segment.
                string file = string.Format(AppProps.AutoUpdateExeFilePath_259, C.Folders.Updates);

                return Path.Combine(Folders.Root, file);
            }
        }
        public static string LicenseFilePath
        {
            get
            {
                return GetLicenseFilePath(App.Type);
            }
        }
        public static string LanKiosksFilePath
        {
            get
            {
                return GetLanKiosksFilePath(App.Type);
            }
        }

        /// <summary>
        /// SQLite connection string pointing at DatabaseFilePath; InitDatabase opens it after
        /// making sure the file exists.
        /// </summary>
        public static string AppDBConnectionString
        {
            get
            {
                return string.Format(
                    "Data Source={0};",
                    DatabaseFilePath);
            }
        }
        /// <summary>
        /// The first command-line argument is the path of the running executable. On any exception
        /// the error is reported and null is returned.
        /// </summary>
        public static string ExeFilePath
        {
            get
            {
                try
                {
                    // The index can fail only if the argument array is empty; that case lands in
                    // the catch below.
                    return Environment.GetCommandLineArgs()[0];
                }
                catch (Exception ex)
                {
                    ReportException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// When ExeFilePath yields null, Path.GetDirectoryName returns null rather than throwing,
        /// so the result is null.
        /// </summary>
        public static string ExeDir
        {
            get
            {
                try
                {
                    return System.IO.Path.GetDirectoryName(ExeFilePath);
                }
                catch (Exception ex)
                {
                    ReportException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Used by Run as the key for the embedded browser settings. A null ExeFilePath gives null
        /// here as well.
        /// </summary>
        public static string ExeFileName
        {
            get
            {
                try
                {
                    return System.IO.Path.GetFileName(ExeFilePath);
                }
                catch (Exception ex)
                {
                    ReportException(ex);
                    return null;
                }
            }
        }

        private static AppSkins _skins = null;
        public static AppSkins Skins
        {
            get { if (_skins == null) _skins = new AppSkins(); return _skins; }
            set { _skins = value; }
        }
        private static AppLicense _license = null;
        public static AppLicense License
        {
            get { if (_license == null) _license = new AppLicense(); return _license; }
            set { _license = value; }
        }
        /// <summary>
        /// A random GUID created on first read and fixed for the rest of the process.
        /// </summary>
        private static string _token = null;
        public static string Token
        {
            get
            {
                // The same value is passed to the monitor on its command line and then used to
                // find its window title, so both sides must see one value; it must not be
                // regenerated.
                if (string.IsNullOrWhiteSpace(_token))
                    _token = Guid.NewGuid().ToString();
                return _token;
            }
        }
        /// <summary>
        /// Reading this creates License lazily if Run has not yet initialised it.
        /// </summary>
        public static bool IsDevelopMode
        {
            get { return License.IsDevelopMode; }
        }
        /// <summary>
        /// The product id for the sales site, as text; GetShareItProductId returns -1 when the
        /// edition is unmatched, giving "-1".
        /// </summary>
        public static string ShareItID
        {
            get
            {
                return GetShareItProductId(Type, ConfigMode).ToString();
            }
        }
        /// <summary>
        /// The purchase address is a pattern filled with ShareItID, and BuyApp opens it through the
        /// shell.
        /// </summary>
        public static string ShareItUrl
        {
            get
            {
                return string.Format(C.WebSites.Buy, ShareItID);
            }
        }
        /// <summary>
        /// Both read and write go to the registry for the current Type, so the value is not cached
        /// here.
        /// </summary>
        public static bool IsAsShell
        {
            get
            {
                return WinRegistry.IsAppAsShell(Type);
            }
            set
            {
                WinRegistry.SetAppAsShell(Type, value);
            }
        }

        /// <summary>
        /// The help address is formatted with ConfigLang and Type; ShowHelp opens it.
        /// </summary>
        public static string HelpUrl
        {
            get
            {
                return string.Format(C.WebSites.Help,
                    App.ConfigLang,
                    App.Type);
            }
        }

        /// <summary>
        /// Per-user preferences, including the configurator language. Run and ReadLangFromInstaller
        /// both read this before use.
        /// </summary>
        private static UserSettings _userSettings = null;
        public static UserSettings UserSettings
        {
            get { if (_userSettings == null) _userSettings = new UserSettings(); return _userSettings; }
            set { _userSettings = value; }
        }
        /// <summary>
        /// Derived from Type and ConfigMode on each read, through GetRegistryAppKey.
        /// </summary>
        public static string RegistryAppKey
        {
            get
            {
                return GetRegistryAppKey(Type);
            }
        }
        /// <summary>
        /// For example, Professional as the kiosk or as a Local configurator gives true;
        /// Professional as a Lan configurator gives false; Basic gives false in every mode.
        /// </summary>
        public static bool VirtualKeyboardEnabled
        {
            get
            {
                // Remote configurators never use the on-screen keyboard, whatever the edition.
                if (ConfigMode == ConfigMode.Lan || ConfigMode == ConfigMode.Web) return false;

                return
                    Type != AppType.None &&
                    Type != AppType.Basic &&
                    Type != AppType.Informer &&
                    Type != AppType.Player;
            }
        }

        /// <summary>
        /// A new ApplicationBase is created on each read; Info.Version is the version of the
        /// running program's assembly.
        /// </summary>
        public static string Version
        {
            get
            {
                ApplicationBase appInfo = new ApplicationBase();
                return appInfo.Info.Version.ToString();
            }
        }

        /// <summary>
        /// A shortcut to the logger held by the current Settings, so it changes whenever
        /// ReadAppSettings replaces Settings.
        /// </summary>
        public static AppLogger Logger
        {
            get { return App.Settings.Logger; }
        }

        /// <summary>
        /// False only for Keyboard, Informer and Jobs; every other edition, including None, gets
        /// true.
        /// </summary>
        public static bool CanAddToMailAdditionalMessage
        {
            get
            {
                if (Type == AppType.Keyboard) return false;
                if (Type == AppType.Informer) return false;
                if (Type == AppType.Jobs) return false;
                return true;
            }
        }

        /// <summary>
        /// Follows exactly the same edition rule as the additional message.
        /// </summary>
        public static bool CanAddToMailAttachments
        {
            get
            {
                return CanAddToMailAdditionalMessage;
            }
        }

        /// <summary>
        /// True for Professional, ZALTATRO, Basic, Lite and Mail only.
        /// </summary>
        public static bool CanSendMail
        {
            get
            {
                if (Type == AppType.Professional ||
                    Type == AppType.ZALTATRO ||
                    Type == AppType.Basic ||
                    Type == AppType.Lite)
                    return true;
                if (Type == AppType.Mail) return true;
                return false;
            }
        }

        /// <summary>
        /// Started by Run and stopped by Exit, only when ConfigMode is None; RunConfiguratorOld
        /// stops it and restarts it around the dialog.
        /// </summary>
        private static WatchDogManager _watchDog = null;
        public static WatchDogManager WatchDog
        {
            get { if (_watchDog == null) _watchDog = new WatchDogManager(); return _watchDog; }
            set { _watchDog = value; }
        }

        /// <summary>
        /// Any exception while querying the printers yields 0, so IsPrinterInstalled reports false
        /// instead of throwing.
        /// </summary>
        public static int InstalledPrintersCount
        {
            get
            {
                try
                {
                    return System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count;
                }
                catch
                {
                    return 0;
                }
            }
        }

        public static bool IsPrinterInstalled
        {
            get
            {
                return InstalledPrintersCount > 0;
            }
        }

        /// <summary>
        /// Set true only while RunConfiguratorOld shows the configurator. While it is set,
        /// ProcessKeyUpMessage ignores hot keys and AppHKL returns ThreadHKL.
        /// </summary>
        private static bool _isKBTestRuning = false;
        private static bool IsKBTestRuning
        {
            get { return _isKBTestRuning; }
        }

        /// <summary>
        /// Built from the edition's GUID; for None the GUID is null and string.Format puts an empty
        /// string in its place.
        /// </summary>
        public static string LoginRegistryKey
        {
            get
            {
                return GetAppLoginRegistryKey(Type);
            }
        }
        /// <summary>
        /// The bitmap cache option for image loading; it starts as OnLoad and callers may change
        /// it.
        /// </summary>
        private static BitmapCacheOption _bitmapChached = BitmapCacheOption.OnLoad;
        public static BitmapCacheOption BitmapChached
        {
            get { return _bitmapChached; }
            set { _bitmapChached = value; }
        }

        /// <summary>
        /// Cached after the first lookup. An empty result is looked up again on the next read, and
        /// the setter can override the value.
        /// </summary>
        private static string _mac = null;
        public static string MAC
        {
            get
            {
                if (LorroTra.X.String.IsEmpty(_mac)) _mac = Sys.GetMACAddress();
                return _mac;
            }
            set { _mac = value; }
        }

        /// <summary>
        /// Started in Run after the main window exists and stopped as the last step of Exit.
        /// </summary>
        private static AppHooks _hooks = null;
        public static AppHooks Hooks
        {
            get { if (_hooks == null) _hooks = new AppHooks(); return _hooks; }
            set { _hooks = value; }
        }
        /// <summary>
        /// Set true at the start of each close path and set back to false when the login check
        /// fails, so it is true only while a close is actually under way.
        /// </summary>
        private static bool _closed = false;
        public static bool IsClosed
        {
            get { return _closed; }
            set { _closed = value; }
        }
        /// <summary>
        /// Captured once, when the static fields initialise: GetKeyboardLayout(0) returns the
        /// layout of the thread that first touches App.
        /// </summary>
        private static IntPtr _thread_hkl = Win32Api.GetKeyboardLayout(0);
        public static IntPtr ThreadHKL
        {
            get { return _thread_hkl; }
        }
        /// <summary>
        /// The configurator, a running key test and AutoLayout all use the captured thread layout;
        /// otherwise the layout configured in the keyboard settings is used.
        /// </summary>
        public static IntPtr AppHKL
        {
            get
            {
                if (IsConfig || IsKBTestRuning || Settings.Keyboard.AutoLayout) return ThreadHKL;
                return Settings.Keyboard.HKL;
            }
        }

        /// <summary>
        /// False for None, Basic and Keyboard, true for every other edition.
        /// </summary>
        public static bool CameraEnabled
        {
            get
            {
                return
                    Type != AppType.None &&
                    Type != AppType.Basic &&
                    Type != AppType.Keyboard;
            }
        }
        /// <summary>
        /// Only stored here; nothing in this class sets it apart from the property itself.
        /// </summary>
        private static int _appMonitorProcessId = 0;
        public static int AppMonitorProcessId
        {
            get { return _appMonitorProcessId; }
            set { _appMonitorProcessId = value; }
        }
        /// <summary>
        /// Started in Run and stopped in Exit, only when the program is not a configurator.
        /// </summary>
        private static LanConfigClient _lanConfigClient = null;
        public static LanConfigClient LanConfigClient
        {
            get { if (_lanConfigClient == null) _lanConfigClient = new LanConfigClient(); return _lanConfigClient; }
            set { _lanConfigClient = value; }
        }
        /// <summary>
        /// Started in Run and stopped in Exit, only for the kiosk; UpdateSettingsFromWeb also stops
        /// it before applying settings.
        /// </summary>
        private static WEBConfigClient _webConfigClient = null;
        public static WEBConfigClient WEBConfigClient
        {
            get { if (_webConfigClient == null) _webConfigClient = new WEBConfigClient(); return _webConfigClient; }
            set { _webConfigClient = value; }
        }
        /// <summary>
        /// Used only when ConfigMode is Web, to log in before anything else loads.
        /// </summary>
        private static WebConfigLogin _webConfigLogin = null;
        public static WebConfigLogin WebConfigLogin
        {
            get { if (_webConfigLogin == null) _webConfigLogin = new WebConfigLogin(); return _webConfigLogin; }
            set { _webConfigLogin = value; }
        }        
        /// <summary>
        /// Started and stopped under the same non-configurator rule as the two config clients.
        /// </summary>
        private static MailSender _mailSender = null;
        public static MailSender MailSender
        {
            get { if (_mailSender == null) _mailSender = new MailSender(); return _mailSender; }
            set { _mailSender = value; }
        }

        /// <summary>
        /// Set when the static fields initialise and reset at the start of Run. SendNotifyMail
        /// reports it as the start time.
        /// </summary>
        private static DateTime _initDate = DateTime.Now;
        public static DateTime InitDate
        {
            get { return _initDate; }
            set { _initDate = value; }
        }

        /// <summary>
        /// Only Professional and ZALTATRO show the info bar.
        /// </summary>
        public static bool CanShowInfoBar
        {
            get
            {
                return
                    Type == AppType.Professional ||
                    Type == AppType.ZALTATRO;
            }
        }

        /// <summary>
        /// White when there is no main window, or when its background is not a solid brush, such as
        /// a gradient or image brush.
        /// </summary>
        public static System.Windows.Media.Color AppWindowBackgroundColor
        {
            get
            {
                if (MainWindow == null) return Colors.White;
                if (MainWindow.Background is SolidColorBrush) return (MainWindow.Background as SolidColorBrush).Color;
                return Colors.White;
            }
        }

        /// <summary>
        /// True for Lan and Web only; Local counts as a configurator but not as a remote one.
        /// </summary>
        public static bool IsRemoteConfig
        {
            get
            {
                return ConfigMode == ConfigMode.Web || ConfigMode == ConfigMode.Lan;
            }
        }

        /// <summary>
        /// Runs before any other static member is used, so every path into App passes through
        /// license validation.
        /// </summary>
        static App()
        {
            LicenseManager.Validate(typeof(App));
        }

        /// <summary>
        /// A null exception is ignored rather than passed on.
        /// </summary>
        [DebuggerStepThrough]
        public static void ReportException(Exception ex)
        {
            if (ex == null) return;

            AppExceptions.ReportException(ex);
        }

        /// <summary>
        /// A null, empty or whitespace message is ignored.
        /// </summary>
        [DebuggerStepThrough]
        public static void ReportException(string message)
        {
            if (string.IsNullOrWhiteSpace(message)) return;

            AppExceptions.ReportException(message);
        }

        /// <summary>
        /// Writes the marker files for eleven editions under dir, one subfolder each. The same
        /// value serves as folder name and file name, and Player's files are written under the
        /// Presentation name.
        /// </summary>
        [DebuggerStepThrough]
        public static void CreateSecureFiles(string dir)
        {
            CreateSecureFilesForProject(dir, C.AppSecFilFol.Informer, C.AppSecFilFol.Informer);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.Basic, C.AppSecFilFol.Basic);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.Jobs, C.AppSecFilFol.Jobs);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.Keyboard, C.AppSecFilFol.Keyboard);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.ZALTATRO, C.AppSecFilFol.ZALTATRO);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.Lite, C.AppSecFilFol.Lite);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.Mail, C.AppSecFilFol.Mail);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.Presentation, C.AppSecFilFol.Presentation);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.Professional, C.AppSecFilFol.Professional);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.ScreenSaver, C.AppSecFilFol.ScreenSaver);
            CreateSecureFilesForProject(dir, C.AppSecFilFol.WatchDog, C.AppSecFilFol.WatchDog);
        }

        /// <summary>
        /// Each edition gets three files: its bare name, its name plus the Lan suffix, and its name
        /// plus the web suffix. Each file holds its own file name, encrypted with the shared key.
        /// </summary>
        [DebuggerStepThrough]
        public static void CreateSecureFilesForProject(string dir, string appName, string appGUID)
        {
            // CreateDirectory does nothing when the folder already exists, so this method can be
            // run again and simply rewrites the files.
            string dir2 = Path.Combine(dir, appName);
            Directory.CreateDirectory(dir2);

            string filePath = Path.Combine(dir2, appGUID);
            // The content is tied to the file name, so a file copied from another edition under a
            // new name fails the comparison in TestSecureFiles.
            File.WriteAllText(filePath, appGUID.Encrypt(C.AppSecFilFol.Key));

            // The Lan variant is what TestSecureFiles expects when ConfigMode is Lan.
            filePath = Path.Combine(dir2, appGUID + C.Files.LANConfig.Suffix);
            File.WriteAllText(filePath, (appGUID + C.Files.LANConfig.Suffix).Encrypt(C.AppSecFilFol.Key));

            filePath = Path.Combine(dir2, appGUID + C.Files.WebSkyConfigSuffix);
            File.WriteAllText(filePath, (appGUID + C.Files.WebSkyConfigSuffix).Encrypt(C.AppSecFilFol.Key));
        }

        /// <summary>
        /// Looks for a single marker file directly in the root folder under local application data,
        /// named by the edition plus the mode suffix. The result is true only if the decrypted
        /// content equals that name.
        /// </summary>
        [DebuggerStepThrough]
        public static bool TestSecureFiles(AppType appType)
        {
            // Path for the current user's local application data plus the marker root folder, the
            // same location WriteSecureFile uses.
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), C.AppSecFilFol.Root);
            string appSecFol = GetAppSecureFolder(appType, App.ConfigMode);
            string file = Path.Combine(dir, appSecFol);
            // A missing file means false; decryption errors are not caught here and reach the
            // caller.
            if (!LorroTra.X.IO.FileExists(file)) return false;

            // For example, Basic as a Lan configurator expects a file named with the Basic marker
            // plus the Lan suffix, containing that same text encrypted.
            string s = File.ReadAllText(file).Decrypt(C.AppSecFilFol.Key);
            return s.AreEqual(appSecFol, false);
        }

        /// <summary>
        /// Maps the edition to its marker name, then appends the suffix for Lan or Web; Local and
        /// None add nothing.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetAppSecureFolder(AppType appType, ConfigMode configMode)
        {
            // None returns null before the mapping runs, so no suffix is ever appended to a null
            // name.
            if (appType == AppType.None) return null;
            string result = GetAppSecureFolder(appType);

            // Suffixes come from the same constants that CreateSecureFilesForProject and
            // WriteSecureFile use, so the names on both sides agree.
            if (configMode == ConfigMode.Lan) result += C.Files.LANConfig.Suffix;
            else if (configMode == ConfigMode.Web) result += C.Files.WebSkyConfigSuffix;

            return result;
        }

        /// <summary>
        /// Writes the three marker files for one edition straight into the root marker folder, the
        /// flat layout that TestSecureFiles reads.
        /// </summary>
        [DebuggerStepThrough]
        public static void WriteSecureFile(AppType appType)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), C.AppSecFilFol.Root);
            // The folder is created first, because File.WriteAllText does not create missing
            // directories.
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

            string appSecFol = "";
            // The same mapping as GetAppSecureFolder(AppType), with Player written under the
            // Presentation name.
            switch (appType)
            {
                case AppType.Basic: appSecFol = C.AppSecFilFol.Basic; break;
                case AppType.Informer: appSecFol = C.AppSecFilFol.Informer; break;
                case AppType.Jobs: appSecFol = C.AppSecFilFol.Jobs; break;
                case AppType.Keyboard: appSecFol = C.AppSecFilFol.Keyboard; break;
                case AppType.ZALTATRO: appSecFol = C.AppSecFilFol.ZALTATRO; break;
                case AppType.Lite: appSecFol = C.AppSecFilFol.Lite; break;
                case AppType.Mail: appSecFol = C.AppSecFilFol.Mail; break;
                case AppType.Player: appSecFol = C.AppSecFilFol.Presentation; break;
                case AppType.Professional: appSecFol = C.AppSecFilFol.Professional; break;
                case AppType.ScreenSaver: appSecFol = C.AppSecFilFol.ScreenSaver; break;
                case AppType.WatchDog: appSecFol = C.AppSecFilFol.WatchDog; break;
            }
            // The bare-name file is the one that matches ConfigMode None and Local.
            string file = Path.Combine(dir, appSecFol);
            string encTxt = appSecFol.Encrypt(C.AppSecFilFol.Key);
            File.WriteAllText(file, encTxt);

            file = Path.Combine(dir, appSecFol + C.Files.LANConfig.Suffix);
            encTxt = (appSecFol + C.Files.LANConfig.Suffix).Encrypt(C.AppSecFilFol.Key);
            File.WriteAllText(file, encTxt);

            file = Path.Combine(dir, appSecFol + C.Files.WebSkyConfigSuffix);
            encTxt = (appSecFol + C.Files.WebSkyConfigSuffix).Encrypt(C.AppSecFilFol.Key);
            File.WriteAllText(file, encTxt);
        }

        /// <summary>
        /// Startup sequence. Each early return closes the splash window first. SilentErrors means
        /// nothing should be listed, and Errors means messages were added to Errors for
        /// ShowRunAppErrors.
        /// </summary>
        [DebuggerStepThrough]
        public static AppResult Run(AppType type, ConfigMode configMode, Dictionary<string, string> license)
        {
            // The document library is activated before any document of it can be opened.
            Gnostice.Documents.Framework.ActivateLicense("YOUR-GNOSTICE-LICENSE-KEY");

            // Restarts the start-time clock, because the static field was set when App was first
            // touched.
            InitDate = DateTime.Now;

            // From here on, unhandled dispatcher exceptions are reported and marked handled, so
            // they do not end the process.
            Application.Current.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(OnDispatcherUnhandledException);

            // Parse must come first, because the next lines and later checks such as SplashHandle,
            // ConfigfromApp and NoAppMonitor read its results.
            CommandLine.Parse();

            // The edition and the mode named on the command line take the place of the start's own.
            type = CommandLine.GetEnumParam(C.CommandLine.AppType, type);
            // ConfigMode and Type are stored before anything that derives names from them, such as
            // the process-name checks, folder layout and settings paths.
            configMode = CommandLine.GetEnumParam(C.CommandLine.ConfigMode, configMode);
            App.ConfigMode = configMode;
            App.Type = type;
            // Without an edition nothing can be named or located, so startup stops silently.
            if (type == AppType.None)
            {
                CloseSplashApp();
                return AppResult.SilentErrors;
            }

            // Three negations equal one, so this branch runs when another instance is still found
            // after the retries.
            if (!!!IsAppUnique())
            {
                System.Console.Beep();
                CloseSplashApp();
                return AppResult.SilentErrors;
            }

            // Folders must exist before the temp cleanup, the texts file and the settings files
            // below.
            if (!!!Folders.Init())
            {
                Errors.Add(ConfigText(T.App.CannotCreateAppFolders));
                CloseSplashApp();
                return AppResult.Errors;
            }
            // CleanApp reads Folders.Temp, so it can only run after Folders.Init has succeeded.
            CleanApp();
            // From here on ConfigText and AppText find their strings in this dictionary, loaded
            // from the bin folder.
            Dict.Load(App.GetBinFilePath(AppProps.TextsFileName));
            // May set ConfigLang and write it into the user settings file, which is read on the
            // next line, so an installer choice survives into this start.
            ReadLangFromInstaller();

            UserSettings.Read();
            // Raises ConfigLangChanged only if the stored language differs from the current one.
            App.ConfigLang = UserSettings.ConfigLanguage;

            // Computed after the overrides above, so a mode given on the command line decides
            // whether this run is a configurator.
            App.IsConfig = !(configMode == ConfigMode.None);

            if (App.IsConfig)
            {
                //config login

                if (App.ConfigMode == ConfigMode.Web)
                {
                    // A Web configurator must pass the web login, or it stops silently.
                    if (!!!WebConfigLogin.Login())
                    {
                        CloseSplashApp();
                        return AppResult.SilentErrors;
                    }
                }
                else
                {
                    // Filled by LoginFromFile; it decides below whether the kiosk should be
                    // started again.
                    bool isFromRunApp = false;
                    // Local and Lan configurators use the file-based login.
                    if (!!!AppLogin.LoginFromFile(out isFromRunApp))
                    {
                        CloseSplashApp();

                        // When the login fails for a configurator that the running kiosk started,
                        // the kiosk is relaunched with ConfigMode None and the app-from-config
                        // flag, so the machine is not left without its kiosk.
                        if (isFromRunApp && CommandLine.ConfigfromApp)
                        {
                            // GetRunArguments keeps the current edition, so the relaunched process
                            // starts as the same edition.
                            Process proc = new Process()
                            {
                                StartInfo = new ProcessStartInfo()
                                {
                                    FileName = App.ExeFilePath,
                                    Arguments = GetRunArguments(ConfigMode.None) + string.Format(C.CommandLine.ConfigFromAppPattern, C.CommandLine.AppFromConfig),
                                }
                            };
                            // The new process is started before Shutdown, so there is no gap in
                            // which neither process runs.
                            proc.Start();

                            // Shutdown does not return from Run; the method still returns
                            // SilentErrors on the next line.
                            Application.Current.Shutdown();
                        }
                        return AppResult.SilentErrors;
                    }
                }
            }

            // Turns on visual styles for the Windows Forms controls used inside this WPF program.
            System.Windows.Forms.Application.EnableVisualStyles();
            // Browser settings are keyed by the executable's file name.
            Internet.SetBrowserSettings(App.ExeFileName);

            // Reads the settings file, or creates it from defaults first. A failure is both listed
            // and logged.
            if (!!!ReadAppSettings())
            {
                string s = ConfigText(T.App.CannotReadSettingsFile);
                Errors.Add(s);
                Logger.Report(AppLoggerEventType.StartApp, s, false);
                CloseSplashApp();
                return AppResult.Errors;
            }
            // The kiosk language comes from the settings just loaded, which is why this runs after
            // ReadAppSettings.
            AppLang = App.Settings.Languages.AppLang;

            // The browsing history is cleared at start only on the kiosk, never in a configurator.
            if (!IsConfig)
            {
                if (Settings.BrowsingHistory.DeleteStartApp)
                {
                    Internet.ClearIECache(Settings.BrowsingHistory);
                }
            }

            // The initial skin is applied before the license and trial dialogs that may appear
            // next.
            Skins.SetInitSkin();


            // License data comes from the caller; the checks below look only at the results of
            // Init.
            License.Init(license);
            if (!!!License.IsValidLicense)
            {
                // A license file or product name that is valid on its own, without a valid license
                // overall, leads to the bad-license dialog and a silent stop instead of the trial
                // dialog.
                if (License.IsValidLicenseFile || License.IsValidProductName)
                {
                    BadLicenseDialog.Execute();
                    CloseSplashApp();
                    return AppResult.SilentErrors;
                }

                // Results other than Error and Restart let startup continue in trial mode.
                var res = TrialDialog.Execute();
                if (res == TrialDialogResult.Error)
                {
                    CloseSplashApp();
                    return AppResult.SilentErrors;
                }
                // Restart shows a message, starts a new process with the same arguments and shuts
                // this one down.
                if (res == TrialDialogResult.Restart)
                {
                    string s = ConfigText(T.UserMessages.RestartSkin);
                    MessageBox.Show(s, App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    CloseSplashApp();

                    App.RestartApp();
                    return AppResult.SilentErrors;
                }
            }

            // The database file and its tables are created if they are missing. Any failure is
            // listed and logged.
            if (!!!InitDatabase())
            {
                string s = ConfigText(T.App.CannotInitializeDatabase);
                Errors.Add(s);
                Logger.Report(AppLoggerEventType.StartApp, s, false);

                CloseSplashApp();
                return AppResult.Errors;
            }

            //need settings read success
            Skins.SetSkins();

            // Fails for editions that have no window case, such as Keyboard, ScreenSaver and
            // WatchDog, because MainWindow then stays null.
            if (!!!CreateAppWindow())
            {
                string s = ConfigText(T.App.AppWindowCreationError);
                Errors.Add(s);
                Logger.Report(AppLoggerEventType.StartApp, s, false);

                CloseSplashApp();
                return AppResult.Errors;
            }

            // One successful start entry is logged, after all the checks that could still fail.
            Logger.Report(AppLoggerEventType.StartApp, null, true);

            // Hooks start only after the main window exists.
            Hooks.Start();

            // The watchdog runs only for the kiosk; Exit stops it under the same rule.
            if (ConfigMode == ConfigMode.None)
                WatchDog.Start();

            // The splash window is closed on success too, before the monitor and the background
            // clients start.
            CloseSplashApp();

            // RunAppMonitor passes the main window handle, so it must come after CreateAppWindow.
            // Under a debugger no monitor is started.
            if (!App.IsConfig &&
                !Debugger.IsAttached)
            {
                // The NoAppMonitor switch on the command line suppresses the monitor even for the
                // kiosk.
                if (!CommandLine.NoAppMonitor)
                    RunAppMonitor();
            }

            // The three background services start only outside configurator mode; Exit stops them
            // under the same test.
            if (!!!App.IsConfig)
                LanConfigClient.Start();

            if (!!!App.IsConfig)
                WEBConfigClient.Start();

            if (!!!App.IsConfig)
                MailSender.Start();

            // A cursor override of None hides the mouse pointer in every window of the program for
            // the kiosk when configured. Nothing in Exit clears it.
            if (App.ConfigMode == ConfigMode.None && Settings.Cursor.HideCursor)
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.None;

            // Startup apps are launched without the flag passed by RunApp; KillApps ends them at
            // Exit.
            if (ConfigMode == ConfigMode.None)
            {
                foreach (RunAppParams item in Settings.StartupApps)
                    item.Execute(false);
            }

            //hide taskbar

            if (App.ConfigMode == ConfigMode.None && Settings.WatchDog.HideTaskBar)
                Sys.HideTaskBar();

            // Exit shows the taskbar again whenever ConfigMode is None, whether or not it was
            // hidden here.
            return AppResult.Success;
        }

        /// <summary>
        /// Shutdown sequence: taskbar, launched programs, background clients, watchdog, close log
        /// entry, and hooks last.
        /// </summary>
        [DebuggerStepThrough]
        public static void Exit()
        {
            // Shown for the kiosk regardless of the HideTaskBar setting.
            if (ConfigMode == ConfigMode.None)
                Sys.ShowTaskBar();

            // Startup apps are killed first, then the other launched programs and the browser
            // programs through their own lists.
            KillApps();

            RunAppParams.KillApps(true);
            WebExplorerApplication.KillApps(false);

            // Stopped only in the kiosk, mirroring the start condition in Run.
            if (!!!App.IsConfig)
                WEBConfigClient.Stop();

            if (!!!App.IsConfig)
                LanConfigClient.Stop();

            if (!!!App.IsConfig)
                MailSender.Stop();

            if (ConfigMode == ConfigMode.None)
                WatchDog.Stop();

            // The close entry is logged before the hooks are stopped.
            Logger.Report(AppLoggerEventType.CloseApp, null, true);

            // Hooks stop last, so keyboard and mouse handling stays active during the whole
            // shutdown.
            Hooks.Stop();
        }

        /// <summary>
        /// Kills the startup apps from last to first, the reverse of the order in which Run
        /// launched them; configurators never launched them, so nothing happens there.
        /// </summary>
        [DebuggerStepThrough]
        private static void KillApps()
        {
            if (ConfigMode == ConfigMode.None)
            {
                int count = Settings.StartupApps.Count;
                // Counting down also keeps the loop valid if Kill removes the item from the list.
                for (int i = count - 1; i >= 0; i--)
                {
                    Settings.StartupApps[i].Kill(false);
                }
            }
        }

        /// <summary>
        /// Looks a text id up in the dictionary loaded in Run, in the configurator language.
        /// </summary>
        [DebuggerStepThrough]
        public static string ConfigText(string id)
        {
            return Dict.GetText(id, App.ConfigLang.ToString(), true);
        }

        /// <summary>
        /// The number is turned into its decimal text, so 42 looks up the id "42".
        /// </summary>
        [DebuggerStepThrough]
        public static string ConfigText(int id)
        {
            return ConfigText(id.ToString());
        }

        /// <summary>
        /// The editor's texts name their group first; the key alone finds the text.
        /// </summary>
        [DebuggerStepThrough]
        public static string ConfigText(string group, string id)
        {
            // The group argument is ignored; only the id takes part in the lookup.
            return ConfigText(id);
        }

        /// <summary>
        /// Builds the id from the enum type name and the value through the template, then falls
        /// back to the value's own name when no text is found.
        /// </summary>
        [DebuggerStepThrough]
        public static string ConfigEnumText<TEnum>(TEnum value)
        {
            // For example, Lang.en fills the template with "Lang" and "en".
            string id = string.Format(T.Template.EnumTemplate, typeof(TEnum).Name, value);
            var s = ConfigText(id);
            // With no translation, Lang.en is shown as "en".
            if (LorroTra.X.String.IsEmpty(s)) return value.ToString();
            return s;
        }

        /// <summary>
        /// The same rule as ConfigEnumText, but looked up in the kiosk language.
        /// </summary>
        [DebuggerStepThrough]
        public static string AppEnumText<TEnum>(TEnum value)
        {
            string id = string.Format(T.Template.EnumTemplate, typeof(TEnum).Name, value);
            var s = AppText(id);
            if (LorroTra.X.String.IsEmpty(s)) return value.ToString();
            return s;
        }

        [DebuggerStepThrough]
        public static string AppText(string id)
        {
            return Dict.GetText(id, App.AppLang.ToString(), true);
        }

        [DebuggerStepThrough]
        public static string AppText(int id)
        {
            return AppText(id.ToString());
        }

        /// <summary>
        /// An empty title falls back to App.Title; the dialog always has a single OK button.
        /// </summary>
        [DebuggerStepThrough]
        public static void ShowMessage(string message, string title = null, MessageBoxImage mbImage = MessageBoxImage.None)
        {
            string s = title;
            if (LorroTra.X.String.IsEmpty(s)) s = App.Title;
            MessageBox.Show(message, s, MessageBoxButton.OK, mbImage);
        }

        /// <summary>
        /// In kiosk mode the title pattern is filled with a fixed name for Jobs and ZALTATRO, or
        /// with the edition name for the rest. In configurator modes translated templates receive a
        /// Lan or Web prefix.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetTitle(AppType type)
        {
            // This tests the static ConfigMode, not an argument, so the mode part of the title
            // always follows the current run.
            if (ConfigMode == ConfigMode.None)
            {
                if (type == AppType.Jobs) return string.Format(C.App.TitleTemplate, C.App.JobsTitle);
                else
                    if (type == AppType.ZALTATRO) return string.Format(C.App.TitleTemplate, C.App.ZALTATROTitle);
                    else
                        return string.Format(C.App.TitleTemplate, type.ToString());
            }
            else
            {
                // Local leaves the prefix empty; only Lan and Web get one.
                string prefix = "";
                if (ConfigMode == ConfigMode.Lan) prefix = C.App.LANPrefix;
                else if (ConfigMode == ConfigMode.Web) prefix = C.App.WEBPrefix;
                // The Jobs and ZALTATRO templates take only the prefix; the general template takes
                // the edition name and the prefix.
                if (type == AppType.Jobs) return string.Format(ConfigText(T.App.TitleTemplate_LW), prefix);
                else
                    if (type == AppType.ZALTATRO) return string.Format(ConfigText(T.App.TitleZALTATRO_LW), prefix);
                    else
                        return string.Format(ConfigText(T.App.TitleLW), type.ToString(), prefix);
            }
        }

        /// <summary>
        /// For example, Player gives "PlayerApp". Paths, registry keys and the monitor use this
        /// form.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetName(AppType type)
        {
            return string.Format("{0}App", type);
        }

        /// <summary>
        /// Shows the startup errors in one dialog: a header, a blank line, one templated line per
        /// error, a blank line and a footer.
        /// </summary>
        [DebuggerStepThrough]
        public static void ShowRunAppErrors()
        {
            // With an empty list no dialog appears.
            if (Errors.Count == 0) return;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ConfigText(T.App.CanNotRunAppBecause_1st));
            sb.AppendLine();

            // Each error passes through the Dot template, so the lines share one format.
            foreach (string error in Errors)
                sb.AppendLine(string.Format(T.Template.Dot, error));

            sb.AppendLine();
            sb.AppendLine(ConfigText(T.App.CanNotRunAppBecause_2nd));

            // The title template receives App.Title; the dialog uses the Hand icon.
            string title = string.Format(ConfigText(T.App.CanNotRunAppBecauseTitle), Title);
            ShowMessage(sb.ToString(), title, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Builds the main window for the current edition and mode, and reports whether a window
        /// now exists.
        /// </summary>
        [DebuggerStepThrough]
        public static bool CreateAppWindow()
        {
            // In kiosk mode eight editions have a window class; any other edition leaves
            // MainWindow unchanged.
            if (ConfigMode == ConfigMode.None)
            {
                switch (Type)
                {
                    case AppType.Basic:
                        MainWindow = new BasicAppWindow();
                        break;
                    case AppType.Informer:
                        MainWindow = new InformerAppWindow();
                        break;
                    case AppType.Jobs:
                        MainWindow = new JobsAppWindow();
                        break;
                    case AppType.Professional:
                        MainWindow = new ProfessionalAppWindow();
                        break;
                    case AppType.Lite:
                        MainWindow = new LiteAppWindow();
                        break;
                    case AppType.Mail:
                        MainWindow = new MailAppWindow();
                        break;
                    case AppType.ZALTATRO:
                        MainWindow = new ZALTATROAppWindow();
                        break;
                    case AppType.Player:
                        MainWindow = new PlayerAppWindow();
                        break;
                }
            }
            else
            {
                // Every configurator mode uses the same window class, told its mode and given no
                // owner.
                MainWindow = new ConfigWindow(ConfigMode, null);
            }

            // Only the presence of a window is checked; constructor exceptions are not caught here
            // and reach Run's caller.
            return MainWindow != null;
        }

        /// <summary>
        /// The settings file name is built from App.Name and placed in the settings folder.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetSettingsFilePath(AppType type)
        {
            return Folders.Settings.PathCombine(string.Format(AppProps.SettingsFilePath_258, App.Name));
        }

        /// <summary>
        /// The license file is placed in the bin folder, named by App.Name.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetLicenseFilePath(AppType type)
        {
            return Folders.GetBinFilePath(string.Format(AppProps.LicenseFilePath_253, App.Name));
        }

        /// <summary>
        /// The kiosk list file is placed in the settings folder, named by App.Name.
        /// </summary>
        [DebuggerStepThrough]
        private static string GetLanKiosksFilePath(AppType appType)
        {
            return Folders.GetSettingsFilePath(string.Format(AppProps.LanKiosksFilePath_255, App.Name));
        }

        /// <summary>
        /// The database file is placed in the data folder, named by App.Name.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetDatabaseFilePath(AppType type)
        {
            return Folders.Data.PathCombine(string.Format(AppProps.DatabaseFilePath_260, App.Name));
        }

        /// <summary>
        /// The key holds the edition's name; Lan and Web configurators append a suffix of their
        /// own, so each mode keeps separate registry values.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetRegistryAppKey(AppType appType)
        {
            string s = "";
            if (App.ConfigMode == ConfigMode.Lan) s = AppProps.RegistryAppKeyConfSuff_Lan;
            else if (App.ConfigMode == ConfigMode.Web) s = AppProps.RegistryAppKeyConfSuff_Web;

            // For example, Basic as a Lan configurator gives the key for "BasicApp" followed by
            // the Lan suffix.
            return string.Format(C.Registry.AppKey, App.GetName(appType)) + s;
        }

        /// <summary>
        /// Combines a bare file name with the bin folder.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetBinFilePath(string fileName)
        {
            return Folders.Bin.PathCombine(fileName);
        }

        /// <summary>
        /// Turns a released key into a hot-key action through the settings; a key with no action
        /// does nothing.
        /// </summary>
        [DebuggerStepThrough]
        public static void ProcessKeyUpMessage(VirtualKeys keyCode)
        {
            // Hot keys are ignored while the in-process configurator runs.
            if (IsKBTestRuning) return;

            // TestKey decides which action, if any, the key means; the matching method then does
            // all the work.
            switch (App.Settings.HotKeys.TestKey(keyCode))
            {
                case HotKeyType.RunConfigurator:
                    App.RunConfigurator();
                    break;
                case HotKeyType.CloseApp:
                    App.CloseApp();
                    break;
                case HotKeyType.ShowAppInfo:
                    App.ShowAppInfo();
                    break;
                case HotKeyType.ScreenCapture:
                    TakeScreenCapture();
                    break;
                case HotKeyType.NextLanguage:
                    SelectNextLanguage();
                    break;
                case HotKeyType.PrevLanguage:
                    SelectPrevLanguage();
                    break;
                case HotKeyType.NextSkin:
                    SelectNextSkin();
                    break;
                case HotKeyType.PrevSkin:
                    SelectPrevSkin();
                    break;
                case HotKeyType.GoBack:
                    GoBack();
                    break;
                case HotKeyType.GoDefault:
                    GoDefault();
                    break;
                case HotKeyType.ExitWithLogoff:
                    App.ExitWithLogoff();
                    break;
                case HotKeyType.ExitWithRestartSys:
                    App.ExitWithRestartSys();
                    break;
                case HotKeyType.ExitWithShutdownSys:
                    App.ExitWithShutdownSys();
                    break;
            }
        }

        /// <summary>
        /// Ensures the settings file exists, then loads it into Settings. It returns false only
        /// when default settings cannot be written.
        /// </summary>
        [DebuggerStepThrough]
        public static bool ReadAppSettings()
        {
            // On first start the default object created by the lazy Settings getter is written
            // out, so the read below always has a file.
            if (!!!IO.FileExists(App.SettingsFilePath))
            {
                if (!!!Json.Serialize<AppSettings>(Settings, App.SettingsFilePath)) return false;
            }

            // The loaded object replaces Settings; the Logger property and anything else that
            // reads Settings afterwards see the new instance.
            App.Settings = Json.Deserialize<AppSettings>(App.SettingsFilePath);
            return true;
        }

        /// <summary>
        /// Creates the database file when it is missing, then runs ten table statements in one
        /// transaction on every start.
        /// </summary>
        [DebuggerStepThrough]
        public static bool InitDatabase()
        {
            string filePath = App.DatabaseFilePath;

            // Only a missing file is created; an existing file goes straight to the table
            // statements.
            if (!!!IO.FileExists(filePath))
            {
                try
                {
                    SQLiteConnection.CreateFile(filePath);
                    // Clears the connection pools right after creating the file, before the
                    // connection below is opened.
                    SQLiteConnection.ClearAllPools();
                }
                catch (Exception ex)
                {
                    ReportException(ex);
                    return false;
                }
            }

            // The table statements run even when the file already existed, so they are executed
            // against existing tables on every start.
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(App.AppDBConnectionString))
                {
                    conn.Open();

                    // All ten statements share one transaction; if any of them throws, the
                    // transaction is disposed without Commit and its changes are rolled back.
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            // The ten statements run one after another on a single command object,
                            // each replacing the previous CommandText.
                            cmd.CommandText = AppDbProps.Sql_CreateTableWebPages_255;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableXlsSheets_257;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableXlsTabs_258;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableJobResponses_260;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableAppTask_261;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableAppEvents;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableAppEventsAddControls;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableAppClickCounters;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableMessages;

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = AppDbProps.Sql_CreateTableErrorLog;

                            cmd.ExecuteNonQuery();
                        }
                        // Commit is reached only after all ten statements have succeeded.
                        tran.Commit();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any open, statement or commit error is reported and turns into false, which Run
                // lists as a startup error.
                ReportException(ex);
                return false;
            }
        }
        /// <summary>
        /// Player maps to the Presentation GUID; None and any unlisted value give null, which the
        /// GUID property then looks up again on its next read.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetAppGUID(AppType appType)
        {
            switch (appType)
            {
                case AppType.Basic: return C.App.GUID.Basic;
                case AppType.Keyboard: return C.App.GUID.Keyboard;
                case AppType.ZALTATRO: return C.App.GUID.ZALTATRO;
                case AppType.Lite: return C.App.GUID.Lite;
                case AppType.Mail: return C.App.GUID.Mail;
                case AppType.Player: return C.App.GUID.Presentation;
                case AppType.Professional: return C.App.GUID.Professional;
                case AppType.ScreenSaver: return C.App.GUID.ScreenSaver;
                case AppType.WatchDog: return C.App.GUID.WatchDog;
                case AppType.Informer: return C.App.GUID.Informer;
                case AppType.Jobs: return C.App.GUID.Jobs;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Installer GUIDs depend on both edition and mode; Local and None share the default value.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetInstallerAppGUID(AppType appType, ConfigMode configMode)
        {
            switch (appType)
            {
                case AppType.Basic:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.Basic_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.Basic_WebConfig;
                        default: return C.App.InstallersGUID.Basic;
                    }
                case AppType.Keyboard:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.Keyboard_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.Keyboard_WebConfig;
                        default: return C.App.InstallersGUID.Keyboard;
                    }
                case AppType.ZALTATRO:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.ZALTATRO_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.ZALTATRO_WebConfig;
                        default: return C.App.InstallersGUID.ZALTATRO;
                    }
                case AppType.Lite:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.Lite_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.Lite_WebConfig;
                        default: return C.App.InstallersGUID.Lite;
                    }
                case AppType.Mail:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.Mail_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.Mail_WebConfig;
                        default: return C.App.InstallersGUID.Mail;
                    }
                case AppType.Player:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.Presentation_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.Presentation_WebConfig;
                        default: return C.App.InstallersGUID.Presentation;
                    }
                case AppType.Professional:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.Professional_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.Professional_WebConfig;
                        default: return C.App.InstallersGUID.Professional;
                    }
                case AppType.ScreenSaver:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.ScreenSaver_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.ScreenSaver_WebConfig;
                        default: return C.App.InstallersGUID.ScreenSaver;
                    }
                case AppType.WatchDog:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.WatchDog_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.WatchDog_WebConfig;
                        default: return C.App.InstallersGUID.WatchDog;
                    }
                case AppType.Informer:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.Informer_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.Informer_WebConfig;
                        default: return C.App.InstallersGUID.Informer;
                    }
                case AppType.Jobs:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.App.InstallersGUID.Jobs_LanConfig;
                        case ConfigMode.Web: return C.App.InstallersGUID.Jobs_WebConfig;
                        default: return C.App.InstallersGUID.Jobs;
                    }
            }

            // Reached only for editions with no case, such as None.
            return null;
        }

        /// <summary>
        /// Product ids per edition and mode. Keyboard has a single id for every mode, and unlisted
        /// editions give -1.
        /// </summary>
        [DebuggerStepThrough]
        public static int GetShareItProductId(AppType appType, ConfigMode configMode)
        {
            switch (appType)
            {
                case AppType.Basic:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_Basic_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_Basic_WebConfig;
                        default: return C.ShareIt.ShareIt_Basic;
                    }
                case AppType.Keyboard:
                    // Keyboard ignores the mode entirely.
                    return C.ShareIt.ShareIt_Keyboard;
                case AppType.Lite:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_Lite_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_Lite_WebConfig;
                        default: return C.ShareIt.ShareIt_Lite;
                    }
                case AppType.Mail:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_Mail_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_Mail_WebConfig;
                        default: return C.ShareIt.ShareIt_Mail;
                    }
                case AppType.Professional:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_Professional_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_Professional_WebConfig;
                        default: return C.ShareIt.ShareIt_Professional;
                    }
                case AppType.Player:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_Player_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_Player_WebConfig;
                        default: return C.ShareIt.ShareIt_Player;
                    }
                case AppType.ZALTATRO:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_ZALTATRO_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_ZALTATRO_WebConfig;
                        default: return C.ShareIt.ShareIt_ZALTATRO;
                    }
                case AppType.WatchDog:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_WatchDog_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_WatchDog_WebConfig;
                        default: return C.ShareIt.ShareIt_WatchDog;
                    }
                case AppType.ScreenSaver:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_ScreenSaver_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_ScreenSaver_WebConfig;
                        default: return C.ShareIt.ShareIt_ScreenSaver;
                    }
                case AppType.Informer:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_Informer_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_Informer_WebConfig;
                        default: return C.ShareIt.ShareIt_Informer;
                    }
                case AppType.Jobs:
                    switch (configMode)
                    {
                        case ConfigMode.Lan: return C.ShareIt.ShareIt_Jobs_LanConfig;
                        case ConfigMode.Web: return C.ShareIt.ShareIt_Jobs_WebConfig;
                        default: return C.ShareIt.ShareIt_Jobs;
                    }
            }
            // -1 marks an unknown edition; ShareItID then becomes the text "-1".
            return -1;
        }

        /// <summary>
        /// Reverse lookup covering only the default-mode ids of ten editions. Any other id,
        /// including every Lan and Web id, gives None.
        /// </summary>
        [DebuggerStepThrough]
        public static AppType GetAppTypeFromProductId(int productId)
        {
            if (productId == C.ShareIt.ShareIt_Basic) return AppType.Basic;
            if (productId == C.ShareIt.ShareIt_Keyboard) return AppType.Keyboard;
            if (productId == C.ShareIt.ShareIt_ZALTATRO) return AppType.ZALTATRO;
            if (productId == C.ShareIt.ShareIt_Lite) return AppType.Lite;
            if (productId == C.ShareIt.ShareIt_Mail) return AppType.Mail;
            if (productId == C.ShareIt.ShareIt_Professional) return AppType.Professional;
            if (productId == C.ShareIt.ShareIt_Player) return AppType.Player;
            if (productId == C.ShareIt.ShareIt_WatchDog) return AppType.WatchDog;
            if (productId == C.ShareIt.ShareIt_ScreenSaver) return AppType.ScreenSaver;
            if (productId == C.ShareIt.ShareIt_Informer) return AppType.Informer;
            return AppType.None;
        }
        /// <summary>
        /// The executable name of any edition, built from GetName and placed in the bin folder.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetAppExeFileName(AppType appType)
        {
            return Folders.GetBinFilePath(string.Format(AppProps.AppExeFileName_291, GetName(appType)));
        }
        /// <summary>
        /// Fills the login key pattern with the edition's GUID.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetAppLoginRegistryKey(AppType appType)
        {
            return string.Format(C.Registry.AppLoginKey, GetAppGUID(appType));
        }
        /// <summary>
        /// Invokes an empty delegate synchronously at Background priority, so dispatcher work
        /// queued at higher priorities runs before this call returns.
        /// </summary>
        [DebuggerStepThrough]
        public static void DoEvents()
        {
            try
            {
                // With no WPF application object the call does nothing; a dispatcher error is
                // reported, not thrown.
                if (Application.Current != null)
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }
        }

        /// <summary>
        /// The purchase address is opened by the shell in the default browser.
        /// </summary>
        [DebuggerStepThrough]
        public static void BuyApp()
        {
            Process.Start(App.ShareItUrl);
        }

        /// <summary>
        /// The mailto address built from the support pattern is opened by the shell in the default
        /// mail client.
        /// </summary>
        [DebuggerStepThrough]
        public static void SupportApp()
        {
            Process proc = new Process() { StartInfo = new ProcessStartInfo(string.Format(AppProps.SupportAppMailTo_294, C.App.SupportEmail)) { UseShellExecute = true } };

            proc.Start();
        }

        /// <summary>
        /// Runs the update program and blocks the calling thread until it exits; if the program is
        /// absent, nothing happens.
        /// </summary>
        [DebuggerStepThrough]
        public static void CheckForUpdates()
        {
            // The existence check makes a missing updater a silent no-op instead of a start
            // failure.
            if (!IO.FileExists(App.UpdateExeFilePath)) return;

            Process proc = new Process();
            proc.StartInfo.FileName = App.UpdateExeFilePath;
            // The language goes in twice, as the enum name and in lower case; both are placed into
            // the language argument pattern.
            string s = string.Format(AppProps.UpdateSetupCurrentLang, App.ConfigLang, App.ConfigLang.ToString().ToLower());
            proc.StartInfo.Arguments = string.Format(AppProps.UpdateSetupArgInLang, s, Folders.Root);

            proc.Start();
            // The caller gets control back only after the updater process has exited.
            proc.WaitForExit();
        }

        /// <summary>
        /// Opens the help address built from the configurator language and the edition.
        /// </summary>
        [DebuggerStepThrough]
        public static void ShowHelp()
        {
            Process.Start(HelpUrl);
        }

        /// <summary>
        /// Returns what the registration dialog reports, with owner as its parent window.
        /// </summary>
        [DebuggerStepThrough]
        public static bool RegisterApp(Window owner)
        {
            return RegisterAppDialog.Execute(owner);
        }

        /// <summary>
        /// Maps a stored address to a usable one: blank becomes the blank page, the app and user
        /// prefixes become paths under the root and user folders with forward slashes, and anything
        /// else is returned unchanged.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return AppProps.AboutBlank;
            // The prefix test ignores case, using the invariant culture.
            if (url.StartsWith(AppProps.AboutAppPrefix, true, System.Globalization.CultureInfo.InvariantCulture))
            {
                return Path.Combine(Folders.Root, url.Replace(AppProps.AboutAppPrefix, "")).Replace(AppProps.BackSlash, AppProps.Slash);
            }
            if (url.StartsWith(AppProps.AboutUserPrefix, true, System.Globalization.CultureInfo.InvariantCulture))
            {
                return Path.Combine(Folders.User, url.Replace(AppProps.AboutUserPrefix, "")).Replace(AppProps.BackSlash, AppProps.Slash);
            }
            return url;
        }
        /// <summary>
        /// Turns an absolute path under the root folder into the app-prefixed form that
        /// GetAbsoluteFilePath reverses; other paths are returned as they are.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetAppFilePath(string filePath)
        {
            if (LorroTra.X.String.IsEmpty(filePath)) return null;

            // The path is trimmed before comparing, so leading spaces do not defeat the root
            // match.
            if (filePath.Trim().StartsWith(Folders.Root, true, System.Globalization.CultureInfo.InvariantCulture))
            {
                // The whole remainder is lowercased. With a root of C:\K, the input
                // C:\K\Media\a.png becomes media\a.png once the leading separator is stripped on
                // the next line, and then gets the app prefix.
                string s = filePath.Trim().ToLower().Replace(Folders.Root.ToLower(), "");
                while (s.StartsWith(AppProps.Slash) || s.StartsWith(AppProps.BackSlash)) s = s.Substring(1);
                return AppProps.AboutAppPrefix + s;
            }
            return filePath;
        }
        /// <summary>
        /// Resolves app- and user-prefixed paths to absolute paths with forward slashes; empty
        /// input gives null, and any other path is returned unchanged.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetAbsoluteFilePath(string filePath)
        {
            if (LorroTra.X.String.IsEmpty(filePath)) return null;

            if (filePath.Trim().StartsWith(AppProps.AboutAppPrefix, true, System.Globalization.CultureInfo.InvariantCulture))
            {
                return Path.Combine(Folders.Root, filePath.Trim().Replace(AppProps.AboutAppPrefix, "")).Replace(AppProps.BackSlash, AppProps.Slash);
            }
            if (filePath.Trim().StartsWith(AppProps.AboutUserPrefix, true, System.Globalization.CultureInfo.InvariantCulture))
            {
                return Path.Combine(Folders.User, filePath.Trim().Replace(AppProps.AboutUserPrefix, "")).Replace(AppProps.BackSlash, AppProps.Slash);
            }
            return filePath;
        }

        /// <summary>
        /// A path counts as a user file if it carries the user prefix, or if its absolute form lies
        /// under the user folder.
        /// </summary>
        [DebuggerStepThrough]
        public static bool IsUserFilePath(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            // The prefix check is made on the trimmed, lowercased path.
            if (filePath.Trim().ToLower().StartsWith(AppProps.AboutUserPrefix)) return true;

            // Both sides are lowercased and use forward slashes, so case and separator style do
            // not matter in the comparison.
            string s = GetAbsoluteFilePath(filePath).Trim().ToLower().Replace(AppProps.BackSlash, AppProps.Slash);
            return s.StartsWith(Folders.User.Trim().ToLower().Replace(AppProps.BackSlash, AppProps.Slash));
        }
        /// <summary>
        /// Shows the About dialog with the main window as owner.
        /// </summary>
        [DebuggerStepThrough]
        public static void ShowAppInfo()
        {
            AboutDialog.Execute(App.MainWindow);
        }

        /// <summary>
        /// Closes the kiosk after a successful login check: the monitor is told to close the
        /// watchdog, then the application shuts down.
        /// </summary>
        [DebuggerStepThrough]
        public static void CloseApp()
        {
            // Set before the login dialog, so code that checks it meanwhile sees a close in
            // progress.
            IsClosed = true;

            bool isFromRunApp = false;
            // A failed or cancelled login clears the flag and leaves the program running
            // unchanged.
            if (!!!AppLogin.LoginFromFile(out isFromRunApp))
            {
                IsClosed = false;
                return;
            }

            // The monitor is told before Shutdown so that it does not treat the exit as a crash.
            RunAppFromWatchDog();

            Application.Current.Shutdown();
        }

        /// <summary>
        /// The same close path as CloseApp, then a system shutdown.
        /// </summary>
        [DebuggerStepThrough]
        public static void ExitWithShutdownSys()
        {
            IsClosed = true;

            bool isFromRunApp = false;
            if (!!!AppLogin.LoginFromFile(out isFromRunApp))
            {
                IsClosed = false;
                return;
            }

            RunAppFromWatchDog();

            // Application.Shutdown returns to its caller, so the system call on the next line
            // still runs.
            Application.Current.Shutdown();

            Sys.ShutDownComputer();
        }

        /// <summary>
        /// The same close path as CloseApp, then a system restart.
        /// </summary>
        [DebuggerStepThrough]
        public static void ExitWithRestartSys()
        {
            IsClosed = true;

            bool isFromRunApp = false;
            if (!!!AppLogin.LoginFromFile(out isFromRunApp))
            {
                IsClosed = false;
                return;
            }

            RunAppFromWatchDog();

            Application.Current.Shutdown();

            Sys.RebootComputer();
        }


        /// <summary>
        /// The same close path as CloseApp, then a log-off.
        /// </summary>
        [DebuggerStepThrough]
        public static void ExitWithLogoff()
        {
            IsClosed = true;

            bool isFromRunApp = false;
            if (!!!AppLogin.LoginFromFile(out isFromRunApp))
            {
                IsClosed = false;
                return;
            }

            RunAppFromWatchDog();

            Application.Current.Shutdown();

            Sys.LogOff();
        }

        /// <summary>
        /// Starts the configurator: launched programs are killed, then either the monitor is asked
        /// to run it or, with no monitor window, this process relaunches itself as a Local
        /// configurator and exits.
        /// </summary>
        [DebuggerStepThrough]
        public static void RunConfigurator()
        {
            // Launched programs are ended before the configurator appears, in the same order Exit
            // uses.
            KillApps();

            RunAppParams.KillApps(true);
            WebExplorerApplication.KillApps(false);

            // The monitor's window title contains this process's Token, so only the monitor
            // started by this process matches.
            string pat = string.Format(C.App.AppMonitorTitlePattern, App.Token);
            IntPtr am_hwnd = Win32Api.FindWindow(null, pat);
            // No monitor window, for example under a debugger or with NoAppMonitor: the
            // configurator starts as a new process carrying the config-from-app flag, which lets
            // Run relaunch the kiosk if its login fails.
            if (am_hwnd == IntPtr.Zero)
            {
                Process proc = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = App.ExeFilePath,
                        Arguments = GetRunArguments(ConfigMode.Local) + string.Format(C.CommandLine.ConfigFromAppPattern, C.CommandLine.ConfigFromApp),
                    }
                };
                proc.Start();

                Application.Current.Shutdown();
                return;
            }

            // The main window handle is passed as the sender in the message.
            SendMessageToAppMonitor(AppMonitorCommands.RunConfigurator, "", App.MainWindow.Handle());
        }

        /// <summary>
        /// Runs the configurator inside this process as a modal dialog, pausing and hiding the
        /// kiosk window meanwhile. It returns whether the configurator was accepted.
        /// </summary>
        [DebuggerStepThrough]
        public static bool RunConfiguratorOld()
        {
            bool isFromRunApp = false;
            if (!!!AppLogin.LoginFromFile(out isFromRunApp)) return false;

            // Set before the dialog so that hot keys are ignored and AppHKL returns the thread
            // layout while it is open; it is cleared on both exits.
            _isKBTestRuning = true;

            // Without an AppWindow instance, such as in a configurator run, nothing is paused or
            // shown.
            if (AppWindow.Instance != null)
            {
                AppWindow.Instance.Pause();
                AppWindow.Instance.Hide();
            }

            if (ConfigMode == ConfigMode.None)
                WatchDog.Stop();

            // Accepted: the kiosk window is initialised again with the new settings; cancelled: it
            // just resumes. Both branches reapply the default skin and restart the watchdog for
            // the kiosk.
            if (ConfigWindow.Execute(App.MainWindow, ConfigMode.Local))
            {
                Logger.Report(AppLoggerEventType.RunConfigurator, null, true);

                // The default skin is reapplied before the window is shown again.
                Skins.SetSkin(Settings.Skins.DefaultSkin, false);

                if (AppWindow.Instance != null)
                {
                    AppWindow.Instance.Init();
                    AppWindow.Instance.UpdateKeyboard();
                    AppWindow.Instance.Show();
                }

                if (ConfigMode == ConfigMode.None)
                    WatchDog.Start();

                // Video playback is allowed again only after an accepted configuration.
                Background.CanPlayVideo = true;

                _isKBTestRuning = false;
                return true;
            }
            else
            {
                // A cancelled configurator is logged as a failed run.
                Logger.Report(AppLoggerEventType.RunConfigurator, null, false);

                Skins.SetSkin(Settings.Skins.DefaultSkin, false);

                if (AppWindow.Instance != null)
                {
                    AppWindow.Instance.Resume();
                    AppWindow.Instance.Show();
                }

                if (ConfigMode == ConfigMode.None)
                    WatchDog.Start();

                _isKBTestRuning = false;
                return false;
            }
        }

        /// <summary>
        /// Saves an image of the main window under a name made of a date-time part and the edition;
        /// with no window it does nothing.
        /// </summary>
        [DebuggerStepThrough]
        private static void TakeScreenCapture()
        {
            if (MainWindow == null) return;

            // The date-time part comes first and the edition follows.
            string fileName = string.Format(AppProps.ScreenCaptureFileName_44, IO.DateTimeFileNamePart, App.Type);
            string filePath = App.Folders.GetScreenCaptureFilePath(fileName);
            LorroTra.X.Imaging.CreateWindowScreenCapture(MainWindow, filePath);
        }

        /// <summary>
        /// A visible on-screen keyboard is hidden before the skin change and shown again
        /// afterwards.
        /// </summary>
        [DebuggerStepThrough]
        private static void SelectPrevSkin()
        {
            // k records whether the keyboard was visible, so only a keyboard that was showing is
            // restored.
            bool k;
            if (MainWindow is AppWindow &&
                (MainWindow as AppWindow).IsKeyboardVisible)
            {
                k = true;
                (MainWindow as AppWindow).HideKeyboard();
            }
            else k = false;

            // SelectNextSkin works the same way but moves in the other direction.
            Skins.SetPrevSkin();

            if (MainWindow is AppWindow) if (k) (MainWindow as AppWindow).ShowKeyboard();

            // The event fires on every call, even when the skin list has only one entry.
            if (SkinChanged != null) SkinChanged(null, null);
        }

        [DebuggerStepThrough]
        private static void SelectNextSkin()
        {
            bool k;
            if (MainWindow is AppWindow &&
                (MainWindow as AppWindow).IsKeyboardVisible)
            {
                k = true;
                (MainWindow as AppWindow).HideKeyboard();
            }
            else k = false;

            Skins.SetNextSkin();

            if (MainWindow is AppWindow) if (k) (MainWindow as AppWindow).ShowKeyboard();

            if (SkinChanged != null) SkinChanged(null, null);
        }

        /// <summary>
        /// Lets the user pick a language, then passes the result through ChangeLanguage's checks.
        /// </summary>
        [DebuggerStepThrough]
        public static void SelectAppLanguage()
        {
            ChangeLanguage(SelectLanguageWindow.Execute(App.MainWindow, App.AppLang));
        }

        /// <summary>
        /// Switches the kiosk language only to a language that the settings contain and that
        /// differs from the current one; every other case is logged as a failed selection.
        /// </summary>
        [DebuggerStepThrough]
        public static void ChangeLanguage(Lang lang)
        {
            // None and common are not real languages; they return without a log entry.
            if (lang == Lang.none || lang == Lang.common) return;

            // Choosing the language already active is logged as a failure and raises no event.
            if (lang != App.AppLang && Settings.Languages.ContainsLanguage(lang))
            {
                Logger.Report(AppLoggerEventType.SelectLanguage, lang.ToString(), true);

                App.AppLang = lang;
            }
            else
            {
                Logger.Report(AppLoggerEventType.SelectLanguage, null, false);
            }
        }

        /// <summary>
        /// Starts a configured program and logs its file name with the result; a null argument is
        /// logged as a failure.
        /// </summary>
        [DebuggerStepThrough]
        public static void RunApp(RunAppParams runAppParams)
        {
            if (runAppParams != null)
            {
                bool res = runAppParams.Execute(true);
                Logger.Report(AppLoggerEventType.RunApp, runAppParams.FileName.Value, res);
            }
            else
            {
                Logger.Report(AppLoggerEventType.RunApp, null, false);
            }
        }

        /// <summary>
        /// Closes the splash window whose handle came on the command line; a handle of zero or less
        /// means there is none.
        /// </summary>
        [DebuggerStepThrough]
        public static void CloseSplashApp()
        {
            // The message is sent only when the command line supplied a positive handle.
            if (CommandLine.SplashHandle > 0)
                Win32Api.SendMessage(CommandLine.SplashHandle, 0x10, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Starts the monitor with the edition, main window handle, executable path, Token and
        /// process id, so it can find and restart this process.
        /// </summary>
        [DebuggerStepThrough]
        private static void RunAppMonitor()
        {
            // The monitor program is looked up in the bin folder.
            Process proc = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = Path.Combine(Folders.Bin, C.Programs.AppMonitor),
                    Arguments = string.Format(AppProps.AppMonitorCommandLine_38,
                         C.CommandLine.AM_AppName, App.Type,
                         C.CommandLine.AM_AppHandle, App.MainWindow.Handle(),
                         C.CommandLine.AM_AppExe, Environment.GetCommandLineArgs()[0],
                         C.CommandLine.AM_AppToken, App.Token,
                         C.CommandLine.AM_AppProcessId, Process.GetCurrentProcess().Id),
                }
            };

            proc.Start();
        }

        /// <summary>
        /// Tells the monitor to close the watchdog before a deliberate exit.
        /// </summary>
        [DebuggerStepThrough]
        private static void RunAppFromWatchDog()
        {
            // With no main window a zero handle is sent as the sender.
            SendMessageToAppMonitor(AppMonitorCommands.CloseWatchDog, null, App.MainWindow == null ? IntPtr.Zero : App.MainWindow.Handle());
        }

        /// <summary>
        /// Starts this program again with the same edition and mode, keeping the config-from-app
        /// flag if it was set, then shuts down.
        /// </summary>
        [DebuggerStepThrough]
        public static void RestartApp()
        {
            Process proc = new Process();
            proc.StartInfo.FileName = App.ExeFilePath;
            proc.StartInfo.Arguments = GetRunArguments(App.ConfigMode);
            // The config-from-app flag is carried over so the restarted process keeps the relaunch
            // behaviour Run applies when its login fails.
            if (CommandLine.ConfigfromApp)
                proc.StartInfo.Arguments += string.Format(C.CommandLine.ConfigFromAppPattern, C.CommandLine.ConfigFromApp);
            proc.Start();

            Application.Current.Shutdown();
        }

        /// <summary>
        /// The command line that starts this one program again as this edition in the given mode.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetRunArguments(ConfigMode configMode)
        {
            // For example, Basic with ConfigMode.Local fills the template with the app type
            // switch, "Basic", the config mode switch and "Local".
            return string.Format(C.RunApps.ArgumentsTemplate, C.CommandLine.AppType, App.Type, C.CommandLine.ConfigMode, configMode);
        }

        /// <summary>
        /// Unlike ExitWithRestartSys, this needs no login and does not shut the application down
        /// first.
        /// </summary>
        [DebuggerStepThrough]
        public static void RebootComputer()
        {
            RunAppFromWatchDog();

            Sys.RebootComputer();
        }

        /// <summary>
        /// Unlike ExitWithShutdownSys, this needs no login and does not shut the application down
        /// first.
        /// </summary>
        [DebuggerStepThrough]
        public static void ShutdownComputer()
        {
            RunAppFromWatchDog();

            Sys.ShutDownComputer();
        }

        /// <summary>
        /// Builds an HTML notice with six rows (product, current time, start time, serial number,
        /// operating system, user) and hands it to Mail.SaveHtmlMail, addressed to the task's
        /// address.
        /// </summary>
        [DebuggerStepThrough]
        public static void SendNotifyMail(AppTask task)
        {
            // A null task, a blank address or an address that fails Mail's check ends the method
            // silently.
            if (task == null) return;
            if (string.IsNullOrWhiteSpace(task.SendNotifyMailParams.EmailAddress)) return;
            if (!!!Mail.IsValideEmailUrl(task.SendNotifyMailParams.EmailAddress)) return;

            // Both the subject and the sender name use App.Title.
            string notifyMailSubject = string.Format(ConfigText(T.App.TaskNotifyMailSubject), Title);
            string notifyMailFromUser = App.Title;
            StringBuilder sb = new StringBuilder();
            sb.Append(T.Template.HtmlIntro);
            sb.Append(string.Format(AppProps.NotifyMailParameterTemplate_175, ConfigText(T.Common.Product), Title));
            sb.Append(string.Format(AppProps.NotifyMailParameterTemplate_175, ConfigText(T.Common.DateTime), DateTime.Now));
            sb.Append(string.Format(AppProps.NotifyMailParameterTemplate_175, ConfigText(T.Common.StartDateTime), InitDate));
            sb.Append(string.Format(AppProps.NotifyMailParameterTemplate_175, ConfigText(T.Common.SerialNumber), License.SerialNumber));
            sb.Append(string.Format(AppProps.NotifyMailParameterTemplate_175, ConfigText(T.Common.OperationSystem), Environment.OSVersion));
            sb.Append(string.Format(AppProps.NotifyMailParameterTemplate_175, ConfigText(T.Common.CurrentUser), Environment.UserName));
            sb.Append(T.Template.HtmlOutro);

            // The SMTP server address comes from the current mail settings.
            Mail.SaveHtmlMail(task.SendNotifyMailParams.EmailAddress,
                notifyMailFromUser,
                Settings.Mail.SMTPServer.Address,
                notifyMailSubject,
                sb.ToString());
        }

        /// <summary>
        /// Sends a command and text to the monitor window as WM_COPYDATA, with the command number
        /// in dwData and the text as UTF-16.
        /// </summary>
        [DebuggerStepThrough]
        public static void SendMessageToAppMonitor(AppMonitorCommands command, string text, IntPtr hwndSender)
        {
            if (command == AppMonitorCommands.None)
            {
                return;
            }
            try
            {
                // The window is found by the title pattern filled with this process's Token.
                string pat = string.Format(C.App.AppMonitorTitlePattern, App.Token);
                IntPtr am_hwnd = Win32Api.FindWindow(null, pat);

                Win32Api.COPYDATASTRUCT data = new Win32Api.COPYDATASTRUCT();

                string s = text == null ? "" : text;
                // StringToHGlobalUni writes UTF-16 with a terminating zero; a null text is sent as
                // an empty string.
                IntPtr p = Marshal.StringToHGlobalUni(s);

                data.dwData = (int)command;
                // The byte count is the number of characters times two and leaves out the
                // terminator; "abc" gives 6.
                data.cbData = s.Length * 2;
                data.lpData = p;

                // The structure is copied to unmanaged memory so that its pointer can travel as
                // the message's lParam.
                IntPtr ptrData = Marshal.AllocHGlobal(Marshal.SizeOf(data));
                Marshal.StructureToPtr(data, ptrData, false);

                // SendMessage waits until the target has processed the message, so both buffers
                // are still valid while the monitor reads them.
                Win32Api.SendMessage(am_hwnd, Win32Api.WM_COPYDATA, hwndSender, ptrData);
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }
        }

        /// <summary>
        /// Handles commands from the monitor; only CloseApp has an effect, logging the close and
        /// shutting down.
        /// </summary>
        [DebuggerStepThrough]
        public static void ReceiveMessageFromAppMonitor(AppMonitorCommands command, string text)
        {
            if (command == AppMonitorCommands.None) return;

            // CloseApp from the monitor skips the login check that the user-started close paths
            // require.
            if (command == AppMonitorCommands.CloseApp)
            {
                Logger.Report(AppLoggerEventType.CloseApp, "", true);
                Application.Current.Shutdown();
                // DoEvents runs pending dispatcher work right after the shutdown request.
                App.DoEvents();
            }
        }

        /// <summary>
        /// Moves to the previous language in the settings list; the setter raises events and
        /// refreshes the window.
        /// </summary>
        [DebuggerStepThrough]
        private static void SelectPrevLanguage()
        {
            Lang lang = Settings.Languages.GetPrevLang(App.AppLang);
            // With a single language the list gives back the current one and nothing happens.
            if (App.AppLang == lang) return;

            App.AppLang = lang;
        }

        [DebuggerStepThrough]
        private static void SelectNextLanguage()
        {
            Lang lang = Settings.Languages.GetNextLang(App.AppLang);
            if (App.AppLang == lang) return;

            App.AppLang = lang;
        }

        /// <summary>
        /// Shows the default module; it does nothing unless the main window is an AppWindow.
        /// </summary>
        [DebuggerStepThrough]
        private static void GoDefault()
        {
            if (MainWindow is AppWindow)
            {
                (MainWindow as AppWindow).ShowDefaultModule();
            }
        }

        /// <summary>
        /// Goes back only when the window reports it can.
        /// </summary>
        [DebuggerStepThrough]
        private static void GoBack()
        {
            if (MainWindow is AppWindow)
            {
                // CanGoBack guards GoBack, so at the first page the key does nothing.
                if ((MainWindow as AppWindow).CanGoBack)
                    (MainWindow as AppWindow).GoBack();
            }
        }

        /// <summary>
        /// Reads the language chosen in the installer from a one-time file in the bin folder,
        /// applies it and deletes the file.
        /// </summary>
        [DebuggerStepThrough]
        private static void ReadLangFromInstaller()
        {
            // The installer file's presence is the only signal; without it the user settings
            // decide alone.
            string filePath = App.GetBinFilePath(C.Files.Installer);
            if (!!!IO.FileExists(filePath)) return;

            try
            {
                // Text that does not name a language becomes none and is ignored, but the file is
                // still deleted below.
                Lang lang = File.ReadAllText(filePath).ToEnum(Lang.none);
                if (lang != Lang.none && lang != Lang.common)
                {
                    // Applied at once, so messages shown before UserSettings.Read in Run already
                    // use it.
                    App.ConfigLang = lang;

                    //save it in the Settings file in case the app is not configurator
                    try
                    {
                        // Saving to user settings makes Run's read on the next step keep this
                        // language. Errors while saving are swallowed, so they do not stop the
                        // file's deletion.
                        App.UserSettings.Read();
                        App.UserSettings.ConfigLanguage = lang;
                        App.UserSettings.Write();
                    }
                    catch
                    {
                    }
                }

                // Deleting the file makes the installer language apply once only; later starts
                // follow the user settings.
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }
        }

        /// <summary>
        /// Maps an edition to its marker name, with Player written as Presentation; None and any
        /// unlisted value give null.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetAppSecureFolder(AppType appType)
        {
            string result = null;
            switch (appType)
            {
                case AppType.Basic: result = C.AppSecFilFol.Basic; break;
                case AppType.Informer: result = C.AppSecFilFol.Informer; break;
                case AppType.Jobs: result = C.AppSecFilFol.Jobs; break;
                case AppType.Keyboard: result = C.AppSecFilFol.Keyboard; break;
                case AppType.ZALTATRO: result = C.AppSecFilFol.ZALTATRO; break;
                case AppType.Lite: result = C.AppSecFilFol.Lite; break;
                case AppType.Mail: result = C.AppSecFilFol.Mail; break;
                case AppType.Player: result = C.AppSecFilFol.Presentation; break;
                case AppType.Professional: result = C.AppSecFilFol.Professional; break;
                case AppType.ScreenSaver: result = C.AppSecFilFol.ScreenSaver; break;
                case AppType.WatchDog: result = C.AppSecFilFol.WatchDog; break;
            }
            return result;
        }

        /// <summary>
        /// Waits up to about 35 seconds for other instances to go away, checking once a second. The
        /// process kind that matches the current mode may have one entry, this process itself; the
        /// other kinds must have none.
        /// </summary>
        [DebuggerStepThrough]
        private static bool IsAppUnique()
        {
            bool unique = true;
            int attempt = 0;
            // At most 35 rounds, with one second of sleep after each failed round.
            while (attempt < 35)
            {
                unique = true;

                Process[] apps = Process.GetProcessesByName(string.Format(AppProps.AppProcessName, Type));
                // For example, a Lan configurator allows no kiosk process, no Local process, one
                // Lan process and no Web process.
                int allowed = ConfigMode != ConfigMode.None ? 0 : 1;
                if (apps.Length > allowed) unique = false;

                if (unique)
                {
                    Process[] localConfigs = Process.GetProcessesByName(string.Format(AppProps.LocalConfigProcessName, Type));
                    // Only a Local configurator may find one process under the local configurator
                    // name.
                    allowed = ConfigMode == ConfigMode.Local ? 1 : 0;
                    if (localConfigs.Length > allowed) unique = false;
                }

                if (unique)
                {
                    Process[] lanConfigs = Process.GetProcessesByName(string.Format(AppProps.LanConfigProcessName, Type));
                    allowed = ConfigMode == ConfigMode.Lan ? 1 : 0;
                    if (lanConfigs.Length > allowed) unique = false;
                }

                if (unique)
                {
                    Process[] webConfigs = Process.GetProcessesByName(string.Format(AppProps.WebConfigProcessName, Type));
                    allowed = ConfigMode == ConfigMode.Web ? 1 : 0;
                    if (webConfigs.Length > allowed) return false;
                }

                if (unique) return true;

                // Retrying gives a process that is just exiting, such as one that has started this
                // one, time to end.
                attempt++;
                Thread.Sleep(1000);
            }
            return unique;
        }

        /// <summary>
        /// Applies settings sent over the LAN: it waits for the received zip, writes its settings
        /// to the settings file and can unpack user files into the root folder. It returns false
        /// without an AppWindow.
        /// </summary>
        [DebuggerStepThrough]
        public static bool UpdateSettingsFromLAN(LanMessage message)
        {
            if (MainWindow == null) return false;

            AppWindow appWindow = MainWindow as AppWindow;
            if (appWindow == null) return false;

            // BoolParam asks for a message bar, with its timeout in IntParam.
            if (message.BoolParam)
            {
                int timeout = message.IntParam;
                // Timeouts of zero or less, or above the maximum, become the default; for example
                // 0 gives the default.
                if (timeout <= 0 || timeout > C.App.MaxMessageBarTimeout) timeout = C.App.DefaultMessageBarTimeout;
                appWindow.ShowMessageBarForUpdateSettings(timeout);
            }
            // The module is hidden whether or not the message bar is shown.
            appWindow.HideModuleForUpdateSettings();

            try
            {
                string filePath = Folders.GetLanUpdateInFilePath(message.MessageId);
                int count = 0;
                // Checks about once a second; after the eleventh failed check, roughly 11 seconds,
                // the missing file is reported and false is returned.
                while (!File.Exists(filePath))
                {
                    count++;
                    Thread.Sleep(1000);
                    if (count > 10)
                    {
                        ReportException(string.Format(AppProps.LanUpdateFileNotFound, filePath));
                        return false;
                    }
                }

                // Settings are taken from the zip and written to the settings file; the in-memory
                // Settings object is not replaced here.
                AppSettings settings = LanConfigMethods.GetAppSettingsFromZip(filePath);
                // Writing the file only means the new settings take effect on the next
                // ReadAppSettings.
                Json.Serialize<AppSettings>(settings, SettingsFilePath);

                // Other entries are unpacked only for the command that includes user files.
                if (message.Command == LanCommand.UpdateSettingsWithUserFiles)
                {
                    using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(filePath))
                    {
                        foreach (Ionic.Zip.ZipEntry entry in zip)
                        {
                            // The message, settings and result entries are skipped, as is any
                            // entry whose path resolves outside the root folder.
                            if (entry.FileName == C.Files.LANConfig.Message ||
                                entry.FileName == C.Files.LANConfig.Settings ||
                                entry.FileName == C.Files.LANConfig.Result ||
                                !IsEntryInsideFolder(Folders.Root, entry.FileName))
                                continue;

                            try
                            {
                                // Existing files are overwritten. A failure on one entry is
                                // reported and the loop goes on with the next.
                                entry.Extract(Folders.Root, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                            }
                            catch (Exception ex)
                            {
                                ReportException(ex);
                            }
                        }
                    }
                }

                // The zip is deleted after it has been applied.
                File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Applies settings sent by the web configurator: it stops the web client, signals the
        /// monitor, decrypts the settings from the message and can download and unpack user files
        /// into the root folder.
        /// </summary>
        [DebuggerStepThrough]
        public static bool UpdateSettingsFromWeb(WebConfigMessage message, WebConfigResult wcResult)
        {
            if (MainWindow == null) return false;

            AppWindow appWindow = MainWindow as AppWindow;
            if (appWindow == null) return false;

            if (message.BoolParam)
            {
                int timeout = message.IntParam;
                if (timeout <= 0 || timeout > C.App.MaxMessageBarTimeout) timeout = C.App.DefaultMessageBarTimeout;
                appWindow.ShowMessageBarForUpdateSettings(timeout);
            }
            appWindow.HideModuleForUpdateSettings();

            // The web client is stopped before settings and files are changed.
            WEBConfigClient.Stop();
            // The monitor is signalled before the update, as in the user close paths.
            RunAppFromWatchDog();

            try
            {
                // Settings arrive in the message as an encrypted string and are decrypted with the
                // web settings password.
                AppSettings settings = Json.SecureDeserializeFromString<AppSettings>(message.StringParam, WebConfigConst.WEB_SETTINGS_PASSWORD);
                Json.Serialize<AppSettings>(settings, SettingsFilePath);

                // Files are fetched only for the user-files command, and only when the message
                // names a blob.
                if (message.Command == WebConfigCommand.UpdateSettingsWithUserFiles && !LorroTra.X.String.IsEmpty(message.Blob))
                {
                    string tempFilePath = Folders.GetTempFilePath(message.Blob);
                    // The blob is downloaded to a temp file; a failed download skips the unpacking
                    // but still returns true.
                    if (WebConfigMethods.GetFilesFromFtpAsKiosk(message.Blob, tempFilePath, wcResult))
                    {
                        // Pauses two seconds after the download before the zip is opened.
                        Thread.Sleep(2000);

                        Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(tempFilePath);
                        foreach (Ionic.Zip.ZipEntry entry in zip)
                        {
                            // The same entry filter as the LAN update: control entries and entries
                            // resolving outside the root are skipped.
                            if (entry.FileName == C.Files.LANConfig.Message ||
                                entry.FileName == C.Files.LANConfig.Settings ||
                                entry.FileName == C.Files.LANConfig.Result ||
                                !IsEntryInsideFolder(Folders.Root, entry.FileName))
                                continue;

                            entry.Extract(Folders.Root, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                            Thread.Sleep(1000);
                        }

                        // A ten-second pause follows the unpacking, before the method returns.
                        Thread.Sleep(10000);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Reports whether an entry name resolves to a path inside folder; any path error counts as
        /// outside.
        /// </summary>
        private static bool IsEntryInsideFolder(string folder, string entryName)
        {
            try
            {
                // A trailing separator is forced, so with a folder of C:\Kiosk the sibling
                // C:\KioskOld\x does not pass the prefix test.
                string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Relative parts resolve here: entry ../x.txt under C:\Kiosk becomes C:\x.txt, and
                // a rooted entry name replaces the folder entirely.
                string target = Path.GetFullPath(Path.Combine(folder, entryName));
                // The comparison ignores case; data/a.png under C:\Kiosk resolves to
                // C:\Kiosk\data\a.png and passes.
                return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Invalid characters or other path errors end up here and the entry is skipped.
                return false;
            }
        }

        /// <summary>
        /// Plays a sound in a dialog owned by the main window, with the given texts and volume.
        /// </summary>
        [DebuggerStepThrough]
        public static void PlaySound(TextDictionary textDictionary, TextDictionary title, double audioVolume)
        {
            PlaySoundWindow.Execute(MainWindow, textDictionary, title, audioVolume);
        }

        /// <summary>
        /// Deletes leftover temp files that match the pattern; a file that cannot be deleted is
        /// reported and the rest are still tried.
        /// </summary>
        [DebuggerStepThrough]
        private static void CleanApp()
        {
            // Directory.GetFiles throws if the temp folder is missing; Run calls this only after
            // Folders.Init has succeeded.
            string[] files = Directory.GetFiles(Folders.Temp, AppProps.TempFilesSearchPattern);
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    ReportException(ex);
                }
            }
        }

        /// <summary>
        /// Receives unhandled exceptions from the UI dispatcher once Run has subscribed it.
        /// </summary>
        [DebuggerStepThrough]
        private static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ReportException(e.Exception);
            // Marking the exception handled keeps the application running after it has been
            // reported.
            e.Handled = true;
        }
    }
}
