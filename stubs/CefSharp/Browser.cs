// Stand-in for CefSharp (the Chromium browser engine): the browser, frame and request interfaces
// the project's Chromium control and handlers use. Nothing here loads or renders a page.
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>A browser control; gives the browser behind it.</summary>
    public interface IWebBrowser
    {
        IBrowser GetBrowser();
    }

    /// <summary>One browser: history, reload and stop, and its main frame.</summary>
    public interface IBrowser
    {
        IFrame MainFrame { get; }

        void GoBack();

        void GoForward();

        void Reload(bool ignoreCache);

        void StopLoad();
    }

    /// <summary>A frame of a page.</summary>
    public interface IFrame
    {
        void LoadStringForUrl(string html, string url);

        Task EvaluateScriptAsync(string script);
    }

    /// <summary>A request the engine is about to make.</summary>
    public interface IRequest
    {
        string Url { get; }
    }

    /// <summary>Callbacks and details the engine passes to the handlers; the project only receives them.</summary>
    public interface IAuthCallback
    {
    }

    public interface IRequestCallback
    {
    }

    public interface ISslInfo
    {
    }

    public interface IWindowInfo
    {
    }

    public interface IBeforeDownloadCallback
    {
    }

    public interface IDownloadItemCallback
    {
    }

    /// <summary>A download the engine reports to the download handler.</summary>
    public class DownloadItem
    {
    }

    /// <summary>A plug-in the engine is about to load.</summary>
    public class WebPluginInfo
    {
    }
}
