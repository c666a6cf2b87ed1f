namespace LorroTra
{
    /// <summary>
    /// How a module is shown: in the kiosk (Navigation) or in the configuration designer (Design).
    /// </summary>
    public enum ModuleMode
    {
        None,
        Navigation,
        Design
    }
}
