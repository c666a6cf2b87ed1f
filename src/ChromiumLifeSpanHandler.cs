/*
 * A CefSharp life-span handler whose only behaviour is letting a subscriber decide, by target URL,
 * whether a popup window may open; the other callbacks do nothing.
 */
using CefSharp;

namespace LorroTra
{
    public class ChromiumLifeSpanHandler : ILifeSpanHandler
    {
        /// <summary>
        /// Receives the popup's target URL; its result is negated before being returned to
        /// CefSharp.
        /// </summary>
        public event ChromiumBeforePopupDelegete ChromiumBeforePopupEvent = null;

        public bool DoClose(IWebBrowser browserControl, IBrowser browser)
        {
            // False leaves closing to CefSharp's default handling.
            return false;
        }

        public void OnAfterCreated(IWebBrowser browserControl, IBrowser browser)
        {
        }

        public void OnBeforeClose(IWebBrowser browserControl, IBrowser browser)
        {
        }

        public bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IWindowInfo windowInfo, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            newBrowser = null;
            // CefSharp cancels the popup when this returns true, so a subscriber returning false
            // blocks it and one returning true lets it open; with no subscriber every popup is
            // allowed.
            if (ChromiumBeforePopupEvent != null)
                return !ChromiumBeforePopupEvent(targetUrl);
            return false;
        }
    }

}
