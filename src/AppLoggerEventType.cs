using System;

namespace LorroTra
{
    /// <summary>
    /// The events the logger can write; ActiveEvents and PreviewEvents hold several at once.
    /// The bit values are the ones AppLoggerConfigPanel tests (ShowModule 1 ... ScreenSaver 16384).
    /// </summary>
    [Flags]
    public enum AppLoggerEventType
    {
        None = 0,
        ShowModule = 1,
        AutoBack = 2,
        StartApp = 4,
        CloseApp = 8,
        SelectLanguage = 16,
        RunConfigurator = 32,
        SendMail = 64,
        SendPostcard = 128,
        CreatePhoto = 256,
        Navigate = 512,
        BlockUrl = 1024,
        Print = 2048,
        RunApp = 4096,
        RegisterApp = 8192,
        ScreenSaver = 16384
    }
}
