namespace LorroTra
{
    /// <summary>
    /// The states a menu button is drawn in.
    /// </summary>
    public enum MenuButtonState
    {
        Default,
        Pressed,
        Over,
        Disabled
    }
}
