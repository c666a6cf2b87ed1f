namespace LorroTra
{
    /// <summary>
    /// Raised by App when the configurator or the kiosk language changes.
    /// </summary>
    public delegate void LanguageChangedDelegate(Lang lang);
}
