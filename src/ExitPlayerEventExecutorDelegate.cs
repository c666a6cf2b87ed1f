namespace LorroTra
{
    /// <summary>
    /// Raised by PlayerEventExecutor when its event has finished playing.
    /// </summary>
    public delegate void ExitPlayerEventExecutorDelegate(PlayerEventExecutor sender);
}
