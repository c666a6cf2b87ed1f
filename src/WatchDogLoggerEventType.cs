namespace LorroTra
{
    /// <summary>
    /// Events the watchdog writes to the log.
    /// </summary>
    public enum WatchDogLoggerEventType
    {
        BlockWindow
    }
}
