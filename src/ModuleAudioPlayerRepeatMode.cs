namespace LorroTra
{
    /// <summary>
    /// How often the module audio player repeats: not at all, a fixed number of times, or forever.
    /// </summary>
    public enum ModuleAudioPlayerRepeatMode
    {
        None,
        Fixed,
        Forever
    }
}
