namespace LorroTra
{
    /// <summary>
    /// What a window's location is measured from: the whole desktop or one screen.
    /// </summary>
    public enum WindowLocationBase
    {
        Desktop,
        Screen
    }
}
