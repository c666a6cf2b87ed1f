namespace LorroTra
{
    /// <summary>The engine that shows the web explorer's pages.</summary>
    public enum WebBrowserEngine
    {
        /// <summary>Internet Explorer's engine (TridentWebBrowserCtrl).</summary>
        Trident,
        /// <summary>Chromium (ChromiumWebBrowserCtrl).</summary>
        Chromium
    }
}
