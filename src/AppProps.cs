namespace LorroTra
{
    /// <summary>
    /// The fixed names, paths and patterns of the program: its files (by the edition's name), its
    /// process names, the prefixes of paths kept relative to the program's and the user's folder,
    /// and the command lines it starts other programs with.
    /// </summary>
    public static class AppProps
    {
        public const string SettingsFilePath_258 = "{0}.json";
        public const string LicenseFilePath_253 = "{0}.lic";
        public const string LanKiosksFilePath_255 = "{0}.LanKiosks.json";
        public const string DatabaseFilePath_260 = "{0}.db";
        public const string AutoUpdateExeFilePath_259 = "{0}\\Update.exe";
        public const string AppExeFileName_291 = "{0}.exe";
        public const string ConfigAs_299 = "{0}Config.exe";
        public const string TextsFileName = "Texts.txt";

        public const string AppProcessName = "{0}App";
        public const string LocalConfigProcessName = "{0}Config";
        public const string LanConfigProcessName = "{0}LanConfig";
        public const string WebConfigProcessName = "{0}WebConfig";

        public const string RegistryAppKeyConfSuff_Lan = "_LanConfig";
        public const string RegistryAppKeyConfSuff_Web = "_WebConfig";

        public const string AboutBlank = "about:blank";
        public const string AboutAppPrefix = "app:\\";
        public const string AboutUserPrefix = "user:\\";
        public const string BackSlash = "\\";
        public const string Slash = "/";

        public const string SupportAppMailTo_294 = "mailto:{0}";
        public const string UpdateSetupCurrentLang = "/LANG={1}";
        public const string UpdateSetupArgInLang = "{0} /DIR=\"{1}\"";
        public const string AppMonitorCommandLine_38 = "/{0}={1} /{2}={3} /{4}=\"{5}\" /{6}={7} /{8}={9}";
        public const string ScreenCaptureFileName_44 = "{0}_{1}.png";
        public const string NotifyMailParameterTemplate_175 = "<p>{0}: {1}</p>";
        public const string LanUpdateFileNotFound = "LAN update file not found: {0}";
        public const string TempFilesSearchPattern = "*.tmp";
    }
}
