namespace LorroTra
{
    /// <summary>
    /// What the computer does after the configurator closes.
    /// </summary>
    public enum ExitConfigType
    {
        None,
        Logoff,
        RestartSys,
        ShutdownSys
    }
}
