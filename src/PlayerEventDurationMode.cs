namespace LorroTra
{
    /// <summary>
    /// How long a player event lasts: until the player stops, for its Duration, or for its
    /// media's length times RepetitionsNumber (sound and video only).
    /// </summary>
    public enum PlayerEventDurationMode
    {
        Infinite,
        FixedTime,
        MediaDuration
    }
}
