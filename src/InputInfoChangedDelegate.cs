namespace LorroTra
{
    /// <summary>
    /// Raised by InputInfoWatcher when the tick count of the last user input changes.
    /// </summary>
    public delegate void InputInfoChangedDelegate(object sender, uint lastInputTime);
}
