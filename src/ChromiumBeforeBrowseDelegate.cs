namespace LorroTra
{
    /// <summary>Chromium is about to browse to url; returning false cancels it (ChromiumRequestHandler).</summary>
    public delegate bool ChromiumBeforeBrowseDelegate(string url);
}
