/*
 * Holds the application's global hot-key bindings, one HotKey per action, and maps a pressed
 * virtual key back to the action it triggers. Each property creates its default binding on first
 * read, so a new instance works without setup, and a setter can replace any binding. TestKey reads
 * every property in a fixed order and asks each HotKey whether it matches the key code. It returns
 * the first matching HotKeyType, or HotKeyType.None when nothing matches.
 */
using System.Windows.Forms;


namespace LorroTra
{
    /// <summary>
    /// Two properties can be given the same combination; nothing here rejects that, and TestKey
    /// reports whichever of them it checks first.
    /// </summary>
    public class AppHotKeys
    {
        //Základní akce
        HotKey closeAppKey = null;
        /// <summary>
        /// Every default is Alt+Shift plus one letter and starts enabled, here Alt+Shift+X. The
        /// getter tests for null, so assigning null does not remove the action: the next read
        /// recreates the default binding. The same lazy pattern repeats for every property below.
        /// </summary>
        public HotKey CloseAppKey { get { if (closeAppKey == null) closeAppKey = new HotKey() { HotKeyType = HotKeyType.CloseApp, KeyCode = VirtualKeys.X, Enabled = true, Alt = true, Shift = true }; return closeAppKey; } set { closeAppKey = value; } }

        HotKey runConfigKey = null;
        public HotKey RunConfigKey { get { if (runConfigKey == null) runConfigKey = new HotKey() { HotKeyType = HotKeyType.RunConfigurator, KeyCode = VirtualKeys.C, Enabled = true, Alt = true, Shift = true }; return runConfigKey; } set { runConfigKey = value; } }

        HotKey showAppInfoKey = null;
        public HotKey ShowAppInfoKey { get { if (showAppInfoKey == null) showAppInfoKey = new HotKey() { HotKeyType = HotKeyType.ShowAppInfo, KeyCode = VirtualKeys.I, Enabled = true, Alt = true, Shift = true }; return showAppInfoKey; } set { showAppInfoKey = value; } }

        HotKey screenCaptureKey = null;
        public HotKey ScreenCaptureKey { get { if (screenCaptureKey == null) screenCaptureKey = new HotKey() { HotKeyType = HotKeyType.ScreenCapture, KeyCode = VirtualKeys.S, Enabled = true, Alt = true, Shift = true }; return screenCaptureKey; } set { screenCaptureKey = value; } }

        HotKey nextSkinKey = null;
        public HotKey NextSkinKey { get { if (nextSkinKey == null) nextSkinKey = new HotKey() { HotKeyType = HotKeyType.NextSkin, KeyCode = VirtualKeys.K, Enabled = true, Alt = true, Shift = true }; return nextSkinKey; } set { nextSkinKey = value; } }

        HotKey prevSkinKey = null;
        public HotKey PrevSkinKey { get { if (prevSkinKey == null) prevSkinKey = new HotKey() { HotKeyType = HotKeyType.PrevSkin, KeyCode = VirtualKeys.L, Enabled = true, Alt = true, Shift = true }; return prevSkinKey; } set { prevSkinKey = value; } }

        HotKey nextLanguageKey = null;
        public HotKey NextLanguageKey { get { if (nextLanguageKey == null) nextLanguageKey = new HotKey() { HotKeyType = HotKeyType.NextLanguage, KeyCode = VirtualKeys.H, Enabled = true, Alt = true, Shift = true }; return nextLanguageKey; } set { nextLanguageKey = value; } }

        HotKey prevLanguageKey = null;
        public HotKey PrevLanguageKey { get { if (prevLanguageKey == null) prevLanguageKey = new HotKey() { HotKeyType = HotKeyType.PrevLanguage, KeyCode = VirtualKeys.J, Enabled = true, Alt = true, Shift = true }; return prevLanguageKey; } set { prevLanguageKey = value; } }

