namespace LorroTra
{
    /// <summary>
    /// Where the on-screen keyboard window opens: relative to the main window's corner, centred
    /// over it, or at a fixed offset from it.
    /// </summary>
    public enum KeyboardWindowLocationType
    {
        Relative,
        Center,
        Fixed
    }
}
