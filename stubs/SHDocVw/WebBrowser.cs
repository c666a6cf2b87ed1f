// Stand-in for SHDocVw, the COM interop of Internet Explorer's browser control (Trident): the
// browser interface WebBrowserEx asks its ActiveX instance for (application object, the zoom
// command) and the new-window event TridentWebBrowserCtrl listens to. These are plain
// interfaces, not COM imports: the real ActiveX instance does not implement them, so the casts
// find nothing and the calls behind them do not happen.
namespace SHDocVw
{
    /// <summary>Commands sent to the browser with ExecWB.</summary>
    public enum OLECMDID
    {
        OLECMDID_OPTICAL_ZOOM
    }

    /// <summary>How ExecWB runs a command.</summary>
    public enum OLECMDEXECOPT
    {
        OLECMDEXECOPT_DONTPROMPTUSER
    }

    /// <summary>The browser's automation interface.</summary>
    public interface IWebBrowser2
    {
        object Application { get; }

        void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut);
    }

    /// <summary>Raised before the browser opens a new window; the handler may give the window to use or cancel.</summary>
    public delegate void DWebBrowserEvents2_NewWindow2EventHandler(ref object ppDisp, ref bool Cancel);

    /// <summary>The browser object with its events.</summary>
    public interface WebBrowser : IWebBrowser2
    {
        event DWebBrowserEvents2_NewWindow2EventHandler NewWindow2;
    }
}
