namespace LorroTra
{
    /// <summary>
    /// Raised by PlayerControl when the player stops and asks to be closed.
    /// </summary>
    public delegate void ExitPlayerDelegate(PlayerControl player);
}
