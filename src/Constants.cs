namespace LorroTra
{
    /// <summary>
    /// Fixed values of the web explorer.
    /// </summary>
    public static class Constants
    {
        /// <summary>The empty page a WebUrl gives when it has no address to show (offline, no offline copy).</summary>
        public const string EmptyHtml = "about:blank";
    }
}
