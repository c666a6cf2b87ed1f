namespace LorroTra
{
    /// <summary>
    /// The font weights a setting can store by name; each maps to the WPF weight of the same name.
    /// </summary>
    public enum FontWeights
    {
        Black,
        Bold,
        DemiBold,
        ExtraBlack,
        ExtraBold,
        ExtraLight,
        Heavy,
        Light,
        Medium,
        Normal,
        Regular,
        SemiBold,
        Thin,
        UltraBlack,
        UltraBold,
        UltraLight
    }
}
