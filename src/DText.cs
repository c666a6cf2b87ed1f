namespace LorroTra
{
    /// <summary>
    /// Keys of texts for App.ConfigText; each key is its own name.
    /// </summary>
    public static class DText
    {
        public const string Cancel = "Cancel";
        public const string Clear = "Clear";
        public const string ExportSettingsFinished = "ExportSettingsFinished";
        public const string ExportSettingsToLanKioskFailed = "ExportSettingsToLanKioskFailed";
        public const string ExportSettingsToLanKioskInProgress = "ExportSettingsToLanKioskInProgress";
        public const string ExportSettingsToLanKiosks = "ExportSettingsToLanKiosks";
        public const string ExportSettingsWindowTitle = "ExportSettingsWindowTitle";
        public const string OK = "OK";
        public const string ToolLabel_Zoom = "ToolLabel_Zoom";
        public const string ToolTip_HideKeyboard = "ToolTip_HideKeyboard";
        public const string ToolTip_ShowKeyboard = "ToolTip_ShowKeyboard";
        public const string UseOffline = "UseOffline";
        public const string WebUrlOffline = "WebUrlOffline";
        public const string WebUrlOnline = "WebUrlOnline";
        public const string ZoomUnit = "ZoomUnit";
    }
}
