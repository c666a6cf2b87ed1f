namespace LorroTra
{
    /// <summary>
    /// State of a PlayerEventExecutor; a new executor starts with None.
    /// </summary>
    public enum PlayerEventExecutorState
    {
        None
    }
}
