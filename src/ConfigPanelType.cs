namespace LorroTra
{
    /// <summary>
    /// The configuration panels one panel can ask the configurator to show.
    /// </summary>
    public enum ConfigPanelType
    {
        None,
        SendMail,
        ReadMail,
        Postcards
    }
}
