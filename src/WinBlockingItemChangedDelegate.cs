namespace LorroTra
{
    /// <summary>
    /// Raised by WinBlockingItemCollection when a property of one of its items changes.
    /// </summary>
    public delegate void WinBlockingItemChangedDelegate(WinBlockingItemCollection sender, WinBlockingItem item);
}
