namespace LorroTra
{
    /// <summary>
    /// What a screen background shows; Background.GetBrush builds the brush for each kind.
    /// </summary>
    public enum BackgroundType
    {
        None,
        Color,
        LinearGradient,
        RadialGradient,
        Image,
        Video
    }
}