        HotKey goBackKey = null;
        public HotKey GoBackKey { get { if (goBackKey == null) goBackKey = new HotKey() { HotKeyType = HotKeyType.GoBack, KeyCode = VirtualKeys.B, Enabled = true, Alt = true, Shift = true }; return goBackKey; } set { goBackKey = value; } }

        HotKey goDefaultKey = null;
        public HotKey GoDefaultKey { get { if (goDefaultKey == null) goDefaultKey = new HotKey() { HotKeyType = HotKeyType.GoDefault, KeyCode = VirtualKeys.D, Enabled = true, Alt = true, Shift = true }; return goDefaultKey; } set { goDefaultKey = value; } }

        //Exity
        HotKey exitWithLogoffKey = null;
        /// <summary>
        /// The exit actions use the same defaults, with Alt+Shift+O, R and U, and differ only in
        /// the HotKeyType they report.
        /// </summary>
        public HotKey ExitWithLogoffKey { get { if (exitWithLogoffKey == null) exitWithLogoffKey = new HotKey() { HotKeyType = HotKeyType.ExitWithLogoff, KeyCode = VirtualKeys.O, Enabled = true, Alt = true, Shift = true }; return exitWithLogoffKey; } set { exitWithLogoffKey = value; } }

        HotKey exitWithRestartSysKey = null;
        public HotKey ExitWithRestartSysKey { get { if (exitWithRestartSysKey == null) exitWithRestartSysKey = new HotKey() { HotKeyType = HotKeyType.ExitWithRestartSys, KeyCode = VirtualKeys.R, Enabled = true, Alt = true, Shift = true }; return exitWithRestartSysKey; } set { exitWithRestartSysKey = value; } }

        HotKey exitWithShutdownSysKey = null;
        public HotKey ExitWithShutdownSysKey { get { if (exitWithShutdownSysKey == null) exitWithShutdownSysKey = new HotKey() { HotKeyType = HotKeyType.ExitWithShutdownSys, KeyCode = VirtualKeys.U, Enabled = true, Alt = true, Shift = true }; return exitWithShutdownSysKey; } set { exitWithShutdownSysKey = value; } }

        //Metoda testKey umožňuje zjistit, zda se používá daná definovaná globální klávesa nebo nikoliv
        public HotKeyType TestKey(VirtualKeys keyCode)
        {
            // The checking order differs from the declaration order: screen capture comes before
            // app info, and previous comes before next. This matters only when two bindings match
            // the same key. For example, if PrevSkinKey and NextSkinKey were both set to K,
            // PrevSkin would be returned. Reading each property here also builds any default that
            // has not been created yet.
            if (CloseAppKey.TestKey(keyCode)) return HotKeyType.CloseApp;
            else if (RunConfigKey.TestKey(keyCode)) return HotKeyType.RunConfigurator;
            else if (ScreenCaptureKey.TestKey(keyCode)) return HotKeyType.ScreenCapture;
            else if (ShowAppInfoKey.TestKey(keyCode)) return HotKeyType.ShowAppInfo;
            else if (PrevSkinKey.TestKey(keyCode)) return HotKeyType.PrevSkin;
            else if (NextSkinKey.TestKey(keyCode)) return HotKeyType.NextSkin;
            else if (PrevLanguageKey.TestKey(keyCode)) return HotKeyType.PrevLanguage;
            else if (NextLanguageKey.TestKey(keyCode)) return HotKeyType.NextLanguage;
            else if (GoBackKey.TestKey(keyCode)) return HotKeyType.GoBack;
            else if (GoDefaultKey.TestKey(keyCode)) return HotKeyType.GoDefault;
            else if (ExitWithLogoffKey.TestKey(keyCode)) return HotKeyType.ExitWithLogoff;
            else if (ExitWithRestartSysKey.TestKey(keyCode)) return HotKeyType.ExitWithRestartSys;
            else if (ExitWithShutdownSysKey.TestKey(keyCode)) return HotKeyType.ExitWithShutdownSys;
            else
                return HotKeyType.None;
        }
    }
}
