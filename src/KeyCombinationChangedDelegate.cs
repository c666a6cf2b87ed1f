namespace LorroTra
{
    /// <summary>
    /// Raised by KeyCombinationCollection when a property of one of its combinations changes.
    /// </summary>
    public delegate void KeyCombinationChangedDelegate(KeyCombinationCollection sender, KeyCombination keyCombination);
}
