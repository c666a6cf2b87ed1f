/*
 * Supplies CefSharp's display callbacks with nothing done on address, title, status or favicon
 * changes. Tooltips are reported as handled, so the browser draws none, and console messages are
 * left to default handling.
 */
using CefSharp;
using System.Collections.Generic;

namespace LorroTra
{
    public class ChromiumDisplayHandler : IDisplayHandler
    {
        #region IDisplayHandler Members

        /// <summary>
        /// Returning true tells CefSharp the tooltip is handled, which suppresses the browser's own
        /// tooltip.
        /// </summary>
        public bool OnTooltipChanged(IWebBrowser browserControl, string text)
        {
            return true;
        }

        public void OnStatusMessage(IWebBrowser browserControl, StatusMessageEventArgs statusMessageArgs)
        {
        }

        /// <summary>
        /// Returning false lets CefSharp output the console message as usual.
        /// </summary>
        public bool OnConsoleMessage(IWebBrowser browserControl, ConsoleMessageEventArgs consoleMessageArgs)
        {
            return false;
        }

        public void OnAddressChanged(IWebBrowser browserControl, AddressChangedEventArgs addressChangedArgs)
        {
        }

        public void OnTitleChanged(IWebBrowser browserControl, TitleChangedEventArgs titleChangedArgs)
        {
        }

        public void OnFaviconUrlChange(IWebBrowser browserControl, IBrowser browser, IList<string> urls)
        {
        }
        #endregion
    }
}
