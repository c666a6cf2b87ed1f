namespace LorroTra
{
    /// <summary>
    /// Raised by HotKeyCollection when a property of one of its hot keys changes.
    /// </summary>
    public delegate void HotKeyCollectionChangedDelegate(HotKeyCollection sender, HotKey hotKey);
}
