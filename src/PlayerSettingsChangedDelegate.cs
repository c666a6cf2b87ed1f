namespace LorroTra
{
    /// <summary>
    /// Raised by PlayerSettingsCollection when a property of one of its players changes.
    /// </summary>
    public delegate void PlayerSettingsChangedDelegate(PlayerSettingsCollection sender, PlayerSettings element);
}
