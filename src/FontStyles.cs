namespace LorroTra
{
    /// <summary>
    /// The font styles a setting can store by name; each maps to the WPF style of the same name.
    /// </summary>
    public enum FontStyles
    {
        Italic,
        Normal,
        Oblique
    }
}
