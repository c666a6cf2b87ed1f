/*
 * Holds the application's configuration as one object graph of sections (window, languages, hot
 * keys, mail, modules, player and more), each exposed through a property whose getter creates a
 * default instance when its backing field is null. Callers can therefore read any section without
 * null checks, and a section assigned null is replaced by a fresh default the next time it is
 * read. GetModuleSettings finds the entry in Modules that matches a module definition.
 * GetUserFiles gathers the entries reported by several sections and by every module into one
 * normalized, deduplicated list. Loading the type runs a license check in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace LorroTra
{
    /// <summary>
    /// The LicenseProvider attribute names the provider that LicenseManager.Validate consults for
    /// this type in the static constructor.
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class AppSettings
    {
        /// <summary>
        /// Backing fields for the section properties; each starts null and is filled by its
        /// property's getter on first read, so code in this class should go through the properties,
        /// not the fields, to avoid seeing null.
        /// </summary>
        private WindowParams windowParams = null;
        private AppLanguages languages = null;
        private AppHotKeys hotKeys = null;
        private TimerDefinition autoBack = null;
        private AppLogger logger = null;
        private KeyboardSettings keyboard = null;
        private List<ModuleSettings> modules = null;
        private MailSettings mail = null;
        private WatchDogSettings watchDog = null;
        private ClickCounterSettings clickCounter = null;
        private ModuleDefinition defaultModule = null;
        private ScreenSaverSettings screenSaver = null;
        private WebExplorerSettings webExplorer = null;
        private SkinSettings skins = null;
        private List<RunAppParams> startupApps = null;
        private PlayerManagerSettings player = null;
        private AppNotifications notifications = null;
        private BrowsingHistorySettings browsingHistory = null;
        private InfoBarSettings infoBar = null;
        private AppCursor cursor = null;

        private AppMouse mouse = null;

        /// <summary>
        /// Every accessor and method here is marked NoInlining, so the JIT keeps each one as a
        /// separate call instead of merging it into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppSettings()
        {
            // The constructor sets no sections, leaving all of them to be created lazily by the
            // getters.
            Protection.Runtime.Initialize();
        }

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static AppSettings()
        {
            // Throws a LicenseException when no valid license is granted; an exception here
            // surfaces as a TypeInitializationException and leaves the type unusable for the rest
            // of the application domain.
            LicenseManager.Validate(typeof(AppSettings));
        }

        public WindowParams WindowParams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Creates the default on first read, so the getter never returns null; later reads
                // return the same instance, so changes made through it stay in these settings.
                if (windowParams == null)
                    windowParams = new WindowParams();
                return windowParams;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning null is allowed: the next read replaces it with a new default
                // instance, and the same holds for every other section setter in this class.
                windowParams = value;
            }
        }

        public AppLanguages Languages
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (languages == null)
                    languages = new AppLanguages();
                return languages;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                languages = value;
            }
        }

        public AppHotKeys HotKeys
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (hotKeys == null)
                    hotKeys = new AppHotKeys();
                return hotKeys;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                hotKeys = value;
            }
        }

        public TimerDefinition AutoBack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike the other sections, whose defaults come from a bare constructor call,
                // AutoBack starts enabled with Interval set to 60.
                if (autoBack == null)
                    autoBack = new TimerDefinition() { Enabled = true, Interval = 60 };
                return autoBack;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                autoBack = value;
            }
        }

        public AppLogger Logger
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (logger == null)
                    logger = new AppLogger();
                return logger;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                logger = value;
            }
        }

        public KeyboardSettings Keyboard
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (keyboard == null)
                    keyboard = new KeyboardSettings();
                return keyboard;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                keyboard = value;
            }
        }

        public List<ModuleSettings> Modules
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An empty list rather than null, so GetModuleSettings and GetUserFiles can
                // enumerate Modules even when no module settings were ever added.
                if (modules == null)
                    modules = new List<ModuleSettings>();
                return modules;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                modules = value;
            }
        }

        public MailSettings Mail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (mail == null)
                    mail = new MailSettings();
                return mail;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mail = value;
            }
        }

        public WatchDogSettings WatchDog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (watchDog == null)
                    watchDog = new WatchDogSettings();
                return watchDog;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                watchDog = value;
            }
        }

        public ClickCounterSettings ClickCounter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (clickCounter == null)
                    clickCounter = new ClickCounterSettings();
                return clickCounter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                clickCounter = value;
            }
        }

        public ModuleDefinition DefaultModule
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (defaultModule == null)
                    defaultModule = new ModuleDefinition();
                return defaultModule;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                defaultModule = value;
            }
        }

        public ScreenSaverSettings ScreenSaver
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (screenSaver == null)
                    screenSaver = new ScreenSaverSettings();
                return screenSaver;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                screenSaver = value;
            }
        }

        public WebExplorerSettings WebExplorer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (webExplorer == null)
                    webExplorer = new WebExplorerSettings();
                return webExplorer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                webExplorer = value;
            }
        }

        public SkinSettings Skins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (skins == null)
                    skins = new SkinSettings();
                return skins;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                skins = value;
            }
        }

        public List<RunAppParams> StartupApps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Empty by default, so callers can iterate or add to StartupApps directly.
                if (startupApps == null)
                    startupApps = new List<RunAppParams>();
                return startupApps;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                startupApps = value;
            }
        }

        public PlayerManagerSettings Player
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (player == null)
                    player = new PlayerManagerSettings();
                return player;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                player = value;
            }
        }

        public AppNotifications Notifications
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (notifications == null)
                    notifications = new AppNotifications();
                return notifications;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                notifications = value;
            }
        }

        public BrowsingHistorySettings BrowsingHistory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (browsingHistory == null)
                    browsingHistory = new BrowsingHistorySettings();
                return browsingHistory;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                browsingHistory = value;
            }
        }

        public InfoBarSettings InfoBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (infoBar == null)
                    infoBar = new InfoBarSettings();
                return infoBar;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                infoBar = value;
            }
        }

        public AppCursor Cursor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (cursor == null)
                    cursor = new AppCursor();
                return cursor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                cursor = value;
            }
        }

        public AppMouse Mouse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (mouse == null)
                    mouse = new AppMouse();
                return mouse;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mouse = value;
            }
        }

        /// <summary>
        /// Finds the stored ModuleSettings for a module definition by matching its Type, and also
        /// its ModuleID when one is given; returns null when nothing matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleSettings GetModuleSettings(ModuleDefinition moduleDefinition)
        {
            // A null definition, or one whose Type is None, never matches, even if Modules holds
            // entries of type None.
            if (moduleDefinition == null || moduleDefinition.Type == ModuleType.None)
                return null;

            // Reading this.Modules creates the empty list if needed; the scan returns the first
            // match in list order, so with duplicates the earlier entry wins.
            foreach (var ms in this.Modules)
            { 
                if (ms.Type == moduleDefinition.Type)
                {
                    // A blank ModuleID (null, empty or whitespace) accepts any entry of the right
                    // type, e.g. with two such entries the first is returned whatever its ID;
                    // otherwise the IDs must be equal under Object.Equals, which returns false
                    // instead of throwing when ms.ID is null.
                    if (string.IsNullOrWhiteSpace(moduleDefinition.ModuleID))                        
                        return ms;
                    else
                        if (Object.Equals(ms.ID, moduleDefinition.ModuleID))
                            return ms;
                }
            }
            // Reached when no entry has the type, or none of the entries with that type has the
            // requested ID.
            return null;
        }

        /// <summary>
        /// Collects the user file entries reported by the mail, screen saver, web explorer, player
        /// and window sections and by each module, then returns them trimmed, lower-cased and
        /// without duplicates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetUserFiles()
        {
            List<string> files = new List<string>();
            // Each section is read through its property, so calling this method creates any
            // section that was still null.
            files.AddRange(this.Mail.GetUserFiles());
            files.AddRange(this.ScreenSaver.GetUserFiles());
            files.AddRange(this.WebExplorer.GetUserFiles());
            files.AddRange(this.Player.GetUserFiles());
            files.AddRange(this.WindowParams.GetUserFiles());
            // Modules follow the fixed sections, in list order, which sets the order of the
            // result.
            foreach (var m in this.Modules)
                files.AddRange(m.GetUserFiles());

            // Keeps the first occurrence of each entry at its original position; List.Contains is
            // a linear scan, so the work grows with the square of the entry count.
            var files_unique = new List<string>();
            foreach (var f in files)
            {
                // Entries are normalized before the check and stored normalized, so "Img.PNG " and
                // "img.png" both become "img.png" and only one is kept; ToLower uses the current
                // culture.
                if (!files_unique.Contains(f.Trim().ToLower()))
                    files_unique.Add(f.Trim().ToLower());
            }

            // Callers get normalized strings, which can differ in case and spacing from the text
            // held in the sections.
            return files_unique;
        }
    }
}
