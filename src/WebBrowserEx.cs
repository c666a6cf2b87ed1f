/*
 * Extends the WinForms WebBrowser with zoom, keyboard-free scrolling and a scroll notification,
 * reaching the underlying browser through its COM interfaces. Zoom steps are computed from the
 * last zoom value that was successfully applied, which is kept in ZoomValue. Scrolling moves the
 * document's root element by a fixed pixel step. Once the top-level document finishes loading, the
 * window's onscroll event is forwarded to ScrollBrowserEvent. Errors from the COM calls are
 * reported through App.ReportException instead of propagating.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.IO;


using Path = System.IO.Path;
using SHDocVw;

using LorroTra.X;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class WebBrowserEx : System.Windows.Forms.WebBrowser
    {
        public event EventHandler ScrollBrowserEvent;
        /// <summary>
        /// Percent zoom most recently applied; it only changes after ExecWB returns without
        /// throwing.
        /// </summary>
        int ZoomValue = 100;
        int ZoomStep = 20;
        int ScrollStep = 100;
        public object Application
        {
            get
            {
                IWebBrowser2 wb = ActiveXInstance as IWebBrowser2;
                // Null when the ActiveX instance does not expose IWebBrowser2.
                return wb != null ? wb.Application : null;
            }
        }

        static WebBrowserEx()
        {
            LicenseManager.Validate(typeof(WebBrowserEx));
        }

        public WebBrowserEx()
        {
            ScrollBrowserEvent = null;

            // Script errors are suppressed unless the settings ask to show them.
            if (App.Settings.WebExplorer.ShowScriptErrors)
                ScriptErrorsSuppressed = false;
            else
                ScriptErrorsSuppressed = true;

            if (App.Settings.WebExplorer.ShowContextMenu)
                IsWebBrowserContextMenuEnabled = true;
            else
                IsWebBrowserContextMenuEnabled = false;
        }

        public void Zoom(ZoomMethod method)
        {
            switch (method)
            {
                case ZoomMethod.Increase:
                    // From 100% with a step of 20 this asks for 1.2, which SetZoom turns into 120.
                    SetZoom((ZoomValue * 1.0 + ZoomStep) / 100);
                    break;
                case ZoomMethod.Decrease:
                    SetZoom((ZoomValue * 1.0 - ZoomStep) / 100);
                    break;
                case ZoomMethod.None:
                    // None resets the zoom to 100%.
                    SetZoom(1.0);
                    break;
            }
        }

        public void SetZoom(double zoom)
        {
            // The value is rounded to a whole percent and clamped to 10..1000, so 0.04 becomes 10
            // and 12.5 becomes 1000.
            int zoomValue = (int)Math.Round(zoom*100);
            if (zoomValue < 10)
                zoomValue = 10;
            if (zoomValue > 1000)
                zoomValue = 1000;
            // Skips the COM call when the requested level equals the applied one, e.g. a second
            // Decrease while already at 10.
            if (zoomValue == ZoomValue)
                return;

            object oPercent = zoomValue;
            try
            {
                // The cast throws when the instance is another type; that is caught below and
                // reported.
                IWebBrowser2 Ocx2 = (IWebBrowser2)ActiveXInstance;
                if (Ocx2 != null)
                {
                    object outValue = IntPtr.Zero;
                    Ocx2.ExecWB(OLECMDID.OLECMDID_OPTICAL_ZOOM, OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER, ref oPercent, ref outValue);
                    ZoomValue = zoomValue;
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        public void ScrollBrowser(ScrollDirect direct)
        {
            try
            {
                if (Document == null || Document.Body == null)
                    return;
                mshtml.IHTMLElement2 elem = Document.Body.DomElement as mshtml.IHTMLElement2;
                if (elem == null)
                    return;

                // Scrolling is applied to the root html element; the body check above only stops
                // the call when no body element exists.
                mshtml.IHTMLElement2 _elem = (Document.DomDocument as mshtml.IHTMLDocument3).documentElement as mshtml.IHTMLElement2;
                if (_elem == null)
                    return;

                switch (direct)
                {
                    case ScrollDirect.Down:
                        // Moves by ScrollStep pixels; Up and Left subtract, Down and Right add.
                        _elem.scrollTop += ScrollStep;
                        break;
                    case ScrollDirect.Up:
                        _elem.scrollTop -= ScrollStep;
                        break;
                    case ScrollDirect.Left:
                        _elem.scrollLeft -= ScrollStep;
                        break;
                    case ScrollDirect.Right:
                        _elem.scrollLeft += ScrollStep;
                        break;
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        public void SetText(string text)
        {
            this.DocumentText = text;
        }
        protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            base.OnDocumentCompleted(e);
            // DocumentCompleted also fires for frames, so the handler is attached only when the
            // completed URL is the browser's own and loading is done.
            if (!this.IsBusy && this.Url == e.Url && this.ReadyState == WebBrowserReadyState.Complete)
            {
                this.Document.Window.AttachEventHandler("onscroll", WebBrowserEx_OnScroll);
            }
        }

        void WebBrowserEx_OnScroll(object sender, EventArgs e)
        {
            // Forwards the page's scroll to subscribers; with none attached, the scroll is
            // ignored.
            if (ScrollBrowserEvent != null)
                ScrollBrowserEvent(sender, e);
        }
    }
}
