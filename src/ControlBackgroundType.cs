namespace LorroTra
{
    /// <summary>
    /// What a control's background (or foreground, or stroke) shows; ControlBackground.GetBrush
    /// builds the brush for each kind.
    /// </summary>
    public enum ControlBackgroundType
    {
        None,
        Color,
        LinearGradient,
        RadialGradient,
        Image
    }
}
