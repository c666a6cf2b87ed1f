namespace LorroTra
{
    /// <summary>The address shown by a browser control has changed.</summary>
    public delegate void BrowserUrlChangedDelegate(object sender, string url);

    /// <summary>The title of the page shown by a browser control has changed.</summary>
    public delegate void BrowserTitleChangedDelegate(object sender, string title);

    /// <summary>The back/forward state of a browser control has changed.</summary>
    public delegate void BrowserUIChangedDelegate(object sender);

    /// <summary>
    /// Trident asks for a new window: the handler may give the browser object to open it in
    /// (newWindow) or cancel it; url is the address of the opening page.
    /// </summary>
    public delegate void BrowserTridentNewWindowDelegate(ref object newWindow, ref bool cancel, string url);

    /// <summary>Loading progress: value of range.</summary>
    public delegate void BrowserProgressDelegate(object sender, long range, long value);

    /// <summary>The page shown by a browser control was scrolled.</summary>
    public delegate void BrowserScrollDelegate(object sender);

    /// <summary>A browser control is about to load url; returning false cancels it.</summary>
    public delegate bool BrowserNavigatingDelegate(object sender, string url);

    /// <summary>A mailto link was followed; setting cancel keeps the browser from opening it.</summary>
    public delegate void BrowserSendMailDelegate(string mailUrl, ref bool cancel);

    /// <summary>The address or search box of a browser control was touched.</summary>
    public delegate void BrowserTextBoxClickedDelegate(System.Windows.Controls.TextBox textbox);

    /// <summary>
    /// Chromium asks for a new window for url, opened from prevUrl; returning true lets it open.
    /// </summary>
    public delegate bool BrowserChromiumNewWindowDelegate(string url, string prevUrl);

    /// <summary>
    /// A browser control of the web explorer, whichever engine shows the pages
    /// (TridentWebBrowserCtrl, ChromiumWebBrowserCtrl; see WebBrowserEngine).
    /// </summary>
    public interface IWebBrowserCtrl
    {
        event BrowserUIChangedDelegate BrowserUIChangedEvent;
        event BrowserTridentNewWindowDelegate BrowserTridentNewWindowEvent;
        event BrowserScrollDelegate BrowserScrollEvent;
        event BrowserSendMailDelegate BrowserSendMailEvent;
        event BrowserTextBoxClickedDelegate BrowserTextBoxClickedEvent;
        event BrowserChromiumNewWindowDelegate BrowserChromiumNewWindowEvent;

        bool CanGoBack { get; }
        bool CanGoForward { get; }
        object TridentApplication { get; }
        TabItemCtrl Tab { get; set; }

        void Navigate(string url);
        void GoBack();
        void GoForward();
        void Stop();
        void RefreshBrowser();
        void Zoom(ZoomMethod method);
        void ScrollBrowser(ScrollDirect direct);
        void Print(ModulePrinterSettings printerSettings);
        void Dispose();
    }
}
