namespace LorroTra
{
    /// <summary>
    /// The editions of the program; App.Run is started with one of them.
    /// </summary>
    public enum AppType
    {
        None,
        Basic,
        Informer,
        Jobs,
        Keyboard,
        Lite,
        Mail,
        Player,
        Professional,
        ScreenSaver,
        WatchDog,
        ZALTATRO
    }
}
