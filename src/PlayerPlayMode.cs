namespace LorroTra
{
    /// <summary>
    /// How often a player runs its events: again and again, once, RepetitionsNumber times, or
    /// again and again until PlaybackTime has passed.
    /// </summary>
    public enum PlayerPlayMode
    {
        Infinite,
        Once,
        Repeat,
        FixedTime
    }
}
