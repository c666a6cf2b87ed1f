/*
 * Hosts a tabbed web browser inside the application's module framework, with one browser control
 * per tab and a shared toolbar that acts on the selected tab. The webBrowser field always follows
 * the selected tab: SelectionChanged moves event subscriptions from the old control to the new
 * one, so only the visible browser's events reach this module. Toolbar clicks, tab closes and
 * browser events all go through that field. Whether a new window becomes a new tab, replaces the
 * current browser or is blocked depends on App.Settings.WebExplorer.NewWindowPolicy and its URL
 * exception patterns. CreateModule sets button visibility, InitModule opens the home tab, and
 * DestroyModule closes every tab.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for WebExplorerModule.xaml
    /// </summary>
    public partial class WebExplorerModule : Module, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Read again on each access from the global web-explorer settings, so the base Module sees
        /// the current value rather than a cached one.
        /// </summary>
        protected override bool CanSendMail {
            get {
                return App.Settings.WebExplorer.CanSendMail;
            }
        }

        protected override bool DisableEditMailAddress {
            get {
                return App.Settings.WebExplorer.DisableEditMailAddress;
            }
        }

        /// <summary>
        /// Exposes the module's own mute button so the base Module can work with it without knowing
        /// this layout.
        /// </summary>
        public override ToolButtonCtrl MuteButton {
            get {
                return btnMute;
            }
        }

        /// <summary>
        /// Browser control in the currently selected tab, or null when no tab is selected; it is
        /// the only browser whose events are subscribed.
        /// </summary>
        IWebBrowserCtrl webBrowser;

        public WebExplorerModule() {
            InitializeComponent();
            // Tab items raise CloseTabEvent as a routed event, so a single handler on the module
            // catches the close click from any tab.
            AddHandler(TabItemCtrl.CloseTabEvent, new RoutedEventHandler(tpBrowsers_CloseTabClick));
            webBrowser = null;
        }

        public WebExplorerModule(ModuleMode mode) : this() {
            Mode = mode;
            // In the designer a held press on a scroll or zoom button must not repeat, because
            // each click selects the control rather than acting on it.
            if (mode == ModuleMode.Design) {
                btnScrollDown.RepeatEnabled = false;
                btnScrollLeft.RepeatEnabled = false;
                btnScrollRight.RepeatEnabled = false;
                btnScrollUp.RepeatEnabled = false;
                btnZoomMinus.RepeatEnabled = false;
                btnZoomPlus.RepeatEnabled = false;
            }
        }

        public override void UpdateLanguage() {
            base.UpdateLanguage();
        }

        /// <summary>
        /// Создание модуля
        /// </summary>
        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack) {
            // When the base module refuses creation, nothing below runs and the buttons keep their
            // layout defaults.
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack)) return false;
            //Вне режима дизайнера скрываем кнопку выхода, если возврат невозможен
            if (Mode != ModuleMode.Design) {
                if (!CanGoBack)
                    btnExit.Visibility = Visibility.Hidden;
            }
            // With the virtual keyboard off for the whole application, the keyboard button is
            // removed from the panel, even in design mode. When the keyboard is available it is
            // only hidden, outside design mode, if the keyboard setting is disabled.
            if (!App.VirtualKeyboardEnabled) {
                pnlButtons.Children.Remove(btnKeyboard);
            }
            else if (Mode != ModuleMode.Design) {
                if (btnKeyboard.Visibility == Visibility.Visible) {
                    if (!App.Settings.Keyboard.Enabled)
                        btnKeyboard.Visibility = Visibility.Hidden;
                }
            }
            // The print button is hidden when no printer is installed. Otherwise it is hidden when
            // the module definition turns printing off or gives no printer name.
            if (Mode != ModuleMode.Design) {
                if (!App.IsPrinterInstalled) {
                    btnPrint.Visibility = Visibility.Hidden;
                }
                else if (btnPrint.Visibility == Visibility.Visible) {
                    if (!moduleDefinition.Printer.Enabled || LorroTra.X.String.IsEmpty(moduleDefinition.Printer.Printer))
                        btnPrint.Visibility = Visibility.Hidden;
                }
            }
            if (Mode != ModuleMode.Design) {
                // Favorites and applications buttons are hidden when their feature is off, or when
                // it is on but the list is empty, so the user never opens an empty picker.
                if (!App.Settings.WebExplorer.Favorites.Enabled || App.Settings.WebExplorer.Favorites.Items.Count == 0)
                    btnFavorites.Visibility = Visibility.Hidden;
                if (!App.Settings.WebExplorer.Apps.Enabled || App.Settings.WebExplorer.Apps.Applications.Count == 0)
                    btnRunApp.Visibility = Visibility.Hidden;
                if (!App.Settings.Languages.CanShowLanguageButton)
                    btnLanguage.Visibility = Visibility.Hidden;
                if (!App.Skins.CanUseContrastSkin)
                    btnEye.Visibility = Visibility.Hidden;
            }
            return true;
        }
        /// <summary>
        /// Инициализация модуля
        /// </summary>
        public override void InitModule() {
            // The first tab opens the module's HomeUrl; AddBrowser selects it, which wires up
            // webBrowser through tpBrowsers_SelectionChanged.
            base.InitModule();

            //Создание первой вкладки
            AddBrowser(this.ModuleDefinition.WebExplorer.HomeUrl);
        }
        /// <summary>
        /// Закрытие модуля
        /// </summary>
        public override void DestroyModule() {
            // Each tab's browser control is disposed as part of CloseAllTabs.
            base.DestroyModule();
            CloseAllTabs();
        }
        public override void DesignerSelectUserControl(IControl control) {
            base.DesignerSelectUserControl(control);
            // Remembered so button_Click can tell a first click on a control from a repeated click
            // on the one already selected.
            _SelectedControl = control;
        }
        /// <summary>
        /// Обработчик нажатия на кнопки
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e) {
            // In design mode buttons never run their actions. A first click on a control selects
            // it and raises the designer event with false; a second click on the same control
            // raises it with true.
            if (Mode == ModuleMode.Design) {
                if (sender is IControl) {
                    if (sender == _SelectedControl)
                        RaiseDesignModeControlClick(sender as Control, true);
                    else {
                        _SelectedControl = sender as IControl;
                        RaiseDesignModeControlClick(sender as Control, false);
                    }
                }
                return;
            }

            // Outside design mode the action is chosen by comparing the sender with each named
            // button in turn; a MenuButtonCtrl that matches none of them falls through to the last
            // branch.
            if (sender == btnConfig)//конфигурация
            {
                ExecuteConfig();
            }
            else if (sender == btnExit)//выход
            {
                ExecuteExit();
            }
            else if (sender == btnLanguage)//Язык
            {
                ExecuteLanguage();
            }
            else if (sender == btnEye)//сменить конрастность
            {
                SetContrastOrNoContrastSkin();
            }
            else if (sender == btnKeyboard) //показать виртуальную клавиатуру
            {
                ShowOrHideKeyboard();
            }
            else if (sender == btnPrint)//печать
            {
                PrintCurrentPage();
            }
            else if (sender == btnGoBack) {
                if (webBrowser != null) {
                    webBrowser.GoBack();
                }
            }
            else if (sender == btnGoForward) {
                if (webBrowser != null) {
                    webBrowser.GoForward();
                }
            }
            else if (sender == btnGoHome) {
                if (webBrowser != null) {
                    // Home reloads the configured home URL in the current tab rather than opening
                    // a new tab.
                    webBrowser.Navigate(this.ModuleDefinition.WebExplorer.HomeUrl.Url);
                }
            }
            else if (sender == btnStop) {
                if (webBrowser != null) {
                    webBrowser.Stop();
                }
            }
            else if (sender == btnRefresh) {
                if (webBrowser != null) {
                    webBrowser.RefreshBrowser();
                }
            }
            else if (sender == btnZoomPlus) {
                // Zoom plus, reset (ZoomMethod.None) and minus act on the current browser only,
                // then optionally force a redraw when RefreshAfterZoom is set.
                if (webBrowser == null) return;
                webBrowser.Zoom(ZoomMethod.Increase);
                if (App.Settings.WebExplorer.RefreshAfterZoom)
                    RefreshBrowser();
            }
            else if (sender == btnZoom) {
                if (webBrowser == null) return;
                webBrowser.Zoom(ZoomMethod.None);
                if (App.Settings.WebExplorer.RefreshAfterZoom)
                    RefreshBrowser();
            }
            else if (sender == btnZoomMinus) {
                if (webBrowser == null) return;
                webBrowser.Zoom(ZoomMethod.Decrease);
                if (App.Settings.WebExplorer.RefreshAfterZoom)
                    RefreshBrowser();
            }
            else if (sender == btnScrollDown) {
                if (webBrowser == null) return;
                webBrowser.ScrollBrowser(ScrollDirect.Down);
            }
            else if (sender == btnScrollUp) {
                if (webBrowser == null) return;
                webBrowser.ScrollBrowser(ScrollDirect.Up);
            }
            else if (sender == btnScrollRight) {
                if (webBrowser == null) return;
                webBrowser.ScrollBrowser(ScrollDirect.Right);
            }
            else if (sender == btnScrollLeft) {
                if (webBrowser == null) return;
                webBrowser.ScrollBrowser(ScrollDirect.Left);
            }
            else if (sender == btnFavorites) {
                ShowFavoritesWindow();
            }
            else if (sender == btnRunApp) {
                ShowAppsWindow();
            }
            else if (sender is MenuButtonCtrl) {
                // Generic menu buttons carry their action in their user settings and hand it to
                // the application instead of handling it here.
                RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
            }
        }

        void tpBrowsers_CloseTabClick(object sender, RoutedEventArgs e) {
            // The last remaining tab is never closed here: when LastTabClose is set the whole
            // module exits, otherwise the click does nothing.
            if (tpBrowsers.Items.Count <= 1) {
                if (App.Settings.WebExplorer.LastTabClose)
                    ExecuteExit();
            }
            else {
                // OriginalSource is the tab item that raised CloseTabEvent; CloseTab ignores a
                // null, so a close event from any other source does nothing.
                TabItemCtrl tabItem = e.OriginalSource as TabItemCtrl;
                CloseTab(tabItem);
            }

        }
        /// <summary>
        /// Событие изменения показываемого срока обзора (вкладки)
        /// </summary>
        private void tpBrowsers_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Handlers are always removed from the previous browser before webBrowser is
            // reassigned, so a background tab can no longer drive the toolbar or open windows.
            // RemoveBrowserEventHandlers also disables back and forward until the new browser sets
            // them.
            if (webBrowser != null)
                RemoveBrowserEventHandlers(webBrowser);
            webBrowser = null;
            if (tpBrowsers.SelectedIndex == -1)
                return;
            // webBrowser stays null when the selected tab's content is not an IWebBrowserCtrl.
            webBrowser = (tpBrowsers.SelectedItem as TabItemCtrl).Content as IWebBrowserCtrl;
            if (webBrowser != null)
                AddBrowserEventHandlers(webBrowser);
        }

        /// <summary>
        /// Обработчик события обновления состояния браузера
        /// </summary>
        /// <param name="sender"></param>
        private void browser_BrowserUIChanged(object sender) {
            // The browser can raise this event off the UI thread, so both button updates are
            // marshalled through the dispatcher; Invoke blocks until each update has run.
            if (webBrowser == null)
                return;
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate { btnGoBack.IsEnabled = webBrowser.CanGoBack; });
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate { btnGoForward.IsEnabled = webBrowser.CanGoForward; });
        }

        /// <summary>
        /// Обработчик события перехода в новое окно в трайдент
        /// </summary>
        /// <param name="newWindow"></param>
        /// <param name="cancel"></param>
        /// <param name="url"></param>
        private void browser_BrowserTridentNewWindow(ref object newWindow, ref bool cancel, string url) {
            // The exception list is checked against the requested URL before the policy is
            // applied, and a matching URL is always allowed to open normally.
            if (IsNewWindowPolicyException(url)) {
                cancel = false;
                return;
            }
            switch (App.Settings.WebExplorer.NewWindowPolicy) {
                case WebExplorerNewWindowPolicy.Disabled:
                    cancel = true;
                    break;
                case WebExplorerNewWindowPolicy.Enabled:
                    // Enabled policy: a fresh tab is created with an empty URL, and its Trident
                    // instance is handed back through newWindow so the engine loads the popup into
                    // that tab.
                    newWindow = AddBrowser(new WebUrl("", 1)).TridentApplication;
                    cancel = false;
                    break;
                case WebExplorerNewWindowPolicy.Replace:
                    // Replace policy: the current tab's browser is swapped for a new one and the
                    // engine loads the popup into it. The swap returns null only when no browser
                    // is selected, in which case the popup is cancelled.
                    IWebBrowserCtrl modifiedBrowser = ModifyBrowserCtrl(webBrowser, null, 1);
                    if (modifiedBrowser != null) {
                        newWindow = modifiedBrowser.TridentApplication;
                        cancel = false;
                    }
                    else {
                        cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Scrolling the page triggers the same redraw of the browser area that the zoom buttons
        /// use.
        /// </summary>
        private void browser_BrowserScroll(object sender) {
            RefreshBrowser();
        }

        private void browser_BrowserSendMail(string mailUrl, ref bool cancel) {
            // The value returned by ProcessSendMail is passed back as the cancel flag for the mail
            // link.
            cancel = ProcessSendMail(mailUrl);
        }

        private void browser_BrowserTextBoxClicked(System.Windows.Controls.TextBox textbox) {
            // A click in a page text box prepares the on-screen keyboard for editing.
            InitKeyboardFromEditBox();
        }

        /// <summary>
        /// Обработчик события перехода в новое окно в хроме
        /// </summary>
        /// <param name="url"></param>
        /// <param name="prevUrl"></param>
        /// <returns></returns>
        private bool browser_BrowserChromiumNewWindow(string url, string prevUrl) {
            // Unlike the Trident handler, the exception list is matched against prevUrl, the page
            // that opened the window, not the new URL; true is returned only for such a match.
            if (IsNewWindowPolicyException(prevUrl)) {
                return true;
            }
            switch (App.Settings.WebExplorer.NewWindowPolicy) {
                case WebExplorerNewWindowPolicy.Disabled:
                    return false;
                case WebExplorerNewWindowPolicy.Enabled:
                    // For the Enabled and Replace policies the module opens the URL itself on the
                    // UI thread, as a new tab or in the current browser, and still returns false.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate { AddBrowser(new WebUrl(url, 1)); });
                    return false;
                
                case WebExplorerNewWindowPolicy.Replace:
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate { webBrowser.Navigate(url); });
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Tears a tab down in order: dispose its browser, destroy the tab item, then remove it
        /// from the tab control.
        /// </summary>
        private void CloseTab(TabItemCtrl tabItem) {
            if (tabItem == null) return;
            IWebBrowserCtrl br = tabItem.Content as IWebBrowserCtrl;
            if (br != null) br.Dispose();
            tabItem.Destroy();
            tpBrowsers.Items.Remove(tabItem);
        }
        /// <summary>
        /// Закрытие всех вкладок
        /// </summary>
        public void CloseAllTabs() {
            // Iterates backwards because CloseTab removes items from tpBrowsers.Items; going
            // forward would skip the item after each removal.
            for (int i = tpBrowsers.Items.Count - 1; i >= 0; i--) {
                TabItemCtrl tabItem = tpBrowsers.Items[i] as TabItemCtrl;
                if (tabItem != null)
                    CloseTab(tabItem);
            }
        }


        /// <summary>
        /// Добавление новой вкладки с браузером
        /// </summary>
        /// <param name="webUrl">Адрес, который загружать</param>
        /// <returns></returns>
        public IWebBrowserCtrl AddBrowser(WebUrl webUrl) {
            //перед созданием новой вкладки не забываем проверку с удалением самой старой вкладки, 
            //если достигнуто максимальное число вкладок
            if (tpBrowsers.Items.Count == App.Settings.WebExplorer.MaxTabs)
                CloseTab(tpBrowsers.Items[0] as TabItemCtrl);

            // The check above closes tab index 0, the oldest, when the count equals MaxTabs. For
            // example, with MaxTabs 5 and five tabs open, the first is closed and the new tab
            // brings the count back to five.
            TabItemCtrl newtab = new TabItemCtrl();

            // With HideTabs set, the tab header is given zero height so only the page content is
            // visible.
            if (App.Settings.WebExplorer.HideTabs) {
                newtab.Height = 0;
            }

            // When no browser is created, the new tab item is discarded and never added to the tab
            // control.
            IWebBrowserCtrl newBrowser = CreateBrowserControl(webUrl, newtab);
            if (newBrowser == null) return null;
            newtab.Content = newBrowser;
            tpBrowsers.Items.Add(newtab);
            // Selecting the new tab raises SelectionChanged, which makes it the current browser
            // and subscribes its events.
            tpBrowsers.SelectedItem = newtab;
            return newBrowser;
        }



        private IWebBrowserCtrl CreateBrowserControl(WebUrl webUrl, TabItemCtrl tab) {
            // Null is returned only for a null URL. Trident is used only when the engine is
            // exactly WebBrowserEngine.Trident, and any other setting gets the Chromium control.
            if (webUrl == null)
                return null; // Ссылка должна быть указанна в любом случае

            // Создаем экземпляр в зависимости от настроек
            if (this.ModuleDefinition.WebExplorer.WebBrowserEngine == WebBrowserEngine.Trident)
                return new TridentWebBrowserCtrl(webUrl, tab, this.ModuleDefinition.WebExplorer.HomeUrl, this.ModuleDefinition);
            else
                return new ChromiumWebBrowserCtrl(webUrl, tab, this.ModuleDefinition.WebExplorer.HomeUrl, this.ModuleDefinition);
        }

        /// <summary>
        /// Замена браузера во вкладке
        /// </summary>
        /// <param name="browserToModify">Редактируемый браузер</param>
        /// <param name="url">Новый путь для загрузки</param>
        /// <param name="zoom">Масштаб</param>
        /// <returns>Новый браузер или null, если загрузка не выполнилась</returns>
        private IWebBrowserCtrl ModifyBrowserCtrl(IWebBrowserCtrl browserToModify, string url, double zoom) {
            // Swaps the browser inside an existing tab: the old control is unsubscribed first, the
            // new one is installed and subscribed, and only then is the old one disposed.
            if (browserToModify == null) return null;

            TabItemCtrl tabItem = browserToModify.Tab;
            RemoveBrowserEventHandlers(browserToModify);
            IWebBrowserCtrl newBrowser = CreateBrowserControl(new WebUrl(url, zoom), tabItem);

            // webBrowser and the handlers are set directly because reselecting a tab that is
            // already selected does not raise SelectionChanged.
            tabItem.Content = newBrowser;
            tpBrowsers.SelectedItem = tabItem;
            webBrowser = newBrowser;
            AddBrowserEventHandlers(newBrowser);

            browserToModify.Dispose(); // Удаляем старый браузер

            return newBrowser;
        }


        /// <summary>
        /// Убираем обработчики событий браузера
        /// </summary>
        private void RemoveBrowserEventHandlers(IWebBrowserCtrl browser) {
            // Back and forward are disabled first so that, when no browser takes over, they stay
            // disabled.
            btnGoForward.IsEnabled = false;
            btnGoBack.IsEnabled = false;

            if (browser == null)
                return;

            browser.BrowserUIChangedEvent -= new BrowserUIChangedDelegate(browser_BrowserUIChanged);
            browser.BrowserTridentNewWindowEvent -= new BrowserTridentNewWindowDelegate(browser_BrowserTridentNewWindow);
            browser.BrowserScrollEvent -= new BrowserScrollDelegate(browser_BrowserScroll);
            browser.BrowserTextBoxClickedEvent -= new BrowserTextBoxClickedDelegate(browser_BrowserTextBoxClicked);
            browser.BrowserSendMailEvent -= new BrowserSendMailDelegate(browser_BrowserSendMail);
            browser.BrowserChromiumNewWindowEvent -= new BrowserChromiumNewWindowDelegate(browser_BrowserChromiumNewWindow);
        }

        /// <summary>
        /// Устанавливаем обработчики событий браузера
        /// </summary>
        private void AddBrowserEventHandlers(IWebBrowserCtrl browser) {
            if (browser == null)
                return;

            // Each delegate here must match the one removed in RemoveBrowserEventHandlers; because
            // the methods are the same, the removal detaches these subscriptions.
            browser.BrowserUIChangedEvent += new BrowserUIChangedDelegate(browser_BrowserUIChanged);
            browser.BrowserTridentNewWindowEvent += new BrowserTridentNewWindowDelegate(browser_BrowserTridentNewWindow);
            browser.BrowserScrollEvent += new BrowserScrollDelegate(browser_BrowserScroll);
            browser.BrowserTextBoxClickedEvent += new BrowserTextBoxClickedDelegate(browser_BrowserTextBoxClicked);
            browser.BrowserSendMailEvent += new BrowserSendMailDelegate(browser_BrowserSendMail);
            browser.BrowserChromiumNewWindowEvent += new BrowserChromiumNewWindowDelegate(browser_BrowserChromiumNewWindow);

            // The navigation buttons reflect the newly attached browser right away, without
            // waiting for its first UI-changed event.
            btnGoForward.IsEnabled = browser.CanGoForward;
            btnGoBack.IsEnabled = browser.CanGoBack;
        }

        /// <summary>
        /// Перерисовка области браузера
        /// </summary>
        private void RefreshBrowser() {
            // Hiding and re-showing dpMain in one call leaves it visible but triggers a redraw of
            // the browser area.
            dpMain.Visibility = Visibility.Hidden;
            dpMain.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Показ окна и обработка выбора избранных ссылок
        /// </summary>
        private void ShowFavoritesWindow() {
            WebFavoritesWindow window = new WebFavoritesWindow(App.MainWindow);
            bool? res = window.ShowDialog();
            // GetValueOrDefault treats a null dialog result the same as false, so only a confirmed
            // choice with a URL opens a new tab.
            if (res.GetValueOrDefault()) {
                if (window.SelectedUrl != null)
                    AddBrowser(window.SelectedUrl);
            }
        }

        /// <summary>
        /// Показ окна и обработка выбора запускаемых приложений
        /// </summary>
        private void ShowAppsWindow() {
            WebExplorerApplicationsWindow window = new WebExplorerApplicationsWindow(App.MainWindow);
            bool? res = window.ShowDialog();
            if (res.GetValueOrDefault()) {
                if (window.SelectedApp != null) {
                    // The chosen application is launched with Execute(true); the current tab is
                    // left unchanged.
                    window.SelectedApp.Execute(true);
                }
            }
        }

        /// <summary>
        /// Prints the current page with the printer settings from the module definition and does
        /// nothing when no tab is selected.
        /// </summary>
        private void PrintCurrentPage() {
            if (webBrowser == null) return;
            webBrowser.Print(this.ModuleDefinition.Printer);
        }

        /// <summary>
        /// Обработка страниц исключений новых окон
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private bool IsNewWindowPolicyException(string url) {
            // A null or empty exception list means no URL is an exception.
            if (App.Settings.WebExplorer.NewWindowPolicyExceptions != null && App.Settings.WebExplorer.NewWindowPolicyExceptions.Count > 0) {
                foreach (string str in App.Settings.WebExplorer.NewWindowPolicyExceptions) {
                    // Each pattern is used as a case-insensitive regular expression after every
                    // backslash is doubled. For example, the pattern a\b becomes a\\b, which
                    // matches a literal backslash, so backslashes in patterns cannot act as regex
                    // escapes.
                    if (Regex.IsMatch(url.ToLower(), str.Replace(@"\", @"\\").ToLower())) return true;
                }
            }
            return false;
        }
    }
}
