namespace LorroTra
{
    /// <summary>
    /// The kinds of browser report: the pages shown or the pages blocked.
    /// </summary>
    public enum WebBrowserReportType
    {
        Pages,
        BlockedPages
    }
}
