/*
 * Wraps a Windows Forms browser, web_browser, in a WPF user control and exposes navigation,
 * printing, HTML loading, scrolling and disposal as thin calls on it. Its Navigating event passes
 * the browser's navigating notifications on to the host. Scrolling and disposal report exceptions
 * through App.ReportException instead of throwing them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    public partial class SimpleWebBrowserCtrl : UserControl
    {
        #region Properties

        /// <summary>
        /// Raised from web_browser_Navigating with the browser's own sender and arguments, so
        /// subscribers can inspect or cancel the navigation through those args.
        /// </summary>
        public event System.Windows.Forms.WebBrowserNavigatingEventHandler Navigating;

        #endregion

        #region N:LorroTra.SimpleBrowserCtrl
        public SimpleWebBrowserCtrl()
        {
            Navigating = null;
            InitializeComponent();
        }
        #endregion

        #region M:LorroTra.SimpleBrowserCtrl.Navigate(System.String)
        public void Navigate(string url)
        {
            web_browser.Navigate(url);
        }
        #endregion

        #region M:LorroTra.SimpleBrowserCtrl.Print
        public void Print() 
        {
            web_browser.Print();            
        }
        #endregion

        #region M:LorroTra.SimpleBrowserCtrl.ScrollContent(LorroTra.ScrollDirect)
        /// <summary>
        /// Moves the page by a fifth of the browser's visible size per call; for a browser 500
        /// pixels high, Down adds 100 to scrollTop and Up subtracts 100.
        /// </summary>
        public void ScrollContent(ScrollDirect scrollDirect)
        {
            try
            {
                // Returns quietly while no document or body is loaded, so scrolling before a page
                // exists does nothing.
                if (web_browser.Document == null || web_browser.Document.Body == null) return;

                mshtml.IHTMLElement2 iBody = web_browser.Document.Body.DomElement as mshtml.IHTMLElement2;
                if (iBody == null) return;

                // The scroll offsets are changed on the document's root element, not on the body
                // element, which is only checked to exist.
                mshtml.IHTMLElement2 iDocBody = (web_browser.Document.DomDocument as mshtml.IHTMLDocument3).documentElement as mshtml.IHTMLElement2;
                if (iDocBody == null) return;

                switch (scrollDirect)
                {
                    case ScrollDirect.Down: iDocBody.scrollTop += web_browser.Height / 5; break;
                    case ScrollDirect.Up: iDocBody.scrollTop -= web_browser.Height / 5; break;
                    case ScrollDirect.Left: iDocBody.scrollLeft -= web_browser.Width / 5; break;
                    case ScrollDirect.Right: iDocBody.scrollLeft += web_browser.Width / 5; break;
                }
            }
            catch (Exception e) { App.ReportException(e); }
        }
        #endregion

        #region M:LorroTra.SimpleBrowserCtrl.Dispose
        /// <summary>
        /// Any exception while disposing the browser is reported rather than thrown to the caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (web_browser != null) web_browser.Dispose();
            }
            catch (Exception e) { App.ReportException(e); }
        }
        #endregion

        #region M:LorroTra.SimpleBrowserCtrl.SetHTML(System.String)
        public void SetHTML(string html)
        {
            web_browser.SetText(html);
        }
        #endregion

        private void web_browser_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
        {
            // Does nothing when no handler is attached to Navigating.
            if (Navigating != null) Navigating(sender, e);                 
        }
    }
}
