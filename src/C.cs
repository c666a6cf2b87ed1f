/*
 * Compiler warning 1591, which is raised for public members that have no XML documentation
 * comment, stays off up to the matching restore after the namespace. The many undocumented public
 * fields below therefore build without warnings.
 */
#pragma warning disable 1591

namespace LorroTra {
    using System;
    
    
    /// <summary>
    /// Holds the program's shared settings as public static fields in nested static classes. For
    /// type initialization a nested class is a separate type, so reading C.UI.MenuButtonMinWidth
    /// runs only UI's static constructor and never C's. That is why each nested class that carries
    /// this license attribute repeats it and validates itself. Exts and RunApps carry no attribute
    /// and have no static constructor, so reading them involves no license check.
    /// </summary>
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
    public static class C {
        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into another method. C declares
        /// no static fields or methods of its own, only nested types, and a static class has no
        /// instances. Ordinary member access therefore does not reach this constructor, and its
        /// only work is the license check.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static C() {
            // LicenseManager.Validate finds the provider named by the type's
            // LicenseProviderAttribute, here Protection.LicenseProvider, and throws
            // LicenseException when no valid license is granted. Inside a static constructor that
            // exception reaches the caller wrapped in TypeInitializationException. The type then
            // stays unusable for the rest of the application domain, and every later access throws
            // again.
            global::System.ComponentModel.LicenseManager.Validate(typeof(C));
        }
        
        /// <summary>
        /// Holds the minimum size of menu buttons as doubles. Both fields read 0 until the static
        /// constructor below assigns them, and that constructor runs before the first access to
        /// either field, so the first read sees 35 unless validation throws.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class UI {
            
            public static double MenuButtonMinWidth;
            
            public static double MenuButtonMinHeight;
            
