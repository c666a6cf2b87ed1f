namespace LorroTra
{
    /// <summary>
    /// Commands exchanged with the app monitor by WM_COPYDATA (the value goes in dwData).
    /// </summary>
    public enum AppMonitorCommands
    {
        None,
        CloseApp,
        CloseWatchDog,
        RunConfigurator
    }
}
