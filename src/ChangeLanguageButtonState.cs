namespace LorroTra
{
    /// <summary>
    /// How a module shows its change-language button.
    /// </summary>
    public enum ChangeLanguageButtonState
    {
        Disabled,
        Hidden,
        Visible
    }
}
