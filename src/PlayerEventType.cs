namespace LorroTra
{
    /// <summary>
    /// What a player event does when PlayerEventExecutor runs it; None does nothing.
    /// </summary>
    public enum PlayerEventType
    {
        None,
        ChangeBackground,
        PlaySound,
        PlayVideo,
        ShowImage,
        ShowText,
        ShowWebPage,
        ShowFlash
    }
}
