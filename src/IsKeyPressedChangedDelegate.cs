namespace LorroTra
{
    /// <summary>
    /// Handler of KeyboardKey.IsKeyPressedChangedEvent.
    /// </summary>
    public delegate void IsKeyPressedChangedDelegate(object sender, IsKeyPressedChangedEventArgs e);
}
