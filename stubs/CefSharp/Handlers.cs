// Stand-in for CefSharp (the Chromium browser engine): the handler interfaces the project
// implements (ChromiumRequestHandler, ChromiumLifeSpanHandler, ChromiumDisplayHandler,
// ChromiumDownloadHandler). The stand-in engine never calls them.
using System.Collections.Generic;

namespace CefSharp
{
    /// <summary>Asked before the engine browses, loads resources, opens tabs and so on.</summary>
    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool isRedirect);

        bool GetAuthCredentials(IWebBrowser browserControl, IBrowser browser, IFrame frame, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback);

        bool OnBeforePluginLoad(IWebBrowser browserControl, IBrowser browser, string url, string policyUrl, WebPluginInfo info);

        CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);

        bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback);

        bool OnOpenUrlFromTab(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture);

        void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath);

        bool OnProtocolExecution(IWebBrowser browserControl, IBrowser browser, string url);

        bool OnQuotaRequest(IWebBrowser browserControl, IBrowser browser, string originUrl, long newSize, IRequestCallback callback);

        void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status);

        void OnRenderViewReady(IWebBrowser browserControl, IBrowser browser);

        void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, ref string newUrl);
    }

    /// <summary>Asked when pop-ups open and browsers are created or closed.</summary>
    public interface ILifeSpanHandler
    {
        bool DoClose(IWebBrowser browserControl, IBrowser browser);

        void OnAfterCreated(IWebBrowser browserControl, IBrowser browser);

        void OnBeforeClose(IWebBrowser browserControl, IBrowser browser);

        bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IWindowInfo windowInfo, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
    }

    /// <summary>Told of tooltips, console and status messages, address, title and favicon changes.</summary>
    public interface IDisplayHandler
    {
        bool OnTooltipChanged(IWebBrowser browserControl, string text);

        void OnStatusMessage(IWebBrowser browserControl, StatusMessageEventArgs statusMessageArgs);

        bool OnConsoleMessage(IWebBrowser browserControl, ConsoleMessageEventArgs consoleMessageArgs);

        void OnAddressChanged(IWebBrowser browserControl, AddressChangedEventArgs addressChangedArgs);

        void OnTitleChanged(IWebBrowser browserControl, TitleChangedEventArgs titleChangedArgs);

        void OnFaviconUrlChange(IWebBrowser browserControl, IBrowser browser, IList<string> urls);
    }

    /// <summary>Told before a download begins and when it progresses.</summary>
    public interface IDownloadHandler
    {
        void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);

        void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }
}
