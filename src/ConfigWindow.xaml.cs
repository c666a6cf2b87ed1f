/*
 * Edits the kiosk application's settings in a WPF window: a tree on the left picks one of many
 * settings panels, and all of the panels are stacked in one container on the right. On load,
 * InitPanels creates each tree item and its panel, and links them through the item's Tag and the
 * shared Panels list. SetAllLanguageStrings then labels everything, and OpenDocument reads a JSON
 * AppSettings file and reloads every panel from it. Panels raise ModifySettings to set the dirty
 * flag, which adds the asterisk to the title. Saving first pulls the panel values into
 * App.Settings and starts one helper process with switches for any changed system lockdown
 * options, then writes the file. Closing prompts to save unless the user cancels, can relaunch the
 * kiosk program, and can log off, restart or shut down the system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Microsoft.Win32;
using System.IO;
using System.Windows.Controls;
using System.Windows.Data;
using System.Diagnostics;
using System.ComponentModel;

using IO = LorroTra.X.IO;
using Json = LorroTra.X.Json;
using Screens = LorroTra.X.Screens;
using Sys = LorroTra.X.Sys;
using WinRegistry = LorroTra.X.WinRegistry;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class ConfigWindow : Window
    {
        #region Fields/Properties

        /// <summary>
        /// Tree items, one per settings page. They stay null until InitPanels runs, and
        /// SetAllLanguageStrings uses most of them without a null check, so it must run after
        /// InitPanels.
        /// </summary>
        private TreeViewItem tviGeneral;
        private TreeViewItem tviGeneralAppWindow;
        private TreeViewItem tviGeneralHotKeys;
        private TreeViewItem tviGeneralLogging;

        private TreeViewItem tviScreenSaver;

        private TreeViewItem tviPlayer;

        private TreeViewItem tviUserInterface;
        private TreeViewItem tviUserInterfaceInfoBar;
        private TreeViewItem tviUserInterfaceSkin;

        private TreeViewItem tviSendMail;
        private TreeViewItem tviSendMailWrite;
        private TreeViewItem tviSendMailRead;
        private TreeViewItem tviSendMailPostcards;

        private TreeViewItem tviWebExplorer;
        private TreeViewItem tviWebExplorerFilter;
        private TreeViewItem tviWebExplorerFavorites;
        private TreeViewItem tviWebExplorerApps;

        private TreeViewItem tviWatchDog;
        private TreeViewItem tviWatchDogKeyboard;
        private TreeViewItem tviWatchDogWindows;
        private TreeViewItem tviWatchDogTasks;
        private TreeViewItem tviWatchDogAudio;
        private TreeViewItem tviWatchDogSystem;

        private TreeViewItem tviKeyboard;
        private TreeViewItem tviKeyboardWindow;
        private TreeViewItem tviKeyboardInterface;

        /// <summary>
        /// Settings panels, each created once in InitPanels and placed both in panelContainer and
        /// in Panels. UpdateAllPanels and OnShowPanel pick out particular panels by comparing
        /// references with these fields.
        /// </summary>
        private GeneralConfigPanel generalSettings;
        private AppWindowConfigPanel appWindowSettings;
        private AppHotKeysConfigPanel appHotKeysSettings;
        private AppLoggerConfigPanel appLoggerSettings;

        private SelectSkinConfigPanel selectSkinSettings;
        private InfoBarConfigPanel infoBarSettings;
        private ScreenSaverConfigPanel screenSaverSettings;

        private KeyboardGeneralConfigPanel keyboardGeneralSettings;
        private KeyboardWindowConfigPanel keyboardWindowSettings;
        private KeyboardInterfaceConfigPanel keyboardInterfaceSettings;

        private AppMailConfigPanel appMailSettings;
        private SendMailConfigPanel sendMailSettings;
        private ReadMailConfigPanel readMailSettings;
        private PostcardsConfigPanel postcardsSettings;

        private WebExplorerGeneralConfigPanel webExGeneralSettings;
        private WebExplorerFilterConfigPanel webExFilterSettings;
        private WebExplorerFavoritesConfigPanel webExFavoritesSettings;
        private WebExplorerAppsConfigPanel webExAppsSettings;

        private WatchDogGeneralConfigPanel wdGeneralSettings;
        private WatchDogKeyboardConfigPanel wdKeyboardSettings;
        private WatchDogWindowsConfigPanel wdWindowsSettings;
        private WatchDogTasksConfigPanel wdTasksSettings;
        private WatchDogAudioConfigPanel wdAudioSettings;
        private WatchDogSystemConfigPanel wdSystemSettings;

        private UserInterfaceConfigPanel userInterfaceSettings;

        private PlayerConfigPanel playerSettings;

        /// <summary>
        /// Web-config client settings chosen in WebConfigClientSettingsDialog and not yet saved.
        /// Null means nothing is pending. SaveLanguageSetting stores the value in user settings and
        /// then clears it, and the field is passed back into the dialog as its starting value.
        /// </summary>
        private WebConfigSettings webConfigSettings;
        /// <summary>
        /// Dirty flag behind IsModify. Code that writes the field directly skips the title refresh
        /// that the property setter does.
        /// </summary>
        private bool modify = false;
        /// <summary>
        /// Path of the document being edited. Null or whitespace marks a new document: the title
        /// then shows "NEW CONFIG" in LAN and Web mode, and SaveDocument asks for a path.
        /// </summary>
        private string fileName = null;
        /// <summary>
        /// Set to true by the first successful write and never set back to false here. Execute
        /// returns it, so it reports whether any save succeeded while the window was open.
        /// </summary>
        private bool settingsSaved = false;
        /// <summary>
        /// Editing mode passed to the constructor. It selects the import and export route and
        /// whether FileName follows the saved or opened path. It is read separately from
        /// App.ConfigMode, which drives the ribbon visibility.
        /// </summary>
        private ConfigMode mode = ConfigMode.None;
        /// <summary>
        /// Backing list for Panels, created on first access.
        /// </summary>
        private List<ConfigPanel> panels = null;
        /// <summary>
        /// Window whose monitor OnContentRendered uses to size and place this window. When it is
        /// null, the primary monitor is used.
        /// </summary>
        private Window owner = null;
        /// <summary>
        /// Set by the exit menu items before Close. Window_Closed reads it to decide on relaunch,
        /// log-off, restart or shutdown.
        /// </summary>
        private ExitConfigType exitType = ExitConfigType.None;

        /// <summary>
        /// The setter also refreshes the title, so the trailing " *" follows the flag.
        /// </summary>
        public bool IsModify
        {
            get { return modify; }
            set 
            { 
                modify = value;
                SetTitle();
            }
        }

        /// <summary>
        /// Built on each read. For example, in Web mode with FileName "D:\cfg\a.json" and unsaved
        /// changes, it gives App.Title + " - [D:\cfg\a.json] *". In Local or None mode only the "
        /// *" can be added. The full path is shown, not just the file name.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                string title = App.Title;
                if ((App.ConfigMode == ConfigMode.Lan) || (App.ConfigMode == ConfigMode.Web))
                    title += String.Format(" - [{0}]", String.IsNullOrWhiteSpace(FileName) ? "NEW CONFIG" : FileName);
                if (IsModify) title += " *";
                return title;
            }
        }

        /// <summary>
        /// The setter refreshes the title because the LAN and Web titles include the file name.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set 
            { 
                fileName = value;
                SetTitle();
            }
        }

        public bool SettingsSaved
        {
            get { return settingsSaved; }
            set { settingsSaved = value; }
        }

        /// <summary>
        /// Set once by the two-argument constructor. It is left at None when the parameterless
        /// constructor is used alone.
        /// </summary>
        public ConfigMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// The getter creates the list the first time it is read. If null is assigned, the next
        /// read starts a new empty list.
        /// </summary>
        public List<ConfigPanel> Panels
        {
            get
            {
                if (panels == null) panels = new List<ConfigPanel>();
                return panels;
            }
            set { panels = value; }
        }

        /// <summary>
        /// Read only in OnContentRendered.
        /// </summary>
        public Window OwnerWindow
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// The exit menu items set this value, Window_Closing resets it to None when closing is
        /// cancelled, and Window_Closed acts on it.
        /// </summary>
        public ExitConfigType ExitType
        {
            get { return exitType; }
            set { exitType = value; }
        }

        /// <summary>
        /// Holds the last constructed window. It is set in the constructor and never cleared here.
        /// </summary>
        private static ConfigWindow instance = null;
        public static ConfigWindow Instance { get { return instance; } set { instance = value; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Sets every field to its starting value before InitializeComponent builds the XAML
        /// controls. The tree items and panels stay null until Window_Loaded runs InitPanels.
        /// </summary>
        public ConfigWindow()
        {
            tviGeneral = null;
            tviGeneralAppWindow = null;
            tviGeneralHotKeys = null;
            tviGeneralLogging = null;
            tviScreenSaver = null;
            tviPlayer = null;
            tviUserInterface = null;
            tviUserInterfaceInfoBar = null;
            tviUserInterfaceSkin = null;
            tviSendMail = null;
            tviSendMailWrite = null;
            tviSendMailRead = null;
            tviSendMailPostcards = null;
            tviWebExplorer = null;
            tviWebExplorerFilter = null;
            tviWebExplorerFavorites = null;
            tviWebExplorerApps = null;
            tviWatchDog = null;
            tviWatchDogKeyboard = null;
            tviWatchDogWindows = null;
            tviWatchDogTasks = null;
            tviWatchDogAudio = null;
            tviWatchDogSystem = null;
            tviKeyboard = null;
            tviKeyboardWindow = null;
            tviKeyboardInterface = null;
            webExGeneralSettings = null;
            webExFilterSettings = null;
            webExFavoritesSettings = null;
            webExAppsSettings = null;
            wdGeneralSettings = null;
            wdKeyboardSettings = null;
            wdWindowsSettings = null;
            wdTasksSettings = null;
            wdAudioSettings = null;
            wdSystemSettings = null;
            appWindowSettings = null;
            generalSettings = null;
            userInterfaceSettings = null;
            appHotKeysSettings = null;
            appLoggerSettings = null;
            selectSkinSettings = null;
            infoBarSettings = null;
            screenSaverSettings = null;
            keyboardGeneralSettings = null;
            keyboardWindowSettings = null;
            keyboardInterfaceSettings = null;
            appMailSettings = null;
            sendMailSettings = null;
            readMailSettings = null;
            postcardsSettings = null;
            webConfigSettings = null;
            playerSettings = null;
            modify = false;
            fileName = null;
            settingsSaved = false;
            mode = ConfigMode.None;
            panels = null;
            owner = null;
            exitType = ExitConfigType.None;

            // Creates the named controls used later, such as tvItems, panelContainer, the ribbon
            // groups and keyboard.
            InitializeComponent();

            // The static Instance always points at the most recently constructed editor.
            Instance = this;

            // Video playback is turned off as soon as the editor is constructed.
            LorroTra.Background.CanPlayVideo = false;
        }

        /// <summary>
        /// Mode and OwnerWindow are set right after the base constructor and before the window is
        /// shown, so InitPanels and OnContentRendered see them.
        /// </summary>
        public ConfigWindow(ConfigMode configMode, Window owner_window) : this()
        {
            Mode = configMode;
            OwnerWindow = owner_window;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called by the IsModify and FileName setters.
        /// </summary>
        public void SetTitle()
        {
            Title = this.WindowTitle;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads every caption from App.ConfigText, so all labels follow App.ConfigLang. It runs on
        /// load and after each language button. It needs InitPanels to have run and
        /// App.WebConfigLogin.WebConfigUser to be set, because both are used without null checks.
        /// </summary>
        private void SetAllLanguageStrings()
        {
            rgReports.Header = App.ConfigText("ConfigWindow__rtReport");
            btnClikCounters.Label = App.ConfigText("ConfigWindow__btnClikCounters");
            btnAppEvents.Label = App.ConfigText("ConfigWindow__btnAppEvents");
            btnReportWebBrowser.Label = App.ConfigText("ConfigWindow__btnWebExplorer");

            rtHome.Header = App.ConfigText("ConfigWindow__rgHome");
            rgTools.Header = App.ConfigText("ConfigWindow__rgTools");
            rgFile.Header = App.ConfigText("ConfigWindow__rgFile");
            rgView.Header = App.ConfigText("ConfigWindow__rgView");
            rgLanConfig.Header = App.ConfigText("ConfigWindow__rgLanConfig");
            rtHelp.Header = App.ConfigText("ConfigWindow__rgHelp");
            rgHelp.Header = App.ConfigText("ConfigWindow__rgHelp");
            rgAbout.Header = App.ConfigText("ConfigWindow__rgAbout");

            // Ribbon button labels, one key per button.
            btnLogin.Label = App.ConfigText("ConfigWindow__btnLogin");
            btnLanguage.Label = App.ConfigText("ConfigWindow__btnLanguage");
            btnKiosks.Label = App.ConfigText("ConfigWindow__btnKiosks");
            tbEnglish.Text = App.ConfigText("ConfigWindow__tbEnglish");
            tbPolish.Text = App.ConfigText("ConfigWindow__tbPolish");
            btnHelp.Label = App.ConfigText("ConfigWindow__btnHelp");
            btnRegistration.Label = App.ConfigText("ConfigWindow__btnRegistration");
            btnBuy.Label = App.ConfigText("ConfigWindow__btnBuy");
            btnSupport.Label = App.ConfigText("ConfigWindow__btnSupport");
            btnNewDocument.Label = App.ConfigText("ConfigWindow__btnNewDocument");
            btnOpenDocument.Label = App.ConfigText("ConfigWindow__btnOpenDocument");
            btnSaveDocument.Label = App.ConfigText("ConfigWindow__btnSaveDocument");
            btnUpdate.Label = App.ConfigText("ConfigWindow__btnUpdate");
            btnAbout.Label = App.ConfigText("ConfigWindow__btnAbout");
            btnKeyboard.Label = App.ConfigText("ConfigWindow__btnKeyboard");

            btnWebConfig.Label = App.ConfigText("ConfigWindow__rgWebConfig");
            rgWebConfig.Header = App.ConfigText("ConfigWindow__rgWebConfig");
            btnWebConfigKiosks.Label = App.ConfigText("ConfigWindow__btnWebConfigKiosks");
            btnWebConfigKiosksGroup.Label = App.ConfigText("ConfigWindow__btnWebConfigKiosksGroup");
            btnWebConfigUsers.Label = App.ConfigText("ConfigWindow__btnWebConfigUsers");

            miExit.Header = App.ConfigText("ConfigWindow__miExit");
            miExitWithLogoff.Header = App.ConfigText("ConfigWindow__miExitWithLogoff");
            miExitWithRestartSys.Header = App.ConfigText("ConfigWindow__miExitWithRestartSys");
            miExitWithShutdownSys.Header = App.ConfigText("ConfigWindow__miExitWithShutdownSys");

            // The File menu items reuse the ribbon button keys, so a menu entry and its button
            // show the same text. Only Save As has its own key.
            miNewDocument.Header = App.ConfigText("ConfigWindow__btnNewDocument");
            miOpenDocument.Header = App.ConfigText("ConfigWindow__btnOpenDocument");
            miSaveDocument.Header = App.ConfigText("ConfigWindow__btnSaveDocument");
            miSaveAsDocument.Header = App.ConfigText("ConfigWindow__miSaveAsDocument");

            //
            // ITEMS
            //
            tviGeneral.Header = App.ConfigText("ConfigWindow__MenuItem_General");
            // Tree captions. Each branch item and its sub-items get their captions in tree order.
            tviGeneralAppWindow.Header = App.ConfigText("ConfigWindow__MenuItem_WindowStyle");
            tviGeneralHotKeys.Header = App.ConfigText("ConfigWindow__MenuItem_HotKeys");
            tviGeneralLogging.Header = App.ConfigText("ConfigWindow__MenuItem_Logging");

            tviScreenSaver.Header = App.ConfigText("ConfigWindow__MenuItem_ScreenSaver");

            if (tviUserInterface != null) tviUserInterface.Header = App.ConfigText("ConfigWindow__MenuItem_UserInterface");
            if (tviUserInterfaceInfoBar != null) tviUserInterfaceInfoBar.Header = App.ConfigText("ConfigWindow__MenuItem_InfoBar");
            if (tviUserInterfaceSkin != null) tviUserInterfaceSkin.Header = App.ConfigText("ConfigWindow__MenuItem_UISkin");

            tviSendMail.Header = App.ConfigText("ConfigWindow__MenuItem_Mail");
            tviSendMailWrite.Header = App.ConfigText("ConfigWindow__MenuItem_WriteMail");
            tviSendMailRead.Header = App.ConfigText("ConfigWindow__MenuItem_ReadMail");
            tviSendMailPostcards.Header = App.ConfigText("ConfigWindow__MenuItem_Postcards");

            tviWebExplorer.Header = App.ConfigText("ConfigWindow__MenuItem_WebExplorer");
            tviWebExplorerFilter.Header = App.ConfigText("ConfigWindow__MenuItem_WebExplorerFilter");
            tviWebExplorerFavorites.Header = App.ConfigText("ConfigWindow__MenuItem_WebExplorerFavorites");
            tviWebExplorerApps.Header = App.ConfigText("ConfigWindow__MenuItem_WebExplorerApps");

            tviWatchDog.Header = App.ConfigText("ConfigWindow__MenuItem_WatchDog");
            tviWatchDogKeyboard.Header = App.ConfigText("ConfigWindow__MenuItem_WatchDogKeyboard");
            tviWatchDogWindows.Header = App.ConfigText("ConfigWindow__MenuItem_WatchDogWindows");
            tviWatchDogTasks.Header = App.ConfigText("ConfigWindow__MenuItem_WatchDogTasks");
            tviWatchDogAudio.Header = App.ConfigText("ConfigWindow__MenuItem_WatchDogAudio");
            tviWatchDogSystem.Header = App.ConfigText("ConfigWindow__MenuItem_WatchDogSystem");

            tviKeyboard.Header = App.ConfigText("ConfigWindow__MenuItem_Keyboard");
            tviKeyboardWindow.Header = App.ConfigText("ConfigWindow__MenuItem_KeyboardWindow");
            tviKeyboardInterface.Header = App.ConfigText("ConfigWindow__MenuItem_KeyboardInterface");

            //
            // CAPTURE
            //
            this.Title = this.WindowTitle;
            // Both screen capture buttons are labelled from the same key.
            btnScrCapLAN.Label = App.ConfigText("ConfigWindow__btnScrCapLAN");
            btnScrCapWEB.Label = App.ConfigText("ConfigWindow__btnScrCapLAN");

            btnReportKioskActivity.Label = App.ConfigText("ConfigWindow__btnReportKioskActivity");

            //
            // STATUS BAR
            //
            tbUserName.Text = String.Format(App.ConfigText("ConfigWindow__tbUserName"),
                App.WebConfigLogin.WebConfigUser.FirstName, App.WebConfigLogin.WebConfigUser.LastName);
            // Both status texts are format strings from the language table. They are filled with
            // the logged-in user's first and last name and with the user type, which
            // App.ConfigEnumText turns into text.
            tbUserType.Text = String.Format(App.ConfigText("ConfigWindow__tbUserType"),
                App.ConfigEnumText(App.WebConfigLogin.WebConfigUser.UserType));

            //
            // PANELS
            //
            foreach (ConfigPanel panel in Panels)
            {
                // Each panel relabels its own controls, in the order the panels were added to
                // Panels. This includes panels whose tree items are collapsed or not in the tree.
                panel.InitializeStrings();
            }

            // 
            // PLAYER
            //
            tviPlayer.Header = App.ConfigText("Player_Mode");
        }

        /// <summary>
        /// Pulls every panel's values into the settings and collects one argument string for the
        /// changed lockdown options, then starts the helper once. Switches appear in Panels order:
        /// shell from the general panel, then NoDesktop, then the Windows keys, then the system
        /// options. For example, turning on NoWinKeys and DisableCMD gives " &lt;WinX_No&gt;
        /// &lt;DisableCMD_Yes&gt;", with the leading space kept.
        /// </summary>
        private void UpdateAllPanels()
        {
            // Stays empty when no lockdown option changed, and then no process is started.
            String cmdSetup = "";
            // UpdateSettings runs on every panel before it is compared, so the panel properties
            // read below hold what the user entered.
            foreach (ConfigPanel panel in Panels)
            {
                panel.UpdateSettings();

                // Panels are matched by reference to their fields, not by type.
                if (panel == generalSettings)
                {
                    // The shell switch is added only when it changes. Turning it on points the
                    // shell at this kiosk's own executable, and turning it off points it back at
                    // the standard Windows shell.
                    if (App.IsAsShell != generalSettings.IsAsShell)
                    {
                        String appPath = "";
                        if (generalSettings.IsAsShell)
                        {
                            // Path in the bin folder of the executable for the current App.Type.
                            appPath = App.GetBinFilePath(App.GetAppExeFileName(App.Type));
                        }
                        else
                        {
                            appPath = @"C:\Windows\explorer.exe";
                        }
                        // Each switch is followed by a trailing space, and the later switches
                        // start with a leading space. So an example fragment reads:
                        // <Shell>"C:\Windows\explorer.exe"  <BlockCAD_Yes>.
                        cmdSetup += String.Format("{0}\"{1}\" ", C.CommandLine.Shell, appPath);
                    }
                }

                if (panel == wdSystemSettings)
                {
                    // Each option is compared with the value now in the registry, so an unchanged
                    // option adds nothing to the command.
                    if (wdSystemSettings.BlockCAD != WinRegistry.BlockCAD) cmdSetup += " " + (wdSystemSettings.BlockCAD ? C.CommandLine.BlockCAD_Yes : C.CommandLine.BlockCAD_No);
                    if (wdSystemSettings.DisableCMD != WinRegistry.DisableCMD) cmdSetup += " " + (wdSystemSettings.DisableCMD ? C.CommandLine.DisableCMD_Yes : C.CommandLine.DisableCMD_No);
                    if (wdSystemSettings.DisableRegistryTools != WinRegistry.DisableRegistryTools) cmdSetup += " " + (wdSystemSettings.DisableRegistryTools ? C.CommandLine.DisableRegistryTools_Yes : C.CommandLine.DisableRegistryTools_No);
                    if (wdSystemSettings.DisableTaskMgr != WinRegistry.DisableTaskManager) cmdSetup += " " + (wdSystemSettings.DisableTaskMgr ? C.CommandLine.DisableTaskMgr_Yes : C.CommandLine.DisableTaskMgr_No);
                    // The option's value is appended right after the switch, with no separator.
                    if (wdSystemSettings.NoViewOnDrive != WinRegistry.NoViewOnDrive) cmdSetup += String.Format(" {0}{1}", C.CommandLine.NoViewOnDrive, wdSystemSettings.NoViewOnDrive);
                    // The blocked-apps list is sent whenever the panel reports it changed, not by
                    // comparing with the registry. For example, apps "a.exe" and "b.exe" give
                    // <DisallowRun>a.exe,b.exe.
                    if (wdSystemSettings.BlockAppChanged) cmdSetup += String.Format(" {0}{1}", C.CommandLine.DisallowRun, String.Join(",", wdSystemSettings.BlockedApps));
                }

                if (panel == wdKeyboardSettings)
                {
                    // The mapping is inverted here: NoWinKeys true sends WinX_No.
                    if (wdKeyboardSettings.NoWinKeys != WinRegistry.NoWinKeys) cmdSetup += " " + (wdKeyboardSettings.NoWinKeys ? C.CommandLine.WinX_No : C.CommandLine.WinX_Yes);
                }

                if (panel == wdGeneralSettings)
                {
                    // NoDesktop is compared with the registry like the system options.
                    if (wdGeneralSettings.NoDesktop != WinRegistry.NoDesktop) cmdSetup += " " + (wdGeneralSettings.NoDesktop ? C.CommandLine.NoDesktop_Yes : C.CommandLine.NoDesktop_No);
                }

            } // foreach

            // Only a non-empty argument string leads to a helper run.
            if (!X.String.IsEmpty(cmdSetup))
            {
                String cmdFile = null;
                // The helper executable is picked to match the bitness of the operating system,
                // not of this process.
                if (System.Environment.Is64BitOperatingSystem)
                {
                    cmdFile = App.GetBinFilePath(C.Programs.Utilsx64);
                }
                else
                {
                    cmdFile = App.GetBinFilePath(C.Programs.Utilsx86);
                }
                // If the helper file is missing, the lockdown changes are silently not applied,
                // while the settings file is still saved.
                if (IO.FileExists(cmdFile))
                {
                    try
                    {
                        // The whole collected string becomes the helper's argument line, including
                        // any leading space.
                        Process utilsApp = new Process
                        {
                            StartInfo =
                            {
                                FileName = cmdFile,
                                Arguments = cmdSetup
                            },
                            EnableRaisingEvents = true,
                        };
                        // The helper is started without waiting for it to finish, so the registry
                        // may not yet reflect the change when this method returns.
                        utilsApp.Start();
                    }
                    catch (Exception ex)
                    {
                        // A failed start is reported and then ignored. SaveDocument goes on to
                        // write the settings file.
                        App.ReportException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Called after every successful save. It stores the current editor language in user
        /// settings and moves any pending web-config settings there, clearing the field so they are
        /// stored only once. Write then saves the user settings.
        /// </summary>
        private void SaveLanguageSetting()
        {
            App.UserSettings.ConfigLanguage = App.ConfigLang;
            if (webConfigSettings != null)
            {
                // The value from Json.Clone is stored, not the field itself.
                App.UserSettings.WebConfig = Json.Clone(webConfigSettings);
                webConfigSettings = null;
            }
            App.UserSettings.Write();
        }

        /// <summary>
        /// Despite its name, also sets ribbon visibility for App.ConfigMode, reloads every panel
        /// with InitializeControls, selects the General page and enables the admin buttons. It runs
        /// after each replacement of App.Settings.
        /// </summary>
        private void SetCurrentLanguage()
        {
            // Any language other than Polish falls back to the English item.
            if (App.UserSettings.ConfigLanguage == Lang.pl)
                rgLanguages.SelectedValue = "rgiPolish";
            else
                rgLanguages.SelectedValue = "rgiEnglish";

            // The web-config group and status bar show only in Web mode, and the button that opens
            // web config shows only in None or Local mode.
            rgWebConfig.Visibility = (App.ConfigMode == ConfigMode.Web) ? Visibility.Visible : Visibility.Collapsed;
            btnWebConfig.Visibility = (App.ConfigMode == ConfigMode.None || App.ConfigMode == ConfigMode.Local) ?
                Visibility.Visible : Visibility.Collapsed;
            rgLanConfig.Visibility = (App.ConfigMode == ConfigMode.Lan) ? Visibility.Visible : Visibility.Collapsed;
            sbWebConfig.Visibility = (App.ConfigMode == ConfigMode.Web) ? Visibility.Visible : Visibility.Collapsed;
            btnReportKioskActivity.Visibility = (App.ConfigMode == ConfigMode.Web) ? Visibility.Visible : Visibility.Collapsed;

            foreach (ConfigPanel panel in Panels)
            {
                // Runs for every registered panel, including ones hidden from the tree, so their
                // controls follow the new settings too.
                panel.InitializeControls();
            }

            // Selecting the General item fires SelectedItemChanged, which makes its panel the
            // visible one.
            tviGeneral.IsSelected = true;

            // Only ADMIN users can manage kiosks, groups and users.
            bool enabled = App.WebConfigLogin.WebConfigUser.UserType == WebConfigUserType.Administrator;
            btnWebConfigKiosks.IsEnabled = enabled;
            btnWebConfigKiosksGroup.IsEnabled = enabled;
            btnWebConfigUsers.IsEnabled = enabled;

            // The login button is hidden in Web mode, where SetAllLanguageStrings already shows a
            // logged-in user.
            btnLogin.Visibility = (App.ConfigMode == ConfigMode.Web) ? Visibility.Collapsed : Visibility.Visible;

            // The web browser report is offered only when the WebExplorer module is available.
            btnReportWebBrowser.Visibility = Module.CanUseModule(ModuleType.WebExplorer) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Builds the tree and its panels in a fixed pattern: new tree item, attach it to its
        /// parent, new panel set Hidden, subscribe ModifySettings, add the panel to panelContainer,
        /// store it in the item's Tag and add it to Panels. An item without a Tag is ignored when
        /// selected. A panel left out of Panels is never labelled, reloaded or saved. The order of
        /// adding sets both the tree order and the switch order in UpdateAllPanels.
        /// </summary>
        private void InitPanels()
        {
            tviGeneral = new TreeViewItem();
            tvItems.Items.Add(tviGeneral);
            generalSettings = new GeneralConfigPanel();
            // Hidden so that no panel shows until an item is selected. Selecting an item in
            // tvItems_SelectedItemChanged makes its panel Visible.
            generalSettings.Visibility = Visibility.Hidden;
            // Any edit in the panel sets IsModify, which marks the title.
            generalSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(generalSettings);
            // Tag is the only link tvItems_SelectedItemChanged uses to find which panel to show.
            tviGeneral.Tag = generalSettings;
            // Registration in Panels makes the panel take part in labelling, reloading and
            // UpdateAllPanels.
            Panels.Add(generalSettings);

            tviGeneralAppWindow = new TreeViewItem();
            tviGeneral.Items.Add(tviGeneralAppWindow);
            appWindowSettings = new AppWindowConfigPanel();
            appWindowSettings.Visibility = Visibility.Hidden;
            appWindowSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(appWindowSettings);
            tviGeneralAppWindow.Tag = appWindowSettings;
            Panels.Add(appWindowSettings);

            tviGeneralHotKeys = new TreeViewItem();
            tviGeneral.Items.Add(tviGeneralHotKeys);
            appHotKeysSettings = new AppHotKeysConfigPanel();
            appHotKeysSettings.Visibility = Visibility.Hidden;
            appHotKeysSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(appHotKeysSettings);
            tviGeneralHotKeys.Tag = appHotKeysSettings;
            Panels.Add(appHotKeysSettings);

            tviGeneralLogging = new TreeViewItem();
            tviGeneral.Items.Add(tviGeneralLogging);
            appLoggerSettings = new AppLoggerConfigPanel();
            appLoggerSettings.Visibility = Visibility.Hidden;
            appLoggerSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(appLoggerSettings);
            tviGeneralLogging.Tag = appLoggerSettings;
            Panels.Add(appLoggerSettings);

            tviScreenSaver = new TreeViewItem();
            tvItems.Items.Add(tviScreenSaver);
            screenSaverSettings = new ScreenSaverConfigPanel();
            screenSaverSettings.Visibility = Visibility.Hidden;
            screenSaverSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(screenSaverSettings);
            tviScreenSaver.Tag = screenSaverSettings;
            Panels.Add(screenSaverSettings);
            // Hidden items still own panels in Panels, so their settings are still updated and
            // saved.
            if (App.Type == AppType.Player || App.Type == AppType.Keyboard)
            {
                tviScreenSaver.Visibility = Visibility.Collapsed;
            }

            // The player item is created in every build. Where it is placed and whether it shows
            // depend on App.Type.
            tviPlayer = new TreeViewItem();
            // In Professional and ZALTATRO builds the player page sits under the screen saver. In the
            // other builds it is a top-level item.
            if (App.Type == AppType.Professional || App.Type == AppType.ZALTATRO) tviScreenSaver.Items.Add(tviPlayer);
            else tvItems.Items.Add(tviPlayer);
            playerSettings = new PlayerConfigPanel();
            playerSettings.Visibility = Visibility.Hidden;
            playerSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(playerSettings);
            tviPlayer.Tag = playerSettings;
            Panels.Add(playerSettings);
            // Shown only in Player, Professional and ZALTATRO builds.
            if (App.Type != AppType.Player && App.Type != AppType.Professional && App.Type != AppType.ZALTATRO)
            {
                tviPlayer.Visibility = Visibility.Collapsed;
            }

            tviUserInterface = new TreeViewItem();
            tvItems.Items.Add(tviUserInterface);
            userInterfaceSettings = new UserInterfaceConfigPanel();
            userInterfaceSettings.Visibility = Visibility.Hidden;
            userInterfaceSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(userInterfaceSettings);
            tviUserInterface.Tag = userInterfaceSettings;
            Panels.Add(userInterfaceSettings);
            // Collapsing this parent item hides the info bar and skin items inside it as well.
            if (App.Type == AppType.Player) tviUserInterface.Visibility = Visibility.Collapsed;

            tviUserInterfaceInfoBar = new TreeViewItem();
            tviUserInterface.Items.Add(tviUserInterfaceInfoBar);
            infoBarSettings = new InfoBarConfigPanel();
            infoBarSettings.Visibility = Visibility.Hidden;
            infoBarSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(infoBarSettings);
            tviUserInterfaceInfoBar.Tag = infoBarSettings;
            Panels.Add(infoBarSettings);
            // The info bar page is hidden whenever App.CanShowInfoBar is false.
            if (!App.CanShowInfoBar) tviUserInterfaceInfoBar.Visibility = Visibility.Collapsed;

            tviUserInterfaceSkin = new TreeViewItem();
            tviUserInterface.Items.Add(tviUserInterfaceSkin);
            selectSkinSettings = new SelectSkinConfigPanel();
            selectSkinSettings.Visibility = Visibility.Hidden;
            selectSkinSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(selectSkinSettings);
            tviUserInterfaceSkin.Tag = selectSkinSettings;
            Panels.Add(selectSkinSettings);
            // In Player builds this item is collapsed on its own as well as through its parent.
            if (App.Type == AppType.Player) tviUserInterfaceSkin.Visibility = Visibility.Collapsed;

            tviSendMail = new TreeViewItem();
            tvItems.Items.Add(tviSendMail);
            appMailSettings = new AppMailConfigPanel();
            appMailSettings.Visibility = Visibility.Hidden;
            appMailSettings.ModifySettings += OnModifySettings;
            // Only the mail panel raises ShowPanel. OnShowPanel uses it to jump to one of the mail
            // sub-pages.
            appMailSettings.ShowPanel += OnShowPanel;
            panelContainer.Children.Add(appMailSettings);
            tviSendMail.Tag = appMailSettings;
            Panels.Add(appMailSettings);

            // The mail sub-pages are always created and registered, but they are attached to the
            // tree only when the feature or module is available.
            tviSendMailWrite = new TreeViewItem();
            sendMailSettings = new SendMailConfigPanel();
            sendMailSettings.Visibility = Visibility.Hidden;
            sendMailSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(sendMailSettings);
            tviSendMailWrite.Tag = sendMailSettings;
            Panels.Add(sendMailSettings);
            // Both conditions must hold for the write page to join the tree.
            if (App.CanSendMail && App.CanAddToMailAdditionalMessage)
                tviSendMail.Items.Add(tviSendMailWrite);

            tviSendMailRead = new TreeViewItem();
            readMailSettings = new ReadMailConfigPanel();
            readMailSettings.Visibility = Visibility.Hidden;
            readMailSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(readMailSettings);
            tviSendMailRead.Tag = readMailSettings;
            Panels.Add(readMailSettings);
            if (Module.CanUseModule(ModuleType.ReadMail))
                tviSendMail.Items.Add(tviSendMailRead);

            tviSendMailPostcards = new TreeViewItem();
            postcardsSettings = new PostcardsConfigPanel();
            postcardsSettings.Visibility = Visibility.Hidden;
            postcardsSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(postcardsSettings);
            tviSendMailPostcards.Tag = postcardsSettings;
            Panels.Add(postcardsSettings);
            if (Module.CanUseModule(ModuleType.PostCards))
                tviSendMail.Items.Add(tviSendMailPostcards);

            tviWebExplorer = new TreeViewItem();
            tvItems.Items.Add(tviWebExplorer);
            webExGeneralSettings = new WebExplorerGeneralConfigPanel();
            webExGeneralSettings.Visibility = Visibility.Hidden;
            webExGeneralSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(webExGeneralSettings);
            tviWebExplorer.Tag = webExGeneralSettings;
            Panels.Add(webExGeneralSettings);
            // Shown only in Professional, ZALTATRO, Basic and Lite builds. Its three sub-pages are
            // inside it and disappear with it.
            if (App.Type != AppType.Professional && App.Type != AppType.ZALTATRO && App.Type != AppType.Basic && App.Type != AppType.Lite)
            {
                tviWebExplorer.Visibility = Visibility.Collapsed;
            }

            tviWebExplorerFilter = new TreeViewItem();
            tviWebExplorer.Items.Add(tviWebExplorerFilter);
            webExFilterSettings = new WebExplorerFilterConfigPanel();
            webExFilterSettings.Visibility = Visibility.Hidden;
            webExFilterSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(webExFilterSettings);
            tviWebExplorerFilter.Tag = webExFilterSettings;
            Panels.Add(webExFilterSettings);

            tviWebExplorerFavorites = new TreeViewItem();
            tviWebExplorer.Items.Add(tviWebExplorerFavorites);
            webExFavoritesSettings = new WebExplorerFavoritesConfigPanel();
            webExFavoritesSettings.Visibility = Visibility.Hidden;
            webExFavoritesSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(webExFavoritesSettings);
            tviWebExplorerFavorites.Tag = webExFavoritesSettings;
            Panels.Add(webExFavoritesSettings);

            tviWebExplorerApps = new TreeViewItem();
            tviWebExplorer.Items.Add(tviWebExplorerApps);
            webExAppsSettings = new WebExplorerAppsConfigPanel();
            webExAppsSettings.Visibility = Visibility.Hidden;
            webExAppsSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(webExAppsSettings);
            tviWebExplorerApps.Tag = webExAppsSettings;
            Panels.Add(webExAppsSettings);

            // The WatchDog item holds the general lockdown panel itself, with five sub-pages below
            // it.
            tviWatchDog = new TreeViewItem();
            tvItems.Items.Add(tviWatchDog);
            wdGeneralSettings = new WatchDogGeneralConfigPanel();
            wdGeneralSettings.Visibility = Visibility.Hidden;
            wdGeneralSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(wdGeneralSettings);
            tviWatchDog.Tag = wdGeneralSettings;
            Panels.Add(wdGeneralSettings);

            tviWatchDogKeyboard = new TreeViewItem();
            tviWatchDog.Items.Add(tviWatchDogKeyboard);
            wdKeyboardSettings = new WatchDogKeyboardConfigPanel();
            wdKeyboardSettings.Visibility = Visibility.Hidden;
            wdKeyboardSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(wdKeyboardSettings);
            tviWatchDogKeyboard.Tag = wdKeyboardSettings;
            Panels.Add(wdKeyboardSettings);

            tviWatchDogWindows = new TreeViewItem();
            tviWatchDog.Items.Add(tviWatchDogWindows);
            wdWindowsSettings = new WatchDogWindowsConfigPanel();
            wdWindowsSettings.Visibility = Visibility.Hidden;
            wdWindowsSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(wdWindowsSettings);
            tviWatchDogWindows.Tag = wdWindowsSettings;
            Panels.Add(wdWindowsSettings);

            tviWatchDogTasks = new TreeViewItem();
            tviWatchDog.Items.Add(tviWatchDogTasks);
            wdTasksSettings = new WatchDogTasksConfigPanel();
            wdTasksSettings.Visibility = Visibility.Hidden;
            wdTasksSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(wdTasksSettings);
            tviWatchDogTasks.Tag = wdTasksSettings;
            Panels.Add(wdTasksSettings);

            tviWatchDogAudio = new TreeViewItem();
            tviWatchDog.Items.Add(tviWatchDogAudio);
            wdAudioSettings = new WatchDogAudioConfigPanel();
            wdAudioSettings.Visibility = Visibility.Hidden;
            wdAudioSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(wdAudioSettings);
            tviWatchDogAudio.Tag = wdAudioSettings;
            Panels.Add(wdAudioSettings);

            tviWatchDogSystem = new TreeViewItem();
            tviWatchDog.Items.Add(tviWatchDogSystem);
            wdSystemSettings = new WatchDogSystemConfigPanel();
            wdSystemSettings.Visibility = Visibility.Hidden;
            wdSystemSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(wdSystemSettings);
            tviWatchDogSystem.Tag = wdSystemSettings;
            Panels.Add(wdSystemSettings);
            // System lockdown pages are hidden for LAN and Web editing, but the panel still takes
            // part in UpdateAllPanels.
            if (App.ConfigMode == ConfigMode.Lan || App.ConfigMode == ConfigMode.Web)
                tviWatchDogSystem.Visibility = Visibility.Collapsed;

            tviKeyboard = new TreeViewItem();
            tvItems.Items.Add(tviKeyboard);
            keyboardGeneralSettings = new KeyboardGeneralConfigPanel();
            keyboardGeneralSettings.Visibility = Visibility.Hidden;
            keyboardGeneralSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(keyboardGeneralSettings);
            tviKeyboard.Tag = keyboardGeneralSettings;
            Panels.Add(keyboardGeneralSettings);

            // One binding is shared by both keyboard sub-items, so they are enabled only while the
            // keyboard is enabled on the general keyboard panel.
            Binding bind = new Binding();
            // The binding reads the keyboard panel's IsKeyboardEnabled dependency property.
            bind.Source = keyboardGeneralSettings;
            bind.Path = new PropertyPath(KeyboardGeneralConfigPanel.IsKeyboardEnabledProperty);

            tviKeyboardWindow = new TreeViewItem();
            tviKeyboard.Items.Add(tviKeyboardWindow);
            keyboardWindowSettings = new KeyboardWindowConfigPanel();
            keyboardWindowSettings.Visibility = Visibility.Hidden;
            keyboardWindowSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(keyboardWindowSettings);
            tviKeyboardWindow.Tag = keyboardWindowSettings;
            Panels.Add(keyboardWindowSettings);
            // The binding drives IsEnabled, so a disabled sub-item cannot be selected by clicking
            // but still holds its panel.
            BindingOperations.SetBinding(tviKeyboardWindow, TreeViewItem.IsEnabledProperty, bind);

            tviKeyboardInterface = new TreeViewItem();
            tviKeyboard.Items.Add(tviKeyboardInterface);
            keyboardInterfaceSettings = new KeyboardInterfaceConfigPanel();
            keyboardInterfaceSettings.Visibility = Visibility.Hidden;
            keyboardInterfaceSettings.ModifySettings += OnModifySettings;
            panelContainer.Children.Add(keyboardInterfaceSettings);
            tviKeyboardInterface.Tag = keyboardInterfaceSettings;
            Panels.Add(keyboardInterfaceSettings);
            BindingOperations.SetBinding(tviKeyboardInterface, TreeViewItem.IsEnabledProperty, bind);

            // The keyboard branch is hidden in Basic, Informer and Player builds and expanded in
            // every other build.
            if (App.Type == AppType.Basic || App.Type == AppType.Informer || App.Type == AppType.Player)
            {
                tviKeyboard.Visibility = Visibility.Collapsed;
            }
            else
            {
                tviKeyboard.IsExpanded = true;
            }

            // Expands the main branches so their sub-pages are visible at start.
            tviGeneral.IsExpanded = true;
            tviScreenSaver.IsExpanded = true;
            tviWatchDog.IsExpanded = true;
            tviWebExplorer.IsExpanded = true;
            tviSendMail.IsExpanded = true;
            if (tviUserInterface != null) tviUserInterface.IsExpanded = true;

            // Mode, the value passed to the constructor, is checked here, whereas
            // SetCurrentLanguage reads App.ConfigMode.
            if (Mode == ConfigMode.Lan || Mode == ConfigMode.Web)
            {
                // SetCurrentLanguage, which OpenDocument runs later during load, sets this again
                // from App.ConfigMode. After a successful load, that later value is the one that
                // stays.
                rgLanConfig.Visibility = Visibility.Visible;
            }
        }

        //
        // Import/Export
        //

        private void DoImport()
        {
            // Import goes to the LAN kiosk dialog in LAN mode, to the web kiosk dialog in Web
            // mode, and to a plain file import in any other mode.
            if (Mode == ConfigMode.Lan)
            {
                DoImportFromLanKiosk();
            }
            else if (Mode == ConfigMode.Web)
            {
                DoImportFromWebKiosk();
            }
            else
            {
                Import();
            }
        }

        private void DoExport()
        {
            // Export follows the same three-way choice as DoImport, also based on Mode.
            if (Mode == ConfigMode.Lan)
            {
                DoExportToLanKiosk();
            }
            else if (Mode == ConfigMode.Web)
            {
                DoExportToWebKiosk();
            }
            else
            {
                Export();
            }
        }

        /// <summary>
        /// Stops at once if the save prompt is cancelled or its save fails. Otherwise it asks for a
        /// target path with the INI extension as default, and ExportDialog writes there. Its result
        /// is not checked.
        /// </summary>
        public void Export()
        {
            if (!SaveChanges()) return;

            Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog();
            saveFile.DefaultExt = C.Exts.INI;
            saveFile.Filter = App.ConfigText("FileDialog_Filter");
            if (saveFile.ShowDialog() == true)
            {
                ExportDialog.Execute(saveFile.FileName);
            }
        }

        /// <summary>
        /// The imported file lands in the application's settings file. A successful import reloads
        /// that file into the editor, whatever FileName was before.
        /// </summary>
        public void Import()
        {
            if (!SaveChanges()) return;

            Microsoft.Win32.OpenFileDialog openFile = new Microsoft.Win32.OpenFileDialog();
            openFile.Filter = App.ConfigText("FileDialog_Filter");
            if (openFile.ShowDialog() == true)
            {
                if (ImportDialog.Execute(openFile.FileName))
                {
                    OpenDocument(App.SettingsFilePath);
                }
            }
        }

        /// <summary>
        /// Closing the source dialog without OK does nothing. A file or a LAN kiosk can be the
        /// source, and either one reloads the settings file when its import reports success.
        /// </summary>
        private void DoImportFromLanKiosk()
        {
            SelectImportSourceDialog dlg = new SelectImportSourceDialog();
            dlg.Owner = this;
            if (dlg.ShowDialog() == true)
            {
                if (dlg.IsFromFile)
                {
                    if (ImportDialog.Execute(dlg.FilePath))
                    {
                        OpenDocument(App.SettingsFilePath);
                    }
                }
                else if (dlg.IsFromKiosk)
                {
                    // The dialog gets this window as owner. Its true result leads to a reload of
                    // App.SettingsFilePath.
                    if (ImportSettingsFromLanKioskDialog.Execute(dlg.LanKiosk, this))
                    {
                        OpenDocument(App.SettingsFilePath);
                    }
                }
            }
        }

        /// <summary>
        /// The target can be a file or a set of LAN kiosks. The message bar choice and its timeout
        /// are passed on to the kiosk export.
        /// </summary>
        private void DoExportToLanKiosk()
        {
            SelectExportTargetDialog dlg = new SelectExportTargetDialog();
            dlg.Owner = this;
            if (dlg.ShowDialog() == true)
            {
                if (dlg.IsToFile)
                {
                    // The path from the target dialog may be relative and is made absolute before
                    // export.
                    ExportDialog.Execute(App.GetAbsoluteFilePath(dlg.FilePath));
                }
                else if (dlg.IsToLanKiosks)
                {
                    // Sends to every kiosk selected in the dialog.
                    ExportSettingsToLanKiosksDialog.Execute(dlg.SelectedLanKiosks, this, dlg.ShowMessageBar, dlg.MessageBarTimeout);
                }
            }
        }

        /// <summary>
        /// Unlike the LAN version, every outcome gets a message. Success reloads the settings and
        /// says so. A failed import and a closed source dialog both show the error text.
        /// </summary>
        private void DoImportFromWebKiosk()
        {
            SelectImportSourceDialog dlg = new SelectImportSourceDialog();
            dlg.Owner = this;
            if (dlg.ShowDialog() == true)
            {
                if (dlg.IsFromFile)
                {
                    if (ImportDialog.Execute(dlg.FilePath))
                    {
                        OpenDocument(App.SettingsFilePath);
                        MessageBox.Show(this, App.ConfigText("ImportSettings_Success"), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(this, App.ConfigText("ImportSettings_Error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else if (dlg.IsFromKiosk)
                {
                    // The kiosk ID and the ImportUserFiles choice come from the source dialog.
                    if (ImportSettingsFromWebKioskDialog.Execute(dlg.WebKioskID, this, dlg.ImportUserFiles))
                    {
                        OpenDocument(App.SettingsFilePath);
                        MessageBox.Show(this, App.ConfigText("ImportSettings_Success"), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(this, App.ConfigText("ImportSettings_Error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show(this, App.ConfigText("ImportSettings_Error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same choice as the LAN export, with the ExportUserFiles flag added for web kiosks. No
        /// message is shown here.
        /// </summary>
        private void DoExportToWebKiosk()
        {
            SelectExportTargetDialog dlg = new SelectExportTargetDialog();
            dlg.Owner = this;
            if (dlg.ShowDialog() == true)
            {
                if (dlg.IsToFile)
                {
                    ExportDialog.Execute(App.GetAbsoluteFilePath(dlg.FilePath));
                }
                else if (dlg.IsToWebKiosks)
                {
                    ExportSettingsToWebKiosksDialog.Execute(dlg.SelectedWebKiosks, this, dlg.ShowMessageBar, dlg.MessageBarTimeout, dlg.ExportUserFiles);
                }
            }
        }

        /// <summary>
        /// The web-config dialogs take this window in their constructor and run modally.
        /// </summary>
        private void WebConfigKiosksDialog()
        {
            WebConfigKiosksDialog dlg = new WebConfigKiosksDialog(this);
            dlg.ShowDialog();
        }

        private void WebConfigGroupsDialog()
        {
            WebConfigGroupsDialog dlg = new WebConfigGroupsDialog(this);
            dlg.ShowDialog();
        }

        /// <summary>
        /// After the users dialog closes, the name in the status bar is read again so that edits to
        /// the logged-in user show. The user type text is not refreshed here.
        /// </summary>
        private void WebConfigUsersDialog()
        {
            WebConfigUsersDialog dlg = new WebConfigUsersDialog(this);
            dlg.ShowDialog();

            tbUserName.Text = String.Format(App.ConfigText("ConfigWindow__tbUserName"),
                App.WebConfigLogin.WebConfigUser.FirstName, App.WebConfigLogin.WebConfigUser.LastName);
        }

        /// <summary>
        /// Opens with any pending settings, or null if none are pending since the last save. OK
        /// marks the document modified and keeps the result until the next save, when
        /// SaveLanguageSetting stores it.
        /// </summary>
        private void WebConfigClientSettingsDialog()
        {
            WebConfigClientSettingsDialog dlg = new WebConfigClientSettingsDialog(this, webConfigSettings);
            if (dlg.ShowDialog() == true)
            {
                IsModify = true;
                webConfigSettings = Json.Clone(dlg.WebConfigSettings);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Returns true only when the file was written. A dismissed dialog, a false result from
        /// Json.Serialize or an exception return false and leave the dirty flag set. SaveAs and
        /// SaveCopyAs always ask for a path, and Save asks only for a new document.
        /// </summary>
        public bool SaveDocument(SaveType type)
        {
            string saveFileName = this.FileName;
            // A dialog is shown for SaveAs, for SaveCopyAs, or when no file name is known yet. A
            // new document is offered the default name "NEW CONFIG".
            if ((type == SaveType.SaveAs) || (type == SaveType.SaveCopyAs) || (String.IsNullOrWhiteSpace(saveFileName)))
            {
                Microsoft.Win32.SaveFileDialog saveDlg = new Microsoft.Win32.SaveFileDialog();
                if (!String.IsNullOrWhiteSpace(saveFileName))
                {
                    // For an existing path such as "D:\k\a.json", the dialog opens in "D:\k" with
                    // "a.json" filled in.
                    saveDlg.InitialDirectory = Path.GetDirectoryName(saveFileName);
                    saveDlg.FileName = Path.GetFileName(saveFileName);
                }
                else
                {
                    saveDlg.FileName = "NEW CONFIG";
                }

                // The dialog is owned by this window, which blocks the window while it is open.
                bool? ret = saveDlg.ShowDialog(this);
                // A dismissed dialog returns false, which SaveChanges passes on, so close, open
                // and new are abandoned.
                if (ret != true) return false;
                saveFileName = saveDlg.FileName;
            }

            try
            {
                // The panels must push their values into App.Settings before it is serialized, or
                // the file would hold stale values.
                UpdateAllPanels();
                // SettingsSaved is set only on a successful write. Execute returns it to the
                // caller once the window closes.
                if (Json.Serialize<AppSettings>(App.Settings, saveFileName))
                    SettingsSaved = true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Any exception from the panels, the helper start or serialization ends up here,
                // and the save counts as failed.
                App.ReportException(ex);
                return false;
            }

            // The language and any pending web-config settings are stored in user settings on
            // every successful save path.
            SaveLanguageSetting();

            // SaveCopyAs writes the file but keeps the current name and dirty state, so the editor
            // stays on the original document.
            if (type != SaveType.SaveCopyAs)
            {
                // In Local mode FileName is left alone, so the title never shows a path and the
                // file is always the application's settings file.
                if (Mode != ConfigMode.Local) FileName = saveFileName;
                this.IsModify = false;
            }

            return true;
        }

        /// <summary>
        /// Replaces App.Settings with new defaults and reloads every panel from them. It returns
        /// false if the save prompt is cancelled. In Local mode fileName keeps its old value, so
        /// the next Save writes there without asking.
        /// </summary>
        public bool NewDocument()
        {
            if (!SaveChanges()) return false;

            App.Settings = new AppSettings();
            SetCurrentLanguage();
            // The backing field is set directly to skip SetTitle. In non-Local mode the FileName
            // setter just below refreshes the title anyway.
            modify = false;
            if (Mode != ConfigMode.Local) FileName = null;

            return true;
        }

        /// <summary>
        /// Guards every action that would drop unsaved edits: new, open, import, export and
        /// closing. It returns true to go on. Yes goes on only if the save succeeds, No drops the
        /// edits, and Cancel stops. The prompt has no owner window.
        /// </summary>
        private bool SaveChanges()
        {
            if (!IsModify) return true;
            switch (MessageBox.Show(App.ConfigText("ConfigWindow__MessageBox__SaveChanges"), App.Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes: return SaveDocument(SaveType.Save);
                case MessageBoxResult.No: return true;
                case MessageBoxResult.Cancel: return false;
            }
            // This is reached only for a result other than Yes, No or Cancel, and it is treated as
            // a cancel.
            return false;
        }

        /// <summary>
        /// With a null or blank path, the user picks a file in an unfiltered open dialog. If
        /// deserializing throws, the error is reported, App.Settings keeps its old value and the
        /// dirty flag and file name are unchanged.
        /// </summary>
        public bool OpenDocument(string newFileName)
        {
            if (!SaveChanges()) return false;

            if (String.IsNullOrWhiteSpace(newFileName))
            {
                Microsoft.Win32.OpenFileDialog openDlg = new Microsoft.Win32.OpenFileDialog();
                bool? ret = openDlg.ShowDialog();
                if (ret != true) return false;
                newFileName = openDlg.FileName;
            }

            try
            {
                // SetCurrentLanguage is what pushes the loaded settings into every panel through
                // InitializeControls, so it must follow the assignment.
                App.Settings = Json.Deserialize<AppSettings>(newFileName);
                SetCurrentLanguage();
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }

            // A freshly loaded document counts as unchanged. The title refreshes through the
            // FileName setter just below in non-Local mode.
            modify = false;
            // In Local mode the private field is set without refreshing the title, because the
            // title never shows the file name in that mode.
            if (Mode != ConfigMode.Local) FileName = newFileName; else fileName = App.SettingsFilePath;

            return true;
        }

        /// <summary>
        /// Shows the editor modally and returns whether any save succeeded before it closed.
        /// </summary>
        public static bool Execute(Window owner, ConfigMode configMode)
        {
            ConfigWindow cfg = new ConfigWindow(configMode, owner);
            cfg.ShowDialog();
            return cfg.SettingsSaved;
        }

        #endregion

        #region Handlers

        /// <summary>
        /// The order matters. InitPanels must come before SetAllLanguageStrings, which uses the
        /// tree items, and both must come before OpenDocument, whose SetCurrentLanguage reloads the
        /// panels and selects the General item.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitPanels();
            SetAllLanguageStrings();
            // A load failure here is reported, but the window still opens with the defaults.
            OpenDocument(App.SettingsFilePath);

            // The View ribbon group, which holds the keyboard toggle, is shown only when the
            // virtual keyboard is enabled.
            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
                rgView.Visibility = Visibility.Visible;
            }
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            ConfigLoginDialog.Execute(this);
        }

        /// <summary>
        /// Switching language relabels everything at once. It also marks the document modified,
        /// because the choice reaches user settings only through SaveLanguageSetting on a later
        /// save.
        /// </summary>
        private void btnEnglish_Click(object sender, RoutedEventArgs e)
        {
            App.ConfigLang = Lang.en;
            SetAllLanguageStrings();
            this.IsModify = true;
        }

        private void btnPolish_Click(object sender, RoutedEventArgs e)
        {
            App.ConfigLang = Lang.pl;
            SetAllLanguageStrings();
            this.IsModify = true;
        }

        private void btnNewDocument_Click(object sender, RoutedEventArgs e)
        {
            NewDocument();
        }

        private void btnOpenDocument_Click(object sender, RoutedEventArgs e)
        {
            // Passing null makes OpenDocument show its file dialog.
            OpenDocument(null);
        }

        private void btnSaveDocument_Click(object sender, RoutedEventArgs e)
        {
            // The result is ignored. A failed save leaves the dirty flag and the title asterisk in
            // place.
            SaveDocument(SaveType.Save);
        }

        private void btnSaveAsDocument_Click(object sender, RoutedEventArgs e)
        {
            SaveDocument(SaveType.SaveAs);
        }

        /// <summary>
        /// Runs on every selection change, including the one that SetCurrentLanguage and
        /// OnShowPanel cause. Items without a Tag leave the current panel showing. Otherwise all
        /// visible panels are hidden before the tagged one is shown, so exactly one panel is
        /// visible.
        /// </summary>
        private void tvItems_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (tvItems.SelectedItem == null) return;
            TreeViewItem item = tvItems.SelectedItem as TreeViewItem;
            if (item == null) return;

            if (item.Tag != null)
            {
                foreach (ConfigPanel panel in Panels)
                {
                    // Hidden, not Collapsed, is used, so every panel stays in layout inside the
                    // shared container.
                    if (panel.Visibility == Visibility.Visible) panel.Visibility = Visibility.Hidden;
                }
                (item.Tag as ConfigPanel).Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shared handler for every panel's ModifySettings event.
        /// </summary>
        private void OnModifySettings(object sender, RoutedEventArgs e)
        {
            IsModify = true;
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            App.ShowHelp();
        }

        /// <summary>
        /// A success message is shown only when App.RegisterApp returns true.
        /// </summary>
        private void btnRegistration_Click(object sender, RoutedEventArgs e)
        {
            if (App.RegisterApp(this))
            {
                string strInfo = App.ConfigText("ConfigWindow_RegSuccess");
                MessageBox.Show(strInfo, App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            App.BuyApp();
        }

        private void btnSupport_Click(object sender, RoutedEventArgs e)
        {
            App.SupportApp();
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            Hide();
            // The window is hidden while the update check runs and is shown again after it
            // returns.
            App.CheckForUpdates();
            Show();
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            App.ShowAppInfo();
        }

        /// <summary>
        /// Works only when the virtual keyboard is enabled. Each toggle, whether it shows or hides
        /// the keyboard, rebuilds the keys and relabels them for App.AppHKL. App.DoEvents runs
        /// between the steps.
        /// </summary>
        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Visibility = btnKeyboard.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;

                App.DoEvents();
                keyboard.InitKeys();
                App.DoEvents();
                keyboard.UpdateDefaultKeysTextAndBold(App.AppHKL);
                App.DoEvents();
            }
        }

        /// <summary>
        /// Lets a panel ask for another page to be shown by selecting that page's tree item.
        /// Selecting it fires tvItems_SelectedItemChanged. A sub-page that InitPanels left out of
        /// the tree is not visible, so the request does nothing. Types not listed are ignored.
        /// </summary>
        private void OnShowPanel(object sender, ShowPanelEventArgs e)
        {
            switch (e.Type)
            {
                case ConfigPanelType.SendMail:
                    if (tviSendMailWrite.IsVisible && Panels.Contains(sendMailSettings))
                        tviSendMailWrite.IsSelected = true;
                    break;
                case ConfigPanelType.ReadMail:
                    if (tviSendMailRead.IsVisible && Panels.Contains(readMailSettings))
                        tviSendMailRead.IsSelected = true;
                    break;
                case ConfigPanelType.Postcards:
                    if (tviSendMailPostcards.IsVisible && Panels.Contains(postcardsSettings))
                        tviSendMailPostcards.IsSelected = true;
                    break;
            }
        }

        #endregion

        #region Handlers.Reports

        /// <summary>
        /// Opens the LAN kiosks dialog modally with this window as owner.
        /// </summary>
        private void Report_LanKiosks_Click(object sender, RoutedEventArgs e)
        {
            LanKiosksDialog.Execute(this);
        }

        #endregion

        #region Handlers.WebConfig

        private void Report_WebConfigKiosks_Click(object sender, RoutedEventArgs e)
        {
            WebConfigKiosksDialog();
        }

        private void Report_WebConfigGroups_Click(object sender, RoutedEventArgs e)
        {
            WebConfigGroupsDialog();
        }

        private void Report_WebConfigUsers_Click(object sender, RoutedEventArgs e)
        {
            WebConfigUsersDialog();
        }

        private void btnWebConfigClientSettings_Click(object sender, RoutedEventArgs e)
        {
            WebConfigClientSettingsDialog();
        }

        #endregion

        #region Ribbon

        /// <summary>
        /// Collapses the first row of the ribbon template to zero height.
        /// </summary>
        private void ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            // The first row of the ribbon's template grid is collapsed to zero height. If the
            // template has no Grid as its first child, this does nothing.
            Grid child = System.Windows.Media.VisualTreeHelper.GetChild((DependencyObject)sender, 0) as Grid;
            if (child != null)
            {
                child.RowDefinitions[0].Height = new GridLength(0.0);
            }
        }

        /// <summary>
        /// The menu and ribbon import and export entries all go through DoImport and DoExport, so
        /// they behave the same.
        /// </summary>
        private void miExport_Click(object sender, RoutedEventArgs e)
        {
            DoExport();
        }

        private void miImport_Click(object sender, RoutedEventArgs e)
        {
            DoImport();
        }

        private void Ribbon_Import_Click(object sender, RoutedEventArgs e)
        {
            DoImport();
        }

        /// <summary>
        /// The LAN and web screen capture buttons open the same dialog.
        /// </summary>
        private void Report_RemoteScreenCapture_Click(object sender, RoutedEventArgs e)
        {
            RemoteScreenCaptureDialog.Execute(this);
        }

        private void Report_RemoteScreenCaptureWeb_Click(object sender, RoutedEventArgs e)
        {
            RemoteScreenCaptureDialog.Execute(this);
        }

        private void Ribbon_Export_Click(object sender, RoutedEventArgs e)
        {
            DoExport();
        }

        /// <summary>
        /// Each report opens as a modal child of this window.
        /// </summary>
        private void btnReport_ClickCounter_Click(object sender, RoutedEventArgs e)
        {
            ClickCounterReport dlg = new ClickCounterReport();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void btnReport_AppEvents_Click(object sender, RoutedEventArgs e)
        {
            AppEventsReport dlg = new AppEventsReport();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void btnReport_WebBrowser_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserReport dlg = new WebBrowserReport();
            dlg.Owner = this;
            dlg.ShowDialog();
        }
        /// <summary>
        /// Each exit item records its exit type and then closes. Closing runs Window_Closing, which
        /// can still cancel and reset the type.
        /// </summary>
        private void miExit_Click(object sender, RoutedEventArgs e)
        {
            ExitType = ExitConfigType.None;
            Close();
        }

        private void miExitWithLogoff_Click(object sender, RoutedEventArgs e)
        {
            ExitType = ExitConfigType.Logoff;
            Close();
        }

        private void miExitWithRestartSys_Click(object sender, RoutedEventArgs e)
        {
            ExitType = ExitConfigType.RestartSys;
            Close();
        }

        private void miExitWithShutdownSys_Click(object sender, RoutedEventArgs e)
        {
            ExitType = ExitConfigType.ShutdownSys;
            Close();
        }

        /// <summary>
        /// Runs once the close has gone through. It frees the keyboard control, may relaunch the
        /// kiosk program, asks the application to shut down, and then carries out any log-off,
        /// restart or shutdown.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (App.VirtualKeyboardEnabled && keyboard != null) keyboard.DestroyKeyboardCtrl();

            // The kiosk application is relaunched only on a plain exit and only when this editor
            // was started from it. A log-off, restart or shutdown exit leaves it closed.
            if ((ExitType == ExitConfigType.None) && App.CommandLine.ConfigfromApp)
            {
                // The relaunched executable is this same program, as the kiosk of App.Type.
                Process process = new Process
                {
                    StartInfo =
                    {
                        FileName = App.ExeFilePath,
                        Arguments = App.GetRunArguments(ConfigMode.None) + String.Format(C.CommandLine.ConfigFromAppPattern, C.CommandLine.AppFromConfig)
                    }
                };
                // The relaunch uses the run arguments for ConfigMode.None, followed by
                // ConfigFromAppPattern filled with the AppFromConfig switch.
                process.Start();
            }

            // Application.Shutdown only asks the dispatcher to stop, so the log-off, restart or
            // shutdown calls below still run after it.
            Application.Current.Shutdown();

            // Only one exit type is set at a time, so at most one of these system calls runs.
            if (ExitType == ExitConfigType.Logoff) Sys.LogOff();
            else if (ExitType == ExitConfigType.RestartSys) Sys.RebootComputer();
            if (ExitType == ExitConfigType.ShutdownSys) Sys.ShutDownComputer();
        }

        /// <summary>
        /// Same save gate as the other actions, so unsaved edits are handled before the window goes
        /// away.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing is blocked when the user picks Cancel at the save prompt, or when the save
            // itself fails or its file dialog is dismissed.
            if (!SaveChanges())
            {
                e.Cancel = true;
                // Resets the exit type so that cancelling the save prompt also cancels a pending
                // log-off, restart or shutdown chosen from the menu.
                ExitType = ExitConfigType.None;
            }
        }

        /// <summary>
        /// Places and sizes the window after its content is first rendered, at 80% of the monitor
        /// with a 10% margin on the left and top. For example, a 1920x1080 monitor at 0,0 gives
        /// Left 192, Top 108, Width 1536 and Height 864. The tree column is then fixed at 250 units
        /// wide.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            
            Rect bounds = OwnerWindow != null ? Screens.GetMonitorBounds(OwnerWindow) : Screens.GetPrimaryMonitorBounds();
            Left = bounds.Left + 0.1 * bounds.Width;
            Top = bounds.Top + 0.1 * bounds.Height;
            this.Width = bounds.Width * 0.8;
            this.Height = bounds.Height * 0.8;
            first_col_grid.Width = new GridLength(250.0);
            App.DoEvents();
        }

        /// <summary>
        /// Opens the kiosk activity window modally. Its button shows only in Web mode.
        /// </summary>
        private void btnReportKioskActivity_Click(object sender, RoutedEventArgs e)
        {
            KioskActivityWindow dlg = new KioskActivityWindow();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        #endregion

    }

    #region MyLicenseProvider

    /// <summary>
    /// A LicenseProvider that returns null from GetLicense for every request, which is how a
    /// provider reports that no license was granted.
    /// </summary>
    class MyLicenseProvider : LicenseProvider
    {
        public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return null;
        }
    }

    #endregion

}
