namespace LorroTra
{
    /// <summary>
    /// How App.Run starts: None runs the kiosk, the other modes run the configurator (App.IsConfig).
    /// Default is what an edition's own start (BasicApp) asks for: the kiosk, that is None.
    /// </summary>
    public enum ConfigMode
    {
        None,
        Local,
        Lan,
        Web,
        Default = None
    }
}
