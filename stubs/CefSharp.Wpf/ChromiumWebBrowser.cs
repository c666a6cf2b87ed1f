// Stand-in for CefSharp.Wpf's ChromiumWebBrowser, the WPF control of the Chromium browser
// engine. It renders nothing: it keeps the address it is given and the handlers the project
// registers; its browser, frame and commands do nothing and it raises no events.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl, IWebBrowser, IDisposable
    {
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register("IsLoading", typeof(bool), typeof(ChromiumWebBrowser), new PropertyMetadata(false));

        private readonly StandInBrowser browser = new StandInBrowser();

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<LoadErrorEventArgs> LoadError;
        public event DependencyPropertyChangedEventHandler TitleChanged;

        public ChromiumWebBrowser()
        {
            ZoomInCommand = new NoCommand();
            ZoomOutCommand = new NoCommand();
            ZoomResetCommand = new NoCommand();
            PrintCommand = new NoCommand();
        }

        public string Address { get; set; }

        /// <summary>No page is loaded, so there is no title.</summary>
        public string Title
        {
            get { return ""; }
        }

        public double ZoomLevel { get; set; }

        /// <summary>No page is ever loaded, so there is no history to move through.</summary>
        public bool CanGoBack
        {
            get { return false; }
        }

        public bool CanGoForward
        {
            get { return false; }
        }

        public IRequestHandler RequestHandler { get; set; }

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public IDisplayHandler DisplayHandler { get; set; }

        public IDownloadHandler DownloadHandler { get; set; }

        public ICommand ZoomInCommand { get; private set; }

        public ICommand ZoomOutCommand { get; private set; }

        public ICommand ZoomResetCommand { get; private set; }

        public ICommand PrintCommand { get; private set; }

        /// <summary>The control itself as the engine's browser control.</summary>
        public IWebBrowser WebBrowser
        {
            get { return this; }
        }

        public IBrowser GetBrowser()
        {
            return browser;
        }

        /// <summary>Keeps the address; nothing is loaded.</summary>
        public void Load(string url)
        {
            Address = url;
        }

        public void Dispose()
        {
        }

        /// <summary>The browser behind the control: it has no history and loads nothing.</summary>
        private class StandInBrowser : IBrowser, IFrame
        {
            public IFrame MainFrame
            {
                get { return this; }
            }

            public void GoBack()
            {
            }

            public void GoForward()
            {
            }

            public void Reload(bool ignoreCache)
            {
            }

            public void StopLoad()
            {
            }

            public void LoadStringForUrl(string html, string url)
            {
            }

            public Task EvaluateScriptAsync(string script)
            {
                return Task.FromResult<object>(null);
            }
        }

        /// <summary>A zoom or print command of the engine; there is nothing to zoom or print.</summary>
        private class NoCommand : ICommand
        {
            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return false;
            }

            public void Execute(object parameter)
            {
            }
        }
    }
}
