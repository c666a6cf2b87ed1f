namespace LorroTra
{
    /// <summary>
    /// Which browsing data X.Internet.ClearIECache deletes: everything, everything including
    /// add-on data, the elements chosen in BrowsingHistorySelectedElements, or nothing.
    /// </summary>
    public enum BrowsingHistoryOptions
    {
        None,
        All,
        AllEx,
        Selected
    }
}
