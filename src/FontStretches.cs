namespace LorroTra
{
    /// <summary>
    /// The font stretches a setting can store by name; each maps to the WPF stretch of the same name.
    /// </summary>
    public enum FontStretches
    {
        Condensed,
        Expanded,
        ExtraCondensed,
        ExtraExpanded,
        Medium,
        Normal,
        SemiCondensed,
        SemiExpanded,
        UltraCondensed,
        UltraExpanded
    }
}