            /// <summary>
            /// The same sequence appears in almost every nested class: validate the license, call
            /// Protection.Runtime.Initialize, then assign fields in declaration order. The CLR runs
            /// a static constructor once per type and blocks other threads that touch the type
            /// until it finishes, so these assignments need no locking of their own.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static UI() {
                // Validation comes first. When it throws, Protection.Runtime.Initialize and both
                // assignments never run, and neither size ever becomes 35.
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.UI));
                // Every nested class's static constructor calls Protection.Runtime.Initialize
                // again, except the one in Params. It therefore runs once for each such class the
                // program touches, in the order the program first touches them.
                Protection.Runtime.Initialize();
                // Width and height get the same value, so the minimum bounds are 35 by 35. The
                // fields are public and not readonly, so code elsewhere may change either one
                // after this point.
                MenuButtonMinWidth = 35;
                MenuButtonMinHeight = 35;
            }
        }
        
        /// <summary>
        /// Holds the defaults for printing plain text files: a font name taken from
        /// Protection.StringTable and a font size of 10.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Printing {
            
            public static string DefaultTextFileFontName;
            
            /// <summary>
            /// This field is a float, unlike UI's doubles, which is why the constructor assigns the
            /// literal 10F. A double literal would not compile here without a cast.
            /// </summary>
            public static float DefaultTextFileFontSize;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Printing() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Printing));
                Protection.Runtime.Initialize();
                // The font name is not written as a literal. It is whatever
                // Protection.StringTable.Get returns for key 78784, so changing the default font
                // means changing that entry or assigning a literal instead.
                DefaultTextFileFontName = Protection.StringTable.Get(78784);
                DefaultTextFileFontSize = 10F;
            }
        }
        
        /// <summary>
        /// Holds zoom limits and a scroll step as integers.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Awesomium {
            
            /// <summary>
            /// MaxZoom (500) and MinZoom (20) bound the allowed zoom, so the maximum is 25 times
            /// the minimum. The range only makes sense while MinZoom stays below MaxZoom, and
            /// nothing in this class checks that order.
            /// </summary>
            public static int MaxZoom;
            
            public static int MinZoom;
            
            /// <summary>
            /// ScrollOffset is 100. The code states no unit for it or for the two zoom limits.
            /// </summary>
            public static int ScrollOffset;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Awesomium() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Awesomium));
                Protection.Runtime.Initialize();
                MaxZoom = 500;
                MinZoom = 20;
                ScrollOffset = 100;
            }
        }
        
        /// <summary>
        /// Holds three search engine fields, each read from Protection.StringTable. Nothing in this
        /// class chooses among them; a reader picks one by naming its field.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class SearchEngine {
            
            public static string Google;
            
            public static string Yahoo;
            
            public static string Bing;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static SearchEngine() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.SearchEngine));
                Protection.Runtime.Initialize();
                // Keys 78798, 78870 and 78946 are read in declaration order. Each result goes
                // straight into its field with no check for null or empty.
                Google = Protection.StringTable.Get(78798);
                Yahoo = Protection.StringTable.Get(78870);
                Bing = Protection.StringTable.Get(78946);
            }
        }
        
        /// <summary>
        /// Holds the command-line switch names shared by the program and the processes it starts.
        /// Most values come from Protection.StringTable; only ConfigFromAppPattern, AppType and
        /// ConfigMode are literals whose text can be read here.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class CommandLine {
            
            /// <summary>
            /// Like the other fields in C, these are public and not readonly. Only the static
            /// constructor below sets them here, but any code can reassign a switch name after it
            /// has run.
            /// </summary>
            public static string RunnerHandle;
            
            public static string SplashHandle;
            
            public static string NoAppMonitor;
            
            public static string ConfigFromApp;
            
            public static string AppFromConfig;
            
            public static string Shell;
            
            /// <summary>
            /// BlockCAD, WinX, DisableCMD, DisableRegistryTools, DisableTaskMgr and NoDesktop each
            /// have a _Yes field and a _No field, six pairs in all. NoViewOnDrive and DisallowRun
            /// have one field each. Adding another paired option means adding both fields and both
            /// assignments in the constructor.
            /// </summary>
            public static string BlockCAD_Yes;
            
            public static string BlockCAD_No;
            
            public static string WinX_Yes;
            
            public static string WinX_No;
            
            public static string DisableCMD_Yes;
            
            public static string DisableCMD_No;
            
            public static string DisableRegistryTools_Yes;
            
            public static string DisableRegistryTools_No;
            
            public static string DisableTaskMgr_Yes;
            
            public static string DisableTaskMgr_No;
            
            public static string NoDesktop_Yes;
            
            public static string NoDesktop_No;
            
            public static string NoViewOnDrive;
            
            public static string DisallowRun;
            
            /// <summary>
            /// The five AM_ fields share a prefix and are assigned together, from keys 79440
            /// through 79524 in ascending order.
            /// </summary>
            public static string AM_AppName;
            
            public static string AM_AppHandle;
            
            public static string AM_AppExe;
            
            public static string AM_AppToken;
            
            public static string AM_AppProcessId;
            
            /// <summary>
            /// This is a composite format with one placeholder. For example,
            /// string.Format(ConfigFromAppPattern, "X") gives "/X=true": the switch name fills {0},
            /// and the value is always the text true.
            /// </summary>
            public static string ConfigFromAppPattern;
            
            /// <summary>
            /// The edition (AppType) and the mode (ConfigMode) the one program runs as; App.Run
            /// reads them and takes its start's own when they are absent.
            /// </summary>
            public static string AppType;
            
            /// <summary>
            /// Its value equals its field name, as AppType's does.
            /// </summary>
            public static string ConfigMode;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static CommandLine() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.CommandLine));
                Protection.Runtime.Initialize();
                // The switch names from RunnerHandle through AM_AppProcessId are read one by one,
                // with keys rising from 79014 to 79524. Each field holds whatever
                // Protection.StringTable.Get returns for its key.
                RunnerHandle = Protection.StringTable.Get(79014);
                SplashHandle = Protection.StringTable.Get(79044);
                NoAppMonitor = Protection.StringTable.Get(79074);
                ConfigFromApp = Protection.StringTable.Get(79104);
                AppFromConfig = Protection.StringTable.Get(79134);
                Shell = Protection.StringTable.Get(79164);
                BlockCAD_Yes = Protection.StringTable.Get(79178);
                BlockCAD_No = Protection.StringTable.Get(79198);
                WinX_Yes = Protection.StringTable.Get(79216);
                WinX_No = Protection.StringTable.Get(79236);
                DisableCMD_Yes = Protection.StringTable.Get(79254);
                DisableCMD_No = Protection.StringTable.Get(79274);
                DisableRegistryTools_Yes = Protection.StringTable.Get(79292);
                DisableRegistryTools_No = Protection.StringTable.Get(79310);
                DisableTaskMgr_Yes = Protection.StringTable.Get(79326);
                DisableTaskMgr_No = Protection.StringTable.Get(79344);
                NoDesktop_Yes = Protection.StringTable.Get(79360);
                NoDesktop_No = Protection.StringTable.Get(79376);
                NoViewOnDrive = Protection.StringTable.Get(79390);
                DisallowRun = Protection.StringTable.Get(79416);
                AM_AppName = Protection.StringTable.Get(79440);
                AM_AppHandle = Protection.StringTable.Get(79460);
                AM_AppExe = Protection.StringTable.Get(79484);
                AM_AppToken = Protection.StringTable.Get(79502);
                AM_AppProcessId = Protection.StringTable.Get(79524);
                // The three literals are assigned last, after every table read. They are set only
                // if all the earlier Get calls return normally.
                ConfigFromAppPattern = "/{0}=true";
                AppType = "AppType";
                ConfigMode = "ConfigMode";
            }
        }
        
        /// <summary>
        /// Holds names the program uses with the registry: AppKey, five Value_ names and
        /// AppLoginKey, all read from Protection.StringTable.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Registry {
            
            public static string AppKey;
            
            public static string Value_KeyboardLocation;
            
            public static string Value_KeyboardDropBoxLocation;
            
            public static string Value_Login_Params;
            
            public static string Value_Config_Language;
            
            public static string Value_WebConfigSettings;
            
            public static string AppLoginKey;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Registry() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Registry));
                Protection.Runtime.Initialize();
                // Seven reads run in sequence. An exception from any one of them makes C.Registry
                // unusable as a whole, because every later access to the type rethrows
                // TypeInitializationException.
                AppKey = Protection.StringTable.Get(79554);
                Value_KeyboardLocation = Protection.StringTable.Get(79600);
                Value_KeyboardDropBoxLocation = Protection.StringTable.Get(79618);
                Value_Login_Params = Protection.StringTable.Get(79640);
                Value_Config_Language = Protection.StringTable.Get(79656);
                Value_WebConfigSettings = Protection.StringTable.Get(79670);
                AppLoginKey = Protection.StringTable.Get(79680);
            }
        }
        
        /// <summary>
        /// File extensions the configuration's file dialogs offer.
        /// </summary>
        public static class Exts {
            
            /// <summary>
            /// As a const, "ini" is copied by the compiler into each place that reads C.Exts.INI. A
            /// change takes effect only in code recompiled against the new value. Reading it runs
            /// no static constructor and no license check.
            /// </summary>
            public const string INI = "ini";
        }
        
        /// <summary>
        /// Holds file names: Login, Installer and TempPdfToPrinting come from
        /// Protection.StringTable, and WebSkyConfigSuffix is a literal. The nested LANConfig class
        /// groups the names for the LAN configuration.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Files {
            
            public static string Login;
            
            public static string Installer;
            
            public static string TempPdfToPrinting;
            
            /// <summary>
            /// The literal "_WebConfig" pairs with LANConfig.Suffix, "_LanConfig". Both start with
            /// an underscore and match the endings of the _WebConfig and _LanConfig field names in
            /// C.App.InstallersGUID and C.ShareIt.
            /// </summary>
            public static string WebSkyConfigSuffix;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Files() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Files));
                Protection.Runtime.Initialize();
                Login = Protection.StringTable.Get(79782);
                Installer = Protection.StringTable.Get(79858);
                TempPdfToPrinting = Protection.StringTable.Get(79888);
                // The suffix is a literal assigned after the three table reads, so it is set only
                // when those reads succeed.
                WebSkyConfigSuffix = "_WebConfig";
            }
            
            /// <summary>
            /// LANConfig is a separate type. Reading C.Files.LANConfig.Suffix runs only this
            /// class's static constructor and license check, not C.Files's. Likewise, reading
            /// C.Files.Login does not initialize LANConfig.
            /// </summary>
            [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
            public static class LANConfig {
                
                public static string Message;
                
                public static string Settings;
                
                public static string Result;
                
                /// <summary>
                /// Suffix is a literal like its outer counterpart. Message, Settings and Result
                /// come from keys 79924, 79952 and 79982.
                /// </summary>
                public static string Suffix;
                
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                static LANConfig() {
                    global::System.ComponentModel.LicenseManager.Validate(typeof(C.Files.LANConfig));
                    Protection.Runtime.Initialize();
                    Message = Protection.StringTable.Get(79924);
                    Settings = Protection.StringTable.Get(79952);
                    Result = Protection.StringTable.Get(79982);
                    Suffix = "_LanConfig";
                }
            }
        }
        
        /// <summary>
        /// Holds five string fields read from Protection.StringTable: Login, SMTPServer, AppDB,
        /// WebConfigSettings and Ping. The keys run from 80008 to 80312 in steps of 76, in
        /// declaration order.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class A1 {
            
            public static string Login;
            
            public static string SMTPServer;
            
            public static string AppDB;
            
            public static string WebConfigSettings;
            
            public static string Ping;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static A1() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.A1));
                Protection.Runtime.Initialize();
                // Each assignment depends on the one before it completing. If the read for
                // SMTPServer throws, AppDB, WebConfigSettings and Ping are never set, and the
                // class becomes unusable.
                Login = Protection.StringTable.Get(80008);
                SMTPServer = Protection.StringTable.Get(80084);
                AppDB = Protection.StringTable.Get(80160);
                WebConfigSettings = Protection.StringTable.Get(80236);
                Ping = Protection.StringTable.Get(80312);
            }
        }
        
        /// <summary>
        /// Holds three string fields, WelroFen, WelroFenDemo and WebConfigClientClass, each read
        /// from Protection.StringTable.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class WebConfigServers {
            
            public static string WelroFen;
            
            public static string WelroFenDemo;
            
            public static string WebConfigClientClass;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static WebConfigServers() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.WebConfigServers));
                Protection.Runtime.Initialize();
                // The keys are 80388, 80482 and 80584. No fallback is chosen here when a value
                // comes back empty.
                WelroFen = Protection.StringTable.Get(80388);
                WelroFenDemo = Protection.StringTable.Get(80482);
                WebConfigClientClass = Protection.StringTable.Get(80584);
            }
        }
        
        /// <summary>
        /// Holds four string fields, Help, Buy, Publisher and Support, read from
        /// Protection.StringTable.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class WebSites {
            
            public static string Help;
            
            public static string Buy;
            
            public static string Publisher;
            
            public static string Support;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static WebSites() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.WebSites));
                Protection.Runtime.Initialize();
                Help = Protection.StringTable.Get(80628);
                Buy = Protection.StringTable.Get(80746);
                // Publisher and Support are both read with key 80876, so they hold the same text
                // as long as Get returns equal strings for equal keys. Giving Support its own text
                // needs a different key.
                Publisher = Protection.StringTable.Get(80876);
                Support = Protection.StringTable.Get(80876);
            }
        }
        
        /// <summary>
        /// Holds product-wide values. Most texts come from Protection.StringTable; NotLicensed is a
        /// literal, the two default languages are enum values, and the timeouts, attempt limit and
        /// upgrade period are integer literals. The nested GUID and InstallersGUID classes hold
        /// per-edition identifiers.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class App {
            
            public static string Publisher;
            
            public static string Version;
            
            public static string TitleTemplate;
            
            public static string DefaultSkin;
            
            public static string SupportEmail;
            
            /// <summary>
            /// NotLicensed is the only string field in this class assigned a literal, a single
            /// hyphen.
            /// </summary>
            public static string NotLicensed;
            
            public static string LoginFileName;
            
            public static string DefaultLoginPassword;
            
            public static string LoginSeparator;
            
            /// <summary>
            /// DefaultAppLang and DefaultConfigLang are both Lang.en. Because they are separate
            /// fields, the program and its configuration can default to different languages by
            /// changing just one.
            /// </summary>
            public static Lang DefaultAppLang;
            
            public static Lang DefaultConfigLang;
            
            public static string JobsTitle;
            
            public static string ZALTATROTitle;
            
            public static string AppFamilyName;
            
            public static string DefaultContrastSkin;
            
            /// <summary>
            /// DefaultMessageBarTimeout (15) lies below MaxMessageBarTimeout (60). This class keeps
            /// that order only through the literals it assigns.
            /// </summary>
            public static int DefaultMessageBarTimeout;
            
            public static int MaxMessageBarTimeout;
            
            public static int MaxWebConfigLoginAttempts;
            
            public static string LANPrefix;
            
            public static string WEBPrefix;
            
            /// <summary>
            /// UpgradeMonths is 12 and MaxWebConfigLoginAttempts is 3. Both are plain integer
            /// literals.
            /// </summary>
            public static int UpgradeMonths;
            
            public static string AppMonitorTitlePattern;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static App() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.App));
                Protection.Runtime.Initialize();
                // Table reads and literals are interleaved in declaration order. A Get call that
                // throws stops every later assignment, including literals such as NotLicensed, the
                // languages and the numeric limits, and leaves C.App unusable.
                Publisher = Protection.StringTable.Get(80922);
                Version = Protection.StringTable.Get(80942);
                TitleTemplate = Protection.StringTable.Get(80952);
                DefaultSkin = Protection.StringTable.Get(80982);
                SupportEmail = Protection.StringTable.Get(81000);
                NotLicensed = "-";
                // This reads key 79782, the same key as C.Files.Login, so the two fields hold the
                // same name while Get returns equal strings for equal keys. Reading it here runs
                // C.App's static constructor, not C.Files's.
                LoginFileName = Protection.StringTable.Get(79782);
                DefaultLoginPassword = Protection.StringTable.Get(81048);
                LoginSeparator = Protection.StringTable.Get(81070);
                // Enum assignments cannot fail, but they still run only after the table reads
                // above them have succeeded.
                DefaultAppLang = Lang.en;
                DefaultConfigLang = Lang.en;
                JobsTitle = Protection.StringTable.Get(81092);
                ZALTATROTitle = Protection.StringTable.Get(81120);
                AppFamilyName = Protection.StringTable.Get(81150);
                DefaultContrastSkin = Protection.StringTable.Get(81172);
                DefaultMessageBarTimeout = 15;
                MaxMessageBarTimeout = 60;
                MaxWebConfigLoginAttempts = 3;
                // LANPrefix and WEBPrefix come from keys 81218 and 81230.
                LANPrefix = Protection.StringTable.Get(81218);
                WEBPrefix = Protection.StringTable.Get(81230);
                UpgradeMonths = 12;
                AppMonitorTitlePattern = Protection.StringTable.Get(81242);
            }
            
            /// <summary>
            /// Holds one identifier per edition: Basic, Lite, Mail, Keyboard, Professional,
            /// ZALTATRO, Presentation, WatchDog, ScreenSaver, Informer and Jobs. The same eleven
            /// names appear in the same order in InstallersGUID and C.AppSecFilFol, so adding an
            /// edition means adding a field to each list.
            /// </summary>
            [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
            public static class GUID {
                
                public static string Basic;
                
                public static string Lite;
                
                public static string Mail;
                
                public static string Keyboard;
                
                public static string Professional;
                
                public static string ZALTATRO;
                
                public static string Presentation;
                
                public static string WatchDog;
                
                public static string ScreenSaver;
                
                public static string Informer;
                
                public static string Jobs;
                
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                static GUID() {
                    // This class is nested inside C.App but is validated on its own. Reading
                    // C.App.GUID.Basic runs this constructor and not C.App's.
                    global::System.ComponentModel.LicenseManager.Validate(typeof(C.App.GUID));
                    Protection.Runtime.Initialize();
                    Basic = Protection.StringTable.Get(81290);
                    Lite = Protection.StringTable.Get(81366);
                    Mail = Protection.StringTable.Get(81442);
                    Keyboard = Protection.StringTable.Get(81518);
                    Professional = Protection.StringTable.Get(81594);
                    ZALTATRO = Protection.StringTable.Get(81670);
                    Presentation = Protection.StringTable.Get(81746);
                    WatchDog = Protection.StringTable.Get(81822);
                    ScreenSaver = Protection.StringTable.Get(81898);
                    Informer = Protection.StringTable.Get(81974);
                    Jobs = Protection.StringTable.Get(82050);
                }
            }
            
            /// <summary>
            /// Holds 33 fields, three per edition: a plain one, a _LanConfig one and a _WebConfig
            /// one. Their keys run from 82126 to 84686 in steps of 80, in declaration order.
            /// </summary>
            [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
            public static class InstallersGUID {
                
                public static string Basic;
                
                public static string Lite;
                
                public static string Mail;
                
                public static string Keyboard;
                
                public static string Professional;
                
                public static string ZALTATRO;
                
                public static string Presentation;
                
                public static string WatchDog;
                
                public static string ScreenSaver;
                
                public static string Informer;
                
                public static string Jobs;
                
                /// <summary>
                /// The _LanConfig block lists the eleven editions in the same order as the plain
                /// block above it.
                /// </summary>
                public static string Basic_LanConfig;
                
                public static string Lite_LanConfig;
                
                public static string Mail_LanConfig;
                
                public static string Keyboard_LanConfig;
                
                public static string Professional_LanConfig;
                
                public static string ZALTATRO_LanConfig;
                
                public static string Presentation_LanConfig;
                
                public static string WatchDog_LanConfig;
                
                public static string ScreenSaver_LanConfig;
                
                public static string Informer_LanConfig;
                
                public static string Jobs_LanConfig;
                
                /// <summary>
                /// The _WebConfig block follows the same edition order, so the plain, _LanConfig
                /// and _WebConfig entries for an edition sit at the same position in each block.
                /// </summary>
                public static string Basic_WebConfig;
                
                public static string Lite_WebConfig;
                
                public static string Mail_WebConfig;
                
                public static string Keyboard_WebConfig;
                
                public static string Professional_WebConfig;
                
                public static string ZALTATRO_WebConfig;
                
                public static string Presentation_WebConfig;
                
                public static string WatchDog_WebConfig;
                
                public static string ScreenSaver_WebConfig;
                
                public static string Informer_WebConfig;
                
                public static string Jobs_WebConfig;
                
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                static InstallersGUID() {
                    // The 33 Get calls run one after another. An exception from any of them makes
                    // the whole class unusable, not just the fields after it, because each later
                    // access rethrows TypeInitializationException.
                    global::System.ComponentModel.LicenseManager.Validate(typeof(C.App.InstallersGUID));
                    Protection.Runtime.Initialize();
                    Basic = Protection.StringTable.Get(82126);
                    Lite = Protection.StringTable.Get(82206);
                    Mail = Protection.StringTable.Get(82286);
                    Keyboard = Protection.StringTable.Get(82366);
                    Professional = Protection.StringTable.Get(82446);
                    ZALTATRO = Protection.StringTable.Get(82526);
                    Presentation = Protection.StringTable.Get(82606);
                    WatchDog = Protection.StringTable.Get(82686);
                    ScreenSaver = Protection.StringTable.Get(82766);
                    Informer = Protection.StringTable.Get(82846);
                    Jobs = Protection.StringTable.Get(82926);
                    Basic_LanConfig = Protection.StringTable.Get(83006);
                    Lite_LanConfig = Protection.StringTable.Get(83086);
                    Mail_LanConfig = Protection.StringTable.Get(83166);
                    Keyboard_LanConfig = Protection.StringTable.Get(83246);
                    Professional_LanConfig = Protection.StringTable.Get(83326);
                    ZALTATRO_LanConfig = Protection.StringTable.Get(83406);
                    Presentation_LanConfig = Protection.StringTable.Get(83486);
                    WatchDog_LanConfig = Protection.StringTable.Get(83566);
                    ScreenSaver_LanConfig = Protection.StringTable.Get(83646);
                    Informer_LanConfig = Protection.StringTable.Get(83726);
                    Jobs_LanConfig = Protection.StringTable.Get(83806);
                    Basic_WebConfig = Protection.StringTable.Get(83886);
                    Lite_WebConfig = Protection.StringTable.Get(83966);
                    Mail_WebConfig = Protection.StringTable.Get(84046);
                    Keyboard_WebConfig = Protection.StringTable.Get(84126);
                    Professional_WebConfig = Protection.StringTable.Get(84206);
                    ZALTATRO_WebConfig = Protection.StringTable.Get(84286);
                    Presentation_WebConfig = Protection.StringTable.Get(84366);
                    WatchDog_WebConfig = Protection.StringTable.Get(84446);
                    ScreenSaver_WebConfig = Protection.StringTable.Get(84526);
                    Informer_WebConfig = Protection.StringTable.Get(84606);
                    Jobs_WebConfig = Protection.StringTable.Get(84686);
                }
            }
        }
        
        /// <summary>
        /// Holds fourteen folder names, each read from Protection.StringTable.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Folders {
            
            public static string Settings;
            
            public static string Data;
            
            public static string Updates;
            
            public static string LanUpdatesIn;
            
            public static string LanUpdatesOut;
            
            public static string Mails;
            
            public static string TempPrinting;
            
            public static string ScreenCaptures;
            
            public static string Temp;
            
            public static string User;
            
            public static string Videos;
            
            public static string Images;
            
            public static string Docs;
            
            public static string Login;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Folders() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Folders));
                Protection.Runtime.Initialize();
                Settings = Protection.StringTable.Get(84766);
                Data = Protection.StringTable.Get(84786);
                Updates = Protection.StringTable.Get(84798);
                LanUpdatesIn = Protection.StringTable.Get(84816);
                LanUpdatesOut = Protection.StringTable.Get(84848);
                Mails = Protection.StringTable.Get(84882);
                TempPrinting = Protection.StringTable.Get(84906);
                ScreenCaptures = Protection.StringTable.Get(84932);
                Temp = Protection.StringTable.Get(84974);
                // User reads key 11822, far outside the range from 84766 to 85060 that its
                // neighbours use. The other thirteen keys rise in declaration order.
                User = Protection.StringTable.Get(11822);
                Videos = Protection.StringTable.Get(84986);
                Images = Protection.StringTable.Get(85012);
                Docs = Protection.StringTable.Get(85038);
                Login = Protection.StringTable.Get(85060);
            }
        }
        
        /// <summary>
        /// One program runs every edition and mode: the kiosk and its configurator start it again
        /// with these switches, {0}/{2} the names C.CommandLine.AppType/ConfigMode, {1}/{3} the values.
        /// </summary>
        public static class RunApps {
            
            /// <summary>
            /// For example, string.Format(ArgumentsTemplate, C.CommandLine.AppType, "Basic",
            /// C.CommandLine.ConfigMode, "Lan") gives "/AppType=Basic /ConfigMode=Lan ". The
            /// trailing space leaves room for more switches to be appended. This field uses an
            /// initializer, and the class has no static constructor or license check. Reading the
            /// two C.CommandLine names, however, does run that class's validation.
            /// </summary>
            public static string ArgumentsTemplate = "/{0}={1} /{2}={3} ";
        }
        
        /// <summary>
        /// Holds three program names read from Protection.StringTable. Utilsx86 and Utilsx64 are
        /// separate fields, and nothing in this class chooses between them.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Programs {
            
            public static string Utilsx86;
            
            public static string Utilsx64;
            
            /// <summary>
            /// AppMonitor reads key 85232 and is assigned last.
            /// </summary>
            public static string AppMonitor;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Programs() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Programs));
                Protection.Runtime.Initialize();
                Utilsx86 = Protection.StringTable.Get(85136);
                Utilsx64 = Protection.StringTable.Get(85184);
                AppMonitor = Protection.StringTable.Get(85232);
            }
        }
        
        /// <summary>
        /// Holds 31 integer product ids, together with GetProductId, which maps an edition and a
        /// configuration mode to one of them.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class ShareIt {
            
            /// <summary>
            /// ShareIt_Keyboard is the only edition with a single id. The other ten editions each
            /// have a plain field, a _LanConfig field and a _WebConfig field.
            /// </summary>
            public static int ShareIt_Keyboard;
            
            public static int ShareIt_Professional;
            
            public static int ShareIt_Professional_LanConfig;
            
            public static int ShareIt_Professional_WebConfig;
            
            public static int ShareIt_Informer;
            
            public static int ShareIt_Informer_LanConfig;
            
            public static int ShareIt_Informer_WebConfig;
            
            public static int ShareIt_Basic;
            
            public static int ShareIt_Basic_LanConfig;
            
            public static int ShareIt_Basic_WebConfig;
            
            public static int ShareIt_Lite;
            
            public static int ShareIt_Lite_LanConfig;
            
            public static int ShareIt_Lite_WebConfig;
            
            public static int ShareIt_Mail;
            
            public static int ShareIt_Mail_LanConfig;
            
            public static int ShareIt_Mail_WebConfig;
            
            public static int ShareIt_Player;
            
            public static int ShareIt_Player_LanConfig;
            
            public static int ShareIt_Player_WebConfig;
            
            public static int ShareIt_ZALTATRO;
            
            public static int ShareIt_ZALTATRO_LanConfig;
            
            public static int ShareIt_ZALTATRO_WebConfig;
            
            public static int ShareIt_Jobs;
            
            public static int ShareIt_Jobs_LanConfig;
            
            public static int ShareIt_Jobs_WebConfig;
            
            public static int ShareIt_WatchDog;
            
            public static int ShareIt_WatchDog_LanConfig;
            
            public static int ShareIt_WatchDog_WebConfig;
            
            public static int ShareIt_ScreenSaver;
            
            public static int ShareIt_ScreenSaver_LanConfig;
            
            public static int ShareIt_ScreenSaver_WebConfig;
            
            /// <summary>
            /// The method tests app_type first and then config_mode, and returns the matching
            /// field. For example, (AppType.Basic, ConfigMode.Lan) returns 300628034. As a static
            /// method it runs the static constructor first if the class is not yet initialized, so
            /// it either returns the assigned ids or throws TypeInitializationException when
            /// validation fails.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static int GetProductId(AppType app_type, ConfigMode config_mode) {
                // Each edition branch tests Lan, then Web, and otherwise returns the plain id. Any
                // config_mode other than those two therefore gets the plain field; for example,
                // Professional with such a mode returns 300626533.
                if ((app_type == AppType.Basic)) {
                    if ((config_mode == ConfigMode.Lan)) {
                        return LorroTra.C.ShareIt.ShareIt_Basic_LanConfig;
                    }
                    else {
                        if ((config_mode == ConfigMode.Web)) {
                            return LorroTra.C.ShareIt.ShareIt_Basic_WebConfig;
                        }
                        else {
                            return LorroTra.C.ShareIt.ShareIt_Basic;
                        }
                    }
                }
                else {
                    if ((app_type == AppType.Informer)) {
                        if ((config_mode == ConfigMode.Lan)) {
                            return LorroTra.C.ShareIt.ShareIt_Informer_LanConfig;
                        }
                        else {
                            if ((config_mode == ConfigMode.Web)) {
                                return LorroTra.C.ShareIt.ShareIt_Informer_WebConfig;
                            }
                            else {
                                return LorroTra.C.ShareIt.ShareIt_Informer;
                            }
                        }
                    }
                    else {
                        // Keyboard ignores config_mode: (Keyboard, ConfigMode.Web) returns
                        // 300590400, the same as every other mode.
                        if ((app_type == AppType.Keyboard)) {
                            return LorroTra.C.ShareIt.ShareIt_Keyboard;
                        }
                        else {
                            if ((app_type == AppType.ZALTATRO)) {
                                if ((config_mode == ConfigMode.Lan)) {
                                    return LorroTra.C.ShareIt.ShareIt_ZALTATRO_LanConfig;
                                }
                                else {
                                    if ((config_mode == ConfigMode.Web)) {
                                        return LorroTra.C.ShareIt.ShareIt_ZALTATRO_WebConfig;
                                    }
                                    else {
                                        return LorroTra.C.ShareIt.ShareIt_ZALTATRO;
                                    }
                                }
                            }
                            else {
                                if ((app_type == AppType.Lite)) {
                                    if ((config_mode == ConfigMode.Lan)) {
                                        return LorroTra.C.ShareIt.ShareIt_Lite_LanConfig;
                                    }
                                    else {
                                        if ((config_mode == ConfigMode.Web)) {
                                            return LorroTra.C.ShareIt.ShareIt_Lite_WebConfig;
                                        }
                                        else {
                                            return LorroTra.C.ShareIt.ShareIt_Lite;
                                        }
                                    }
                                }
                                else {
                                    if ((app_type == AppType.Mail)) {
                                        if ((config_mode == ConfigMode.Lan)) {
                                            return LorroTra.C.ShareIt.ShareIt_Mail_LanConfig;
                                        }
                                        else {
                                            if ((config_mode == ConfigMode.Web)) {
                                                return LorroTra.C.ShareIt.ShareIt_Mail_WebConfig;
                                            }
                                            else {
                                                return LorroTra.C.ShareIt.ShareIt_Mail;
                                            }
                                        }
                                    }
                                    else {
                                        if ((app_type == AppType.Player)) {
                                            if ((config_mode == ConfigMode.Lan)) {
                                                return LorroTra.C.ShareIt.ShareIt_Player_LanConfig;
                                            }
                                            else {
                                                if ((config_mode == ConfigMode.Web)) {
                                                    return LorroTra.C.ShareIt.ShareIt_Player_WebConfig;
                                                }
                                                else {
                                                    return LorroTra.C.ShareIt.ShareIt_Player;
                                                }
                                            }
                                        }
                                        else {
                                            if ((app_type == AppType.Professional)) {
                                                if ((config_mode == ConfigMode.Lan)) {
                                                    return LorroTra.C.ShareIt.ShareIt_Professional_LanConfig;
                                                }
                                                else {
                                                    if ((config_mode == ConfigMode.Web)) {
                                                        return LorroTra.C.ShareIt.ShareIt_Professional_WebConfig;
                                                    }
                                                    else {
                                                        return LorroTra.C.ShareIt.ShareIt_Professional;
                                                    }
                                                }
                                            }
                                            else {
                                                if ((app_type == AppType.ScreenSaver)) {
                                                    if ((config_mode == ConfigMode.Lan)) {
                                                        return LorroTra.C.ShareIt.ShareIt_ScreenSaver_LanConfig;
                                                    }
                                                    else {
                                                        if ((config_mode == ConfigMode.Web)) {
                                                            return LorroTra.C.ShareIt.ShareIt_ScreenSaver_WebConfig;
                                                        }
                                                        else {
                                                            return LorroTra.C.ShareIt.ShareIt_ScreenSaver;
                                                        }
                                                    }
                                                }
                                                else {
                                                    if ((app_type == AppType.WatchDog)) {
                                                        if ((config_mode == ConfigMode.Lan)) {
                                                            return LorroTra.C.ShareIt.ShareIt_WatchDog_LanConfig;
                                                        }
                                                        else {
                                                            if ((config_mode == ConfigMode.Web)) {
                                                                return LorroTra.C.ShareIt.ShareIt_WatchDog_WebConfig;
                                                            }
                                                            else {
                                                                return LorroTra.C.ShareIt.ShareIt_WatchDog;
                                                            }
                                                        }
                                                    }
                                                    else {
                                                        if ((app_type == AppType.Jobs)) {
                                                            if ((config_mode == ConfigMode.Lan)) {
                                                                return LorroTra.C.ShareIt.ShareIt_Jobs_LanConfig;
                                                            }
                                                            else {
                                                                if ((config_mode == ConfigMode.Web)) {
                                                                    return LorroTra.C.ShareIt.ShareIt_Jobs_WebConfig;
                                                                }
                                                                else {
                                                                    return LorroTra.C.ShareIt.ShareIt_Jobs;
                                                                }
                                                            }
                                                        }
                                                        else {
                                                            // An app_type that matches none of the eleven
                                                            // branches returns 0. Zero is not among the ids the
                                                            // constructor assigns, so a caller can read 0 as no
                                                            // product id.
                                                            return 0;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// All 31 assigned ids are distinct, and each is reachable through exactly one branch
            /// of GetProductId. The returned value therefore identifies the edition and mode,
            /// except that Keyboard has a single id for every mode.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static ShareIt() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.ShareIt));
                Protection.Runtime.Initialize();
                ShareIt_Keyboard = 300590400;
                ShareIt_Professional = 300626533;
                ShareIt_Professional_LanConfig = 300626608;
                ShareIt_Professional_WebConfig = 300628220;
                ShareIt_Informer = 300626649;
                ShareIt_Informer_LanConfig = 300626650;
                ShareIt_Informer_WebConfig = 300628217;
                ShareIt_Basic = 300628033;
                ShareIt_Basic_LanConfig = 300628034;
                ShareIt_Basic_WebConfig = 300628035;
                ShareIt_Lite = 300628221;
                ShareIt_Lite_LanConfig = 300628222;
                ShareIt_Lite_WebConfig = 300628223;
                ShareIt_Mail = 300628224;
                ShareIt_Mail_LanConfig = 300628225;
                ShareIt_Mail_WebConfig = 300628226;
                ShareIt_Player = 300697680;
                ShareIt_Player_LanConfig = 300697681;
                ShareIt_Player_WebConfig = 300697682;
                ShareIt_ZALTATRO = 300628215;
                ShareIt_ZALTATRO_LanConfig = 300628218;
                ShareIt_ZALTATRO_WebConfig = 300628219;
                ShareIt_Jobs = 300628038;
                ShareIt_Jobs_LanConfig = 300628040;
                ShareIt_Jobs_WebConfig = 300628043;
                // WatchDog gets 150, 160 and 170, and ScreenSaver gets 180, 190 and 200. Each
                // follows the plain, Lan, Web order that the other editions use.
                ShareIt_WatchDog = 150;
                ShareIt_WatchDog_LanConfig = 160;
                ShareIt_WatchDog_WebConfig = 170;
                ShareIt_ScreenSaver = 180;
                ShareIt_ScreenSaver_LanConfig = 190;
                ShareIt_ScreenSaver_WebConfig = 200;
            }
        }
        
        /// <summary>
        /// Holds twenty string fields, from Mail to TAR, each read from Protection.StringTable in
        /// declaration order.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class ChilkatCode {
            
            public static string Mail;
            
            public static string Zip;
            
            public static string Crypt;
            
            public static string MHT;
            
            public static string SMIME;
            
            public static string Charset;
            
            public static string IMAP;
            
            public static string Bounce;
            
            public static string PFX;
            
            public static string FTP2;
            
            public static string HTTP;
            
            public static string HTMLtoXML;
            
            public static string XMP;
            
            public static string RSA;
            
            public static string DSA;
            
            public static string SSHSFTP;
            
            public static string DiffieHellman;
            
            public static string Compression;
            
            public static string Socket;
            
            public static string TAR;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static ChilkatCode() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.ChilkatCode));
                Protection.Runtime.Initialize();
                // The keys run from 85278 to 86264. Like every Get call in C, the result is stored
                // without any check.
                Mail = Protection.StringTable.Get(85278);
                Zip = Protection.StringTable.Get(85330);
                Crypt = Protection.StringTable.Get(85378);
                MHT = Protection.StringTable.Get(85430);
                SMIME = Protection.StringTable.Get(85478);
                Charset = Protection.StringTable.Get(85530);
                IMAP = Protection.StringTable.Get(85586);
                Bounce = Protection.StringTable.Get(85646);
                PFX = Protection.StringTable.Get(85700);
                FTP2 = Protection.StringTable.Get(85748);
                HTTP = Protection.StringTable.Get(85796);
                HTMLtoXML = Protection.StringTable.Get(85846);
                XMP = Protection.StringTable.Get(85906);
                RSA = Protection.StringTable.Get(85954);
                DSA = Protection.StringTable.Get(86002);
                SSHSFTP = Protection.StringTable.Get(86050);
                DiffieHellman = Protection.StringTable.Get(86098);
                Compression = Protection.StringTable.Get(86152);
                Socket = Protection.StringTable.Get(86210);
                TAR = Protection.StringTable.Get(86264);
            }
        }
        
        /// <summary>
        /// This class has no fields, only the nested Urls and TextDictionary. Its constructor
        /// validates the license but does not call Protection.Runtime.Initialize, which makes it
        /// the only nested class that skips that call. Reading Params.Urls or Params.TextDictionary
        /// does not run this constructor.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Params {
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Params() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Params));
            }
            
            /// <summary>
            /// Holds Home, Search and Help, read from keys 86320, 86332 and 86348. This class
            /// validates its own license rather than relying on Params.
            /// </summary>
            [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
            public static class Urls {
                
                public static string Home;
                
                public static string Search;
                
                public static string Help;
                
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                static Urls() {
                    global::System.ComponentModel.LicenseManager.Validate(typeof(C.Params.Urls));
                    Protection.Runtime.Initialize();
                    Home = Protection.StringTable.Get(86320);
                    Search = Protection.StringTable.Get(86332);
                    Help = Protection.StringTable.Get(86348);
                }
            }
            
            /// <summary>
            /// Holds EmailTo, EmailSubject and EmailBody, read from keys 86360, 86380 and 86410
            /// after this class's own license check.
            /// </summary>
            [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
            public static class TextDictionary {
                
                public static string EmailTo;
                
                public static string EmailSubject;
                
                public static string EmailBody;
                
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                static TextDictionary() {
                    global::System.ComponentModel.LicenseManager.Validate(typeof(C.Params.TextDictionary));
                    Protection.Runtime.Initialize();
                    EmailTo = Protection.StringTable.Get(86360);
                    EmailSubject = Protection.StringTable.Get(86380);
                    EmailBody = Protection.StringTable.Get(86410);
                }
            }
        }
        
        /// <summary>
        /// Holds eleven command names, from CMD_INITIALIZATION to CMD_LOAD_URL. They are read from
        /// Protection.StringTable with keys running from 86434 to 87194 in steps of 76.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Commands {
            
            public static string CMD_INITIALIZATION;
            
            public static string CMD_LOAD;
            
            public static string CMD_FITWIDTH;
            
            public static string CMD_FITPAGE;
            
            public static string CMD_SCROLL_UP;
            
            public static string CMD_SCROLL_DOWN;
            
            public static string CMD_SCROLL_LEFT;
            
            public static string CMD_SCROLL_RIGHT;
            
            public static string CMD_ZOOM;
            
            public static string CMD_PRINT;
            
            public static string CMD_LOAD_URL;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Commands() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Commands));
                Protection.Runtime.Initialize();
                CMD_INITIALIZATION = Protection.StringTable.Get(86434);
                CMD_LOAD = Protection.StringTable.Get(86510);
                CMD_FITWIDTH = Protection.StringTable.Get(86586);
                CMD_FITPAGE = Protection.StringTable.Get(86662);
                CMD_SCROLL_UP = Protection.StringTable.Get(86738);
                CMD_SCROLL_DOWN = Protection.StringTable.Get(86814);
                CMD_SCROLL_LEFT = Protection.StringTable.Get(86890);
                CMD_SCROLL_RIGHT = Protection.StringTable.Get(86966);
                CMD_ZOOM = Protection.StringTable.Get(87042);
                CMD_PRINT = Protection.StringTable.Get(87118);
                CMD_LOAD_URL = Protection.StringTable.Get(87194);
            }
        }
        
        /// <summary>
        /// Holds eight integer periods. The code states no unit for them.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class Intervals {
            
            public static int TaskManager;
            
            public static int WinBlockManager;
            
            public static int MemoryManager;
            
            public static int TemperatureManager;
            
            public static int AudioVolumeManager;
            
            public static int ScreenCaptureManager;
            
            public static int AppsMonitorManager;
            
            public static int DialogAutoClose;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static Intervals() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.Intervals));
                Protection.Runtime.Initialize();
                // The values differ widely. WinBlockManager (300) and AppsMonitorManager (1000)
                // are the shortest, ScreenCaptureManager (300000) is 15 times TaskManager's 20000,
                // and TemperatureManager and AudioVolumeManager share 10000.
                TaskManager = 20000;
                WinBlockManager = 300;
                MemoryManager = 30000;
                TemperatureManager = 10000;
                AudioVolumeManager = 10000;
                ScreenCaptureManager = 300000;
                AppsMonitorManager = 1000;
                // DialogAutoClose is 10, far below every other value in this class, so it does not
                // share their scale.
                DialogAutoClose = 10;
            }
        }
        
        /// <summary>
        /// Holds Root and Key, followed by one field per edition in the same eleven-name order as
        /// C.App.GUID. All thirteen are read from keys 87270 to 88182 in steps of 76.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class AppSecFilFol {
            
            public static string Root;
            
            public static string Key;
            
            public static string Basic;
            
            public static string Lite;
            
            public static string Mail;
            
            public static string Keyboard;
            
            public static string Professional;
            
            public static string ZALTATRO;
            
            public static string Presentation;
            
            public static string WatchDog;
            
            public static string ScreenSaver;
            
            public static string Informer;
            
            public static string Jobs;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static AppSecFilFol() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.AppSecFilFol));
                Protection.Runtime.Initialize();
                Root = Protection.StringTable.Get(87270);
                Key = Protection.StringTable.Get(87346);
                Basic = Protection.StringTable.Get(87422);
                Lite = Protection.StringTable.Get(87498);
                Mail = Protection.StringTable.Get(87574);
                Keyboard = Protection.StringTable.Get(87650);
                Professional = Protection.StringTable.Get(87726);
                ZALTATRO = Protection.StringTable.Get(87802);
                Presentation = Protection.StringTable.Get(87878);
                WatchDog = Protection.StringTable.Get(87954);
                ScreenSaver = Protection.StringTable.Get(88030);
                Informer = Protection.StringTable.Get(88106);
                Jobs = Protection.StringTable.Get(88182);
            }
        }
        
        /// <summary>
        /// Holds two integer limits, MaxCPUTemperature and MaxMBTemperature, each 80. The code
        /// states no unit.
        /// </summary>
        [global::System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
        public static class WatchDog {
            
            public static int MaxCPUTemperature;
            
            public static int MaxMBTemperature;
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static WatchDog() {
                global::System.ComponentModel.LicenseManager.Validate(typeof(C.WatchDog));
                Protection.Runtime.Initialize();
                // Both limits are literals. They are assigned only after validation and
                // Protection.Runtime.Initialize return normally.
                MaxCPUTemperature = 80;
                MaxMBTemperature = 80;
            }
        }
    }
}
#pragma warning restore 1591
