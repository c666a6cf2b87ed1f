namespace LorroTra
{
    /// <summary>
    /// The action a hot key (AppHotKeys) runs.
    /// </summary>
    public enum HotKeyType
    {
        None,
        CloseApp,
        RunConfigurator,
        ShowAppInfo,
        ScreenCapture,
        NextSkin,
        PrevSkin,
        NextLanguage,
        PrevLanguage,
        GoBack,
        GoDefault,
        ExitWithLogoff,
        ExitWithRestartSys,
        ExitWithShutdownSys
    }
}
