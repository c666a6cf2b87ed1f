namespace LorroTra
{
    /// <summary>
    /// The web configuration server a kiosk uses: the standard one, its demo, or a custom address.
    /// </summary>
    public enum WebConfigServer
    {
        None,
        WelroFen,
        WelroFenDemo,
        Custom
    }
}
