using System;

namespace LorroTra
{
    /// <summary>
    /// The browsing data to delete when BrowsingHistoryOptions is Selected. The values are the
    /// flags of InetCpl.cpl's ClearMyTracksByProcess, to which X.Internet.ClearIECache adds them.
    /// </summary>
    [Flags]
    public enum BrowsingHistorySelectedElements
    {
        None = 0,
        History = 1,
        Cookies = 2,
        TemporaryInternetFiles = 8,
        FormData = 16,
        Passwords = 32
    }
}
