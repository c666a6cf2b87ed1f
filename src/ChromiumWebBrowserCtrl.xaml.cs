/*
 * Hosts a CefSharp ChromiumWebBrowser inside a WPF user control behind the IWebBrowserCtrl
 * interface, with an address bar and a search bar that settings can hide. The request handler's
 * before-browse event leads to OnBrowserNavigating, which runs the web filter and mailto check
 * (IsValidUrl), then any external navigating subscribers, then the PDF popup redirect; a false
 * result blocks the navigation. Popup requests go to BrowserChromiumNewWindowEvent. Chromium
 * loading and title events become URL, title and UI-changed events, and they also update the tab
 * header and the address box. Browser state is read through synchronous
 * Application.Current.Dispatcher.Invoke calls, and most operations swallow exceptions and return
 * empty or false.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CefSharp;
using CefSharp.Wpf;
using LorroTra;
using LorroTra;
using System.Collections.Generic;
using Xceed.Wpf.Toolkit;
using LorroTra;
using Keys = System.Windows.Forms.Keys;
using System.Timers;

namespace LorroTra
{
    public partial class ChromiumWebBrowserCtrl : UserControl, IWebBrowserCtrl
	{

		/// <summary>
		/// Set only by the four-argument constructor and stays null otherwise; IsValidUrl puts it
		/// as the single entry of the safe list passed to the filter.
		/// </summary>
		private WebUrl fHomeUrl = null;
		/// <summary>
		/// Handed to PdfViewerDialog when a PDF link is intercepted.
		/// </summary>
		private ModuleDefinition fModuleDefinition = null;

		// ChromiumWebBrowser для навигации
		private ChromiumWebBrowser fWebBrowser = null;

		/// <summary>
		/// Written inside dispatcher delegates so the getters can return the value read on the UI
		/// thread.
		/// </summary>
		private bool fCanGoBack = false;
		private bool fCanGoForward = false;
		 
		// Handlers
		private ChromiumRequestHandler fRequestHandler = null;
		/// <summary>
		/// Created lazily. The constructor reads this property to subscribe and attach the handler,
		/// so assigning a new one later changes only the field, not the handler already attached to
		/// fWebBrowser.
		/// </summary>
		public ChromiumRequestHandler RequestHandler {
			get
			{
				if(fRequestHandler == null) fRequestHandler = new ChromiumRequestHandler();
				return fRequestHandler;
			}
			set { fRequestHandler = value; }
		}

		private ChromiumLifeSpanHandler fLifeSpanHandler = null;
		/// <summary>
		/// Created lazily on the same pattern; the constructor subscribes its before-popup event
		/// and attaches it.
		/// </summary>
		public ChromiumLifeSpanHandler LifeSpanHandler {
			get
			{
				if(fLifeSpanHandler == null) fLifeSpanHandler = new ChromiumLifeSpanHandler();
				return fLifeSpanHandler;
			}
			set { fLifeSpanHandler = value; }
		}

		private ChromiumDownloadHandler fDownloadHandler = null;
		/// <summary>
		/// Created lazily and attached by the constructor, so a later set does not reach the
		/// browser.
		/// </summary>
		public ChromiumDownloadHandler DownloadHandler {
			get
			{
				if(fDownloadHandler == null) fDownloadHandler = new ChromiumDownloadHandler();
				return fDownloadHandler;
			}
			set { fDownloadHandler = value; }
		}

		// Constructors

		public ChromiumWebBrowserCtrl()
		{
			InitializeComponent();

			// Column 0 holds the address bar and column 1 the search bar. If both bars are hidden,
			// the second block runs last and leaves column 0 at star width.
			textBar.Visibility = App.Settings.WebExplorer.BrowserTextBarVisible ? Visibility.Visible : Visibility.Collapsed;
			if (!App.Settings.WebExplorer.BrowserAddressBarVisible)
			{
				addressBar.Visibility = Visibility.Collapsed;
				textBar.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Pixel);
				textBar.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
			}
			if (!App.Settings.WebExplorer.BrowserSearchBarVisible)
			{
				searchBar.Visibility = Visibility.Collapsed;
				textBar.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
				textBar.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
			}

			// The browser is created in code and its events are subscribed before it joins the
			// visual tree.
			fWebBrowser = new ChromiumWebBrowser();
			fWebBrowser.Margin = new Thickness(2, 0, 2, 2);
			fWebBrowser.LoadingStateChanged += ChromiumLoadingStateChanged;
			fWebBrowser.Loaded += ChromiumLoaded;
			fWebBrowser.TitleChanged += ChromiumTitleChanged;
			fWebBrowser.LoadError += ChromiumLoadError;
			mainPanel.Children.Add(fWebBrowser);
			// Starts every instance at about:blank; the four-argument constructor may load another
			// URL right after.
			Navigate("about:blank");

			// Every navigation is routed to OnBrowserNavigating, where a false return cancels it;
			// popups are routed to OnBrowserOpenPopup.
			RequestHandler.ChromiumBeforeBrowseEvent += OnBrowserNavigating;
			fWebBrowser.RequestHandler = RequestHandler;
			LifeSpanHandler.ChromiumBeforePopupEvent += OnBrowserOpenPopup;
			fWebBrowser.LifeSpanHandler = LifeSpanHandler;
			fWebBrowser.DownloadHandler = DownloadHandler;
			fWebBrowser.DisplayHandler = new ChromiumDisplayHandler();
		}

		/// <summary>
		/// Chains to the parameterless constructor so fWebBrowser exists before it is handed to the
		/// tab. tab must be non-null because it is dereferenced unconditionally. A null webUrl
		/// leaves the page at about:blank; otherwise the zoom is applied before navigating.
		/// </summary>
		public ChromiumWebBrowserCtrl(WebUrl webUrl, TabItemCtrl tab, WebUrl homeUrl, ModuleDefinition moduleDefinition) : this()
		{
			fModuleDefinition = moduleDefinition;
			Tab = tab;
			Tab.ChromiumWebBrowser = fWebBrowser;
			fHomeUrl = homeUrl;
			if (webUrl != null)
			{
				SetZoom(webUrl.Zoom);
				Navigate(webUrl.Url);
			}
		}

		// Events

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

		// Properties

		public Boolean CanGoBack
		{
			get
			{
				try
				{
					// Invoke blocks until the UI thread has copied the value into the field. Any
					// failure, such as a missing Application.Current, gives false.
					Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
						{ this.fCanGoBack = this.fWebBrowser.CanGoBack; });
					return fCanGoBack;
				}
				catch(Exception) {}
				return false;
			}
		}

		public Boolean CanGoForward
		{
			get
			{
				try
				{
					Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
					    { this.fCanGoForward = this.fWebBrowser.CanGoForward; });
					return fCanGoForward;
				}
				catch(Exception) {}
				return false;
			}
		}

        private TabItemCtrl fTab = null;

		public TabItemCtrl Tab { get { return fTab; } set { fTab = value; } }

        /// <summary>
        /// Always null: no Trident application object exists behind Chromium.
        /// </summary>
        public object TridentApplication
        {
            get { return null; }
        }

		// Methods

		public void Dispose()
		{
			try
			{
				// Any exception from disposing the browser is swallowed.
				fWebBrowser.Dispose();
			}
			catch(Exception) { }
		}

		/// <summary>
		/// Blocking read on the UI thread; returns "" if the read fails.
		/// </summary>
		public string GetTitle()
		{
			try
			{
				string result = "";
				// Вызов Dispatcher так как ChromiumWebBrowser не потоко-безопасный
				Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate()
				    {
				        result = this.fWebBrowser.Title;
				    });
				 return result;
			}
		    catch(Exception) { }
			return "";
		} // GetTitle

		public string GetUrl()
		{
			try
			{
				string result = "";
				// Вызов Dispatcher так как ChromiumWebBrowser не потоко-безопасный
				Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate()
				    {
				        result = this.fWebBrowser.Address;
				    });
				return result;
			}
		    catch(Exception) { }
			return "";
		} // GetUrl

		public void GoBack()
		{
			try
			{
				// Checks the WPF control's CanGoBack directly, without the dispatcher hop used by
				// the CanGoBack property, then navigates through the underlying CEF browser.
				if(fWebBrowser.CanGoBack) fWebBrowser.WebBrowser.GetBrowser().GoBack();
			}
		    catch(Exception) { }
		} // GoBack

		public void GoForward()
		{
			try
			{
				if(fWebBrowser.CanGoForward) fWebBrowser.WebBrowser.GetBrowser().GoForward();
			}
			catch(Exception) {}
		} // GoForward

		public void Navigate(String url)
		{
			try
			{
				// Null, empty or whitespace-only input becomes about:blank; setting Address starts
				// the load.
				if(String.IsNullOrWhiteSpace(url)) fWebBrowser.Address = "about:blank";
				else fWebBrowser.Address = url;
			}
		    catch(Exception) { }
		} // Navigate

		public void RefreshBrowser()
		{
			try
			{
				// Reload(false) keeps the cache instead of bypassing it.
				fWebBrowser.WebBrowser.GetBrowser().Reload(false);
			}	
			catch(Exception) { }
		} // RefreshBrowser

		public void SetText(String text)
		{
			try
			{
				// Loads the given text as the main frame's content.
				fWebBrowser.GetBrowser().MainFrame.LoadStringForUrl(text, "");
			}
			catch(Exception) { }
		} // SetText

		public void Stop()
		{
			try
			{
				fWebBrowser.GetBrowser().StopLoad();
			}
			catch(Exception) { }
		} // Stop

        /// <summary>
        /// Moves one axis by 60 pixels: Up yields window.scrollBy(0,-60) and Right yields
        /// window.scrollBy(60,0). A direction outside the four cases leaves x and y at 0.
        /// </summary>
        public void ScrollBrowser(ScrollDirect direct)
        {
            int x = 0;
            int y = 0;
            int dx = 60;
            int dy = 60;
            switch (direct)
            {
                case ScrollDirect.Down:
                    y = dy;
                    break;
                case ScrollDirect.Up:
                    y = -dy;
                    break;
                case ScrollDirect.Left:
                    x = -dx;
                    break;
                case ScrollDirect.Right:
                    x = dx;
                    break;
            }
			// The script task is started but not awaited, so script errors never reach this catch.
			try { fWebBrowser.GetBrowser().MainFrame.EvaluateScriptAsync(string.Format("window.scrollBy({0},{1});", x, y)); }
            catch(Exception) {}
        } // ScrollBrowser

        public void Print(ModulePrinterSettings printerSettings)
        {
			// Has no try/catch, so unlike the other commands its exceptions reach the caller.
			fWebBrowser.PrintCommand.Execute(null);
        }

        public void SetZoom(double zoom)
        {
			try
			{
				// The value goes straight to ChromiumWebBrowser.ZoomLevel unchanged.
				fWebBrowser.ZoomLevel = zoom;
			}
			catch(Exception) { }
		}

		public void Zoom(ZoomMethod method)
		{
			try
			{
				// Any method other than Increase or Decrease resets the zoom.
				if(method == ZoomMethod.Increase) fWebBrowser.ZoomInCommand.Execute(null); 
				else if(method == ZoomMethod.Decrease) fWebBrowser.ZoomOutCommand.Execute(null);
				else fWebBrowser.ZoomResetCommand.Execute(null);
			}
			catch(Exception) { }
		}

		/// <summary>
		/// Used by the address box's Enter key and its button. It calls Load rather than setting
		/// Address and reports failures through App.ReportException, whereas the public overload
		/// swallows them.
		/// </summary>
		private void Navigate()
		{
			if (X.String.IsEmpty(txtUrl.Text)) return;
			try
			{
				fWebBrowser.Load(txtUrl.Text);
			}
            catch (Exception exception)
			{
                App.ReportException(exception);
			}
		} // Navigate

        public void SearchFromTextBox()
        {
			if (X.String.IsEmpty(txtSearch.Text)) return;
            try
            {
				// Builds the query URL from the configured search provider.
				fWebBrowser.Load(X.Internet.GetSearchUrl(txtSearch.Text, App.Settings.WebExplorer.SearchProvider));
            }
            catch (Exception exception)
            {
                App.ReportException(exception);
            }
        } // SearchFromTextBox

		/// <summary>
		/// Verify fills the four flags by ref. On rejection they decide the reaction: log, beep,
		/// message bar or filter window, with the UI steps dispatched to the UI thread. Allowed
		/// URLs then pass the mailto check and are logged as Navigate.
		/// </summary>
		public bool IsValidUrl(String url)
		{
			var safeUrlList = new List<WebUrl>();
			safeUrlList.Add(fHomeUrl);
			
			bool isMute = false;
            bool isMessage = false;
            bool isRedirect = false;
            bool isReport = false;
			bool isValidUrl; 
			
			isValidUrl = App.Settings.WebExplorer.Filter.Verify(
			    url,
			    safeUrlList,
			    ref isMute,
			    ref isMessage,
			    ref isRedirect,
                ref isReport
			);
			
			if (!isValidUrl)
			{
				if (isReport) App.Settings.Logger.Report(AppLoggerEventType.BlockUrl, url, true);
				if (isMute) Console.Beep();
				if (isMessage)
				{
					Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
					    {
					        this.messageBar.ShowMessage(App.AppText("Block url:"), String.Format(App.AppText("This url: {0} blocked by web filter."), url));
					    });
				}
				if (isRedirect)
				{
					Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
					    {
					        WebFilterMessageWindow.Execute(App.MainWindow, url);
					    });
				}
				return false;
			}
			
			try
			{
                // new Uri throws on relative or malformed strings; the catch below then lets such
                // URLs through and logs them.
                var uri = new Uri(url);
                // Системное окно mail агента
                if (uri.Scheme.Equals("mailto"))
                {
					// Вызов Dispatcher так как ChromiumWebBrowser не потоко-безопасный
                    if (BrowserSendMailEvent != null)
                    {
                        bool result = false;
						// The subscriber sets result to true when it has handled the mail link,
						// and the browser navigation is then cancelled.
						Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate()
						    {
						        this.BrowserSendMailEvent(url, ref result);
						    });
                        if(result) return false;
                    }
                }
			}
			catch(Exception) { }
			
			App.Settings.Logger.Report(AppLoggerEventType.Navigate, url, true);
			return true;
		} // IsValidUrl

		// Chromium обработчики событий

		private void ChromiumLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
		{
			// Обновление заголовка закладки
			OnTitleChanged(GetTitle());
			// Обновление строки адреса
			OnUrlChanged(GetUrl());
			// Обновление статуса кнопок (↑ и ↓)
			OnUIChanged();
		}

		/// <summary>
		/// Refreshes the address box and button state when the control loads; the title is not
		/// touched.
		/// </summary>
		private void ChromiumLoaded(object sender, RoutedEventArgs e)
		{
			// Обновление строки адреса
			OnUrlChanged(GetUrl());
			// Обновление статуса кнопок (↑ и ↓)
			OnUIChanged();
		}

		/// <summary>
		/// A title change also refreshes the address box, because the address may have changed in
		/// the same step.
		/// </summary>
		private void ChromiumTitleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Обновление заголовка закладки
			OnTitleChanged(GetTitle());
			// Обновление строки адреса
			OnUrlChanged(GetUrl());
		}

		/// <summary>
		/// Load errors are ignored and raise no event.
		/// </summary>
		private void ChromiumLoadError(object sender, LoadErrorEventArgs e)
		{
		}

		// UI обработчики событий

		private void txtUrl_KeyDown(object sender, KeyEventArgs e)
		{
			// Only the Return key starts navigation.
			if (e.Key == Key.Return) Navigate();
		}

		private void txtSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return) SearchFromTextBox();
		}

		private void txtUrl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Passes the clicked text box to subscribers.
			if (BrowserTextBoxClickedEvent != null) BrowserTextBoxClickedEvent(this.txtUrl);
		}

		private void txtSearch_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (BrowserTextBoxClickedEvent != null) BrowserTextBoxClickedEvent(this.txtSearch);
		}

		private void btnUrl_Click(object sender, RoutedEventArgs e)
		{
			Navigate();
		}

		private void btnSearch_Click(object sender, RoutedEventArgs e)
		{
			SearchFromTextBox();
		}

		/// <summary>
		/// Returns true to let Chromium continue. The PDF check matches only the spellings ".pdf"
		/// and ".PDF", so a path ending in ".Pdf" loads normally. A matching PDF opens the dialog
		/// synchronously and cancels the load. A URL that Uri cannot parse falls through to true.
		/// </summary>
		private bool OnBrowserNavigating(string url)
		{
			if (!OnNavigating(url)) 
			{
				return false;
			}
			else
			{
				// PDF Viewer
				if (App.Settings.WebExplorer.ShowPdfPopup)
				{
					try
					{
						var uri = new Uri(url);
						if (uri.LocalPath.EndsWith(".pdf") || uri.LocalPath.EndsWith(".PDF")) 
						{
							Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
							    {
							        PdfViewerDialog.Execute(App.MainWindow, url, fModuleDefinition);
							    });
							return false;
						}
					}
					catch
					{
					}
				}
				return true;
			}
		} // OnBrowserNavigating

		private bool OnBrowserOpenPopup(string url)
		{
			// The subscriber gets the popup URL and the current page URL, and its result is passed
			// back to the life span handler.
			if (this.BrowserChromiumNewWindowEvent != null)
			{
				return this.BrowserChromiumNewWindowEvent(url, this.GetUrl());
			}
			// With no subscriber, false is returned.
			return false;
		}

		// Events
		protected void OnTitleChanged(String title) 
		{
			// Subscribers run on the calling thread, and the tab header is set through the
			// dispatcher only when a tab exists.
			if (BrowserTitleChangedEvent != null) BrowserTitleChangedEvent(this, title);
			if (this.Tab != null)
			{
				Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
				    {
				        this.Tab.Header = title;
				    });
			}
		}

		protected void OnUrlChanged(String url)
		{
			if (BrowserUrlChangedEvent != null) BrowserUrlChangedEvent(this, url);
			// Always overwrites the address box, including any text the user is typing.
			Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
			    {
			        this.txtUrl.Text = url;
			    });
		}

		protected void OnUIChanged()
		{
			if (BrowserUIChangedEvent != null) BrowserUIChangedEvent(this);
		}

		protected void OnTridentNewWindow(ref object ppDisp, ref bool Cancel)
		{
			// Passes the current URL along with the ref arguments, so subscribers can set Cancel
			// or supply ppDisp.
			if (BrowserTridentNewWindowEvent != null) BrowserTridentNewWindowEvent(ref ppDisp, ref Cancel, GetUrl());
		}

        protected void OnProgress(long range, long value)
        {
            if (BrowserProgressEvent != null) BrowserProgressEvent(this, range, value);
            // Mirrors the progress to the owning tab, if there is one.
            if (Tab != null) Tab.SetProgress(range, value);
        }

		protected void OnScrollBrowser()
		{
			if (BrowserScrollEvent != null) BrowserScrollEvent(this);
		}

		/// <summary>
		/// The filter runs first, so rejected URLs never reach subscribers. When subscribers exist,
		/// the invocation's result decides; with none, navigation is allowed.
		/// </summary>
		protected bool OnNavigating(String url)
		{
			// Проверка url
			if (!IsValidUrl(url)) return false;

			// Внешние события
			if (BrowserNavigatingEvent != null) return BrowserNavigatingEvent(this, url);
			return true;
		}
	} // ChromiumWebBrowserCtrl
} // namespace LorroTra
