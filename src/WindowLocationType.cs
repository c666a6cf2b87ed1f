namespace LorroTra
{
    /// <summary>
    /// How a window is placed.
    /// </summary>
    public enum WindowLocationType
    {
        None,
        Center,
        Fixed,
        Full,
        Saved
    }
}
