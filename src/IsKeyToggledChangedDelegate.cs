namespace LorroTra
{
    /// <summary>
    /// Handler of KeyboardKey.IsKeyToggledChangedEvent.
    /// </summary>
    public delegate void IsKeyToggledChangedDelegate(object sender, IsKeyToggledChangedEventArgs e);
}
