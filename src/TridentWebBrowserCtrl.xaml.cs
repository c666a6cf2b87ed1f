/*
 * Hosts a Trident browser control (wb) inside a WPF user control with optional address and search
 * boxes, and passes its activity on to the owning tab and to subscribers. Code calls, the address
 * box and the search box all end in wb.Navigate. The browser's Navigating event then runs the
 * settings' URL filter, the mailto hook, the owner's BrowserNavigatingEvent and the PDF/XPS popup,
 * in that order, and any of these can cancel. URL, title, progress and back/forward changes come
 * back from the browser as this control's events, and they also refresh the address box and the
 * tab header. The type is checked against its licence provider once, before first use.
 */
using LorroTra.X;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Forms;
using SHDocVw;
using CefSharp;
using System.ComponentModel;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class TridentWebBrowserCtrl : System.Windows.Controls.UserControl, IWebBrowserCtrl
    {
        #region variable(s)

        /// <summary>
        /// The only home URL given to the web filter when a URL is checked. It stays null until the
        /// four-argument constructor sets it.
        /// </summary>
        WebUrl webHome;

        /// <summary>
        /// Passed unchanged to the PDF viewer dialog when a .pdf or .xps navigation is taken over.
        /// </summary>
        ModuleDefinition moduleDef;

        #endregion variable(s)

        #region event(s)

        /// <summary>
        /// Each event is raised only through its On… method below, and only when it has
        /// subscribers. The Chromium new-window event is the one raised with a null sender.
        /// </summary>
        public event BrowserUrlChangedDelegate BrowserUrlChangedEvent;
        public event BrowserTitleChangedDelegate BrowserTitleChangedEvent;
        public event BrowserUIChangedDelegate BrowserUIChangedEvent;
        public event BrowserTridentNewWindowDelegate BrowserTridentNewWindowEvent;
        public event BrowserProgressDelegate BrowserProgressEvent;
        public event BrowserScrollDelegate BrowserScrollEvent;
        public event BrowserNavigatingDelegate BrowserNavigatingEvent;
        public event BrowserSendMailDelegate BrowserSendMailEvent;
        public event BrowserTextBoxClickedDelegate BrowserTextBoxClickedEvent;
        public event BrowserChromiumNewWindowDelegate BrowserChromiumNewWindowEvent;

        #endregion event(s)

        public bool CanGoBack 
        { 
            get 
            {
                return this.wb.CanGoBack; 
            } 
        }
        public bool CanGoForward 
        { 
            get 
            {
                return this.wb.CanGoForward; 
            } 
        }
        /// <summary>
        /// Exposes the browser's underlying COM application object, the kind of object a NewWindow2
        /// subscriber can hand back through ppDisp.
        /// </summary>
        public object TridentApplication 
        { 
            get 
            { 
                return this.wb.Application; 
            } 
        }
        /// <summary>
        /// The tab receives the page title as its header and the load progress. When it is null,
        /// those updates are skipped.
        /// </summary>
        public TabItemCtrl Tab 
        { 
            get; 
            set; 
        }

        static TridentWebBrowserCtrl()
        {
            // Runs once per type before any instance is created. LicenseManager.Validate throws a
            // LicenseException if the provider refuses, so no instance can be built.
            LicenseManager.Validate(typeof(TridentWebBrowserCtrl));
        }

        /// <summary>
        /// Shows the address and search bars as the settings ask and listens to the browser.
        /// </summary>
        public TridentWebBrowserCtrl()
        {
            InitializeComponent();

            this.textBar.Visibility = App.Settings.WebExplorer.BrowserTextBarVisible ? Visibility.Visible : Visibility.Collapsed;
            // Exactly one column of textBar takes the remaining width. If both bars are hidden,
            // the search-bar branch runs last and leaves column 0 as star and column 1 as zero.
            // Because textBar itself is set separately, it can still be visible while both of its
            // bars are collapsed.
            if (!App.Settings.WebExplorer.BrowserAddressBarVisible)
            {
                this.addressBar.Visibility = Visibility.Collapsed;
                this.textBar.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Pixel);
                this.textBar.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
            }
            if (!App.Settings.WebExplorer.BrowserSearchBarVisible)
            {
                this.searchBar.Visibility = Visibility.Collapsed;
                this.textBar.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                this.textBar.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            }

            // These handlers are attached before any Navigate call, so the first navigation
            // already passes through the filter and updates the UI.
            this.wb.ScrollBrowserEvent += wb_ScrollBrowserEvent;
            this.wb.DocumentTitleChanged += wb_DocumentTitleChanged;
            this.wb.DocumentCompleted += wb_DocumentCompleted;
            this.wb.Navigated += wb_Navigated;
            this.wb.Navigating += wb_Navigating;
            this.wb.CanGoBackChanged += wb_CanGoBackChanged;
            this.wb.CanGoForwardChanged += wb_CanGoForwardChanged;
            this.wb.EncryptionLevelChanged += wb_EncryptionLevelChanged;
            this.wb.FileDownload += wb_FileDownload;
            this.wb.NewWindow += wb_NewWindow;
            this.wb.ProgressChanged += wb_ProgressChanged;
            this.wb.StatusTextChanged += wb_StatusTextChanged;
            // The browser's COM object, which raises NewWindow2, exists once its window does.
            this.wb.HandleCreated += delegate
            {
                // If the ActiveX instance is not the SHDocVw WebBrowser interface, no NewWindow2
                // handler is attached and new windows get no special handling here.
                SHDocVw.WebBrowser activeX = this.wb.ActiveXInstance as SHDocVw.WebBrowser;
                if (activeX != null)
                    activeX.NewWindow2 += wb_TridentNewWindow;
            };
        }

        /// <summary>
        /// this() runs first, so the bars and handlers are ready before the initial navigation.
        /// With a null webUrl, nothing is loaded.
        /// </summary>
        public TridentWebBrowserCtrl(WebUrl webUrl, TabItemCtrl tab, WebUrl homeUrl, ModuleDefinition moduleDefinition)
            : this()
        {
            this.moduleDef = moduleDefinition;
            this.Tab = tab;
            this.webHome = homeUrl;

            if (webUrl != null)
            {
                SetZoom(webUrl.Zoom);// fix openning at wrong zoom level
                Navigate(webUrl.Url);
            }
        }

        #region public method(s)

        /// <summary>
        /// The IsDisposed check lets this be called more than once without disposing wb twice.
        /// </summary>
        public void Dispose()
        {
            if (!this.wb.IsDisposed)
                this.wb.Dispose();
        }
        /// <summary>
        /// Blank or whitespace input loads about:blank instead. A throwing Navigate is reported and
        /// also falls back to about:blank, so the control never stays on a failed request.
        /// </summary>
        public void Navigate(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                this.wb.Navigate("about:blank");
                return;
            }
                
            try
            {
                this.wb.Navigate(url);
            }

            catch (Exception ex)
            {
                App.ReportException(ex);

                this.wb.Navigate("about:blank");
                return;
            }
        }
        public void Zoom(ZoomMethod method)
        {
            this.wb.Zoom(method);
        }
        public void SetZoom(double zoom)
        {
            this.wb.SetZoom(zoom);
        }

        public void GoBack()
        {
            if (this.wb.CanGoBack)
                this.wb.GoBack();
        }
        public void GoForward()
        {
            if (this.wb.CanGoForward)
                this.wb.GoForward();
        }
        public string GetUrl()
        {
            if (this.wb.Url == null)
                return "";

            return this.wb.Url.ToString();
        }
        /// <summary>
        /// Returns an empty string when nothing is loaded. It falls back to the URL when the page
        /// has no title, so the tab header is never blank for a loaded page.
        /// </summary>
        public string GetTitle()
        {
            if (this.wb.Url == null)
                return "";

            if (string.IsNullOrWhiteSpace(this.wb.DocumentTitle))
                return GetUrl();

            return this.wb.DocumentTitle;
        }
        public void RefreshBrowser()
        {
            this.wb.Refresh(WebBrowserRefreshOption.Completely);
        }
        public void Stop()
        {
            this.wb.Stop();
        }

        public void ScrollBrowser(ScrollDirect direct)
        {
            this.wb.ScrollBrowser(direct);
        }

        /// <summary>
        /// wb.Print sends the page to the system default printer without a dialog. So when a
        /// different printer is requested, the system default is switched to that printer around
        /// the call and then set back. When no printer is named, or it already is the default,
        /// nothing is changed.
        /// </summary>
        public void Print(ModulePrinterSettings printerSettings)
        {
            string defaultPrinter = X.Printing.GetDefaultPrinterName();
            bool restoreDefaultPrinter = false;

            if (!X.String.IsEmpty(printerSettings.Printer))
            {
                if (!X.String.AreEqual(defaultPrinter, printerSettings.Printer, true))
                {
                    X.Printing.SetDefaultPrinter(printerSettings.Printer);
                    restoreDefaultPrinter = true;
                }
            }

            // MSHTML API
            this.wb.Print();

            if (restoreDefaultPrinter)
                X.Printing.SetDefaultPrinter(defaultPrinter);
        }

        public void SetText(string text)
        {
            this.wb.SetText(text);
        }

        #endregion public method(s)

        #region private method(s)

        /// <summary>
        /// Used by the address box button and the Return key. An empty box does nothing, and errors
        /// are reported without falling back to about:blank.
        /// </summary>
        private void Navigate()
        {
            if (X.String.IsEmpty(this.txtUrl.Text))
                return;

            try
            {
                this.wb.Navigate(txtUrl.Text);
            }

            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// Builds a search URL from the box text and the configured provider. This navigation still
        /// goes through the Navigating filter like any other.
        /// </summary>
        public void SearchFromTextBox()
        {
            if (X.String.IsEmpty(this.txtSearch.Text))
                return;

            try
            {
                this.wb.Navigate(X.Internet.GetSearchUrl(this.txtSearch.Text, App.Settings.WebExplorer.SearchProvider));
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }
        /// <summary>
        /// Verify fills the four flags through ref to say how a blocked URL is announced. This
        /// method only acts on them: log, beep, message bar, toast window. Any mix of them can
        /// apply, and then false is returned.
        /// </summary>
        public bool IsValidUrl(string url)
        {
            List<WebUrl> homeUrls = new List<WebUrl>();
            homeUrls.Add(this.webHome);

            bool sound = false;
            bool message = false,
                 toast = false,
                 showForm = false;

            bool allowed = App.Settings.WebExplorer.Filter.Verify(url, homeUrls, ref sound, ref message, ref toast, ref showForm);
            if (!allowed)
            {
                if (showForm)
                    App.Settings.Logger.Report(AppLoggerEventType.BlockUrl, url, true);

                if (sound)
                    System.Console.Beep();

                if (message)
                {
                    messageBar.ShowMessage(App.AppText(Protection.StringTable.Get(37202)), string.Format(App.AppText(Protection.StringTable.Get(37256)), url));
                }

                if (toast)
                {
                    WebFilterMessageWindow.Execute(App.MainWindow, url);
                }

                return false;
            }

            // URL validation
            try
            {
                // A string the Uri constructor cannot parse throws here. It is swallowed, so the
                // mailto check is skipped and the URL is still treated as allowed.
                Uri uri = new Uri(url);

                if (uri.Scheme.Equals("mailto"))
                {
                    if (BrowserSendMailEvent != null)
                    {
                        bool cancel = false;

                        // A mailto subscriber can set cancel to stop the browser from opening the
                        // link itself.
                        BrowserSendMailEvent(url, ref cancel);

                        if (cancel)
                            return false;
                    }
                }
            }

            catch (Exception)
            {
            }

            // all okay
            App.Settings.Logger.Report(AppLoggerEventType.Navigate, url, true);

            return true;
        }

        #endregion private method(s)

        //---------- Events generated by Trident ----------

        #region WebBrowser event(s)

        private void WbBeforeNavigate(object sender, ref object url, ref object flags, ref object postData, ref bool cancel)
        {
        }
        void wb_ScrollBrowserEvent(object sender, EventArgs e)
        {
            OnScrollBrowser();
        }

        void wb_DocumentTitleChanged(object sender, EventArgs e)
        {
            OnTitleChanged(this.GetTitle());
            // The URL is pushed here as well as on Navigated and DocumentCompleted, so the address
            // box catches up whichever of these events fires.
            OnUrlChanged(this.wb.Url.ToString());
        }
        private void wb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            OnUrlChanged(this.wb.Url.ToString());
        }
        private void wb_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            OnUrlChanged(this.wb.Url.ToString());
        }
        private void wb_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // A refusal from the filter or the owner cancels the navigation before the PDF check
            // is reached. The PDF check compares the path case-sensitively: "/a/b.pdf" opens the
            // viewer dialog, but "/a/B.PDF" loads in the browser.
            if (!OnNavigating(e.Url.ToString()))
            {
                e.Cancel = true;
            }
            else
            {
                if (App.Settings.WebExplorer.ShowPdfPopup)
                {
                    if (e.Url.LocalPath.EndsWith(".pdf") || e.Url.LocalPath.EndsWith(".xps"))
                    {
                        e.Cancel = true;

                        PdfViewerDialog.Execute(App.MainWindow, e.Url.ToString(), this.moduleDef);
                    }
                }
            } 
        }

        void wb_CanGoBackChanged(object sender, EventArgs e)
        {
            OnUIChanged();
        }
        void wb_CanGoForwardChanged(object sender, EventArgs e)
        {
            OnUIChanged();
        }

        void wb_EncryptionLevelChanged(object sender, EventArgs e)
        {
        }
        void wb_FileDownload(object sender, EventArgs e)
        {
        }
        void wb_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        void wb_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            OnProgress(e.MaximumProgress, e.CurrentProgress);
        }
        void wb_StatusTextChanged(object sender, EventArgs e)
        {
        }

        private void wb_TridentNewWindow(ref object ppDisp, ref bool cancel)
        {
            // ppDisp and cancel pass by reference through to subscribers, so a subscriber can
            // supply the object that hosts the new window or cancel it. The URL sent with them is
            // the page currently shown here.
            OnTridentNewWindow(ref ppDisp, ref cancel);
        }

        #endregion WebBrowser event(s)

        #region event method(s)

        private void btnUrl_Click(object sender, RoutedEventArgs e)
        {
            Navigate();
        }
        private void txtUrl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                Navigate();
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchFromTextBox();
        }
        private void txtSearch_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                SearchFromTextBox();
        }

        /// <summary>
        /// The box itself is passed so the subscriber knows which one was clicked. PreviewMouseDown
        /// fires before the TextBox handles the click.
        /// </summary>
        private void txtUrl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (BrowserTextBoxClickedEvent != null)
                BrowserTextBoxClickedEvent(this.txtUrl);
        }

        private void txtSearch_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (BrowserTextBoxClickedEvent != null)
                BrowserTextBoxClickedEvent(this.txtSearch);
        }

        #endregion event method(s)

        #region protected method(s)

        protected void OnTitleChanged(string title)
        {
            if (BrowserTitleChangedEvent != null)
                this.BrowserTitleChangedEvent(this, title);

            if (this.Tab != null)
                this.Tab.Header = title;
        }
        /// <summary>
        /// The event fires first, then the address box is overwritten. Text typed but not yet
        /// submitted is lost whenever the browser reports a URL change.
        /// </summary>
        protected void OnUrlChanged(string url)
        {
            if (BrowserUrlChangedEvent != null)
                this.BrowserUrlChangedEvent(this, url);

            this.txtUrl.Text = url;
        }
        protected void OnUIChanged()
        {
            if (BrowserUIChangedEvent != null)
                this.BrowserUIChangedEvent(this);
        }

        protected void OnTridentNewWindow(ref object ppDisp, ref bool Cancel)
        {
            if (BrowserTridentNewWindowEvent != null)
                this.BrowserTridentNewWindowEvent(ref ppDisp, ref Cancel, GetUrl());
        }

        /// <summary>
        /// range is the browser's MaximumProgress and value its CurrentProgress, sent unchanged
        /// both to subscribers and to the tab.
        /// </summary>
        protected void OnProgress(long range, long value)
        {
            if (this.BrowserProgressEvent != null)
                this.BrowserProgressEvent(this, range, value);

            if (this.Tab != null)
                this.Tab.SetProgress(range, value);
        }
        protected void OnScrollBrowser()
        {
            if (this.BrowserScrollEvent != null)
                this.BrowserScrollEvent(this);
        }
        /// <summary>
        /// The owner's event is asked only after the filter allows the URL. If several handlers are
        /// attached, the multicast call returns only the last handler's answer.
        /// </summary>
        protected bool OnNavigating(string url)
        {
            bool allow = IsValidUrl(url);
            if (!allow)
                return false;

            if (this.BrowserNavigatingEvent != null)
                return this.BrowserNavigatingEvent(this, url);

            return true;
        }
        /// <summary>
        /// Raises the Chromium new-window event with a null sender and the current URL. It is
        /// public and not connected to any browser event, so a caller has to invoke it.
        /// </summary>
        public void OnChromiumNewWindow()
        {
            if (this.BrowserChromiumNewWindowEvent != null)
                this.BrowserChromiumNewWindowEvent(null, GetUrl());
        }

        #endregion protected method(s)
    }
}
