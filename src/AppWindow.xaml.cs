using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using System.ComponentModel;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using LorroTra.X;
using System.Windows.Media.Animation;

namespace LorroTra
{
    /// <summary>
    /// Форма главного окна
    /// </summary>
    public partial class AppWindow : System.Windows.Window
    {
        #region Поля
        /// <summary>
        /// Первое открепление клавиатуры (для установки позиции)
        /// </summary>
        protected bool isFirstKeyboardUndock = true;
        /// <summary>
        /// Первый показ клавиатуры
        /// </summary>
        protected bool isFirstShow = true;
        /// <summary>
        /// Источник окна WPF
        /// </summary>
        private HwndSource m_HWndSource = null;
        /// <summary>
        /// Информационное сообщение приложения
        /// </summary>
        private InfoBarCtrl m_InfoBar = null;
        /// <summary>
        /// Сообщение при работе версии без ключа
        /// </summary>
        private InfoBarCtrl m_TrialBar = null;
        /// <summary>
        /// Sound Player для окна
        /// </summary>
        public SoundPlayer WndSoundPlayer = null;
        /// <summary>
        /// Список модулей для переходов между модулями
        /// </summary>
        private Stack<ModuleDefinition> m_Modules = null;
        /// <summary>
        /// Отслеживание ввода клавиатуры и мыши
        /// </summary>
        private InputInfoWatcher m_InputInfoWatcher = null;
        /// <summary>
        /// Таймер для возврата на первую страницу
        /// </summary>
        private Timer m_BackTimer = null;
        /// <summary>
        /// Таймер для показа скринсейвера
        /// </summary>
        private Timer m_ScreenSaverTimer = null;
        #endregion
        #region Свойства
        /// <summary>
        /// Текущий показываемый модуль
        /// </summary>
        public Module CurrentModule { get; set; }
        /// <summary>
        /// Список модулей для переходов между модулями
        /// </summary>
        public Stack<ModuleDefinition> Modules
        {
            get
            {
                if (m_Modules == null) m_Modules = new Stack<ModuleDefinition>();
                return m_Modules;
            }
            set { m_Modules = value; }
        }
        /// <summary>
        /// Флаг доступности перехода назад
        /// </summary>
        public bool CanGoBack
        {
            // One entry already counts as able to go back, even though GoBack only acts when there
            // are two or more entries.
            get { return Modules.Count >= 1; }
        }
        /// <summary>
        /// Флаг разрешения закрытия окна
        /// </summary>
        public bool CanClose { get; set; }

        /// <summary>
        /// Отслеживает изменение состояния ввода клавиатуры и мыши
        /// </summary>
        public InputInfoWatcher InputInfoWatcher
        {
            get
            {
                if (m_InputInfoWatcher == null) m_InputInfoWatcher = new InputInfoWatcher();
                return m_InputInfoWatcher;
            }
            set { m_InputInfoWatcher = value; }
        }

        /// <summary>
        /// Таймер для возврата на первую страницу
        /// </summary>
        public Timer BackTimer
        {
            get
            {
                if (m_BackTimer == null) m_BackTimer = new Timer();
                return m_BackTimer;
            }
            set { m_BackTimer = value; }
        }
        /// <summary>
        /// Таймер для показа скринсейвера
        /// </summary>
        public Timer ScreenSaverTimer
        {
            get
            {
                if (m_ScreenSaverTimer == null) m_ScreenSaverTimer = new Timer();
                return m_ScreenSaverTimer;
            }
            set { m_ScreenSaverTimer = value; }
        }

        /// <summary>
        /// Флаг доступности виртуальной клавиатуры
        /// </summary>
        public bool IsKeyboardEnabled
        {
            get
            {
                if (App.VirtualKeyboardEnabled == false) return false;

                return App.Settings.Keyboard.Enabled;
            }
        }
        /// <summary>
        /// Показывается виртуальная клавиатура
        /// </summary>
        public bool IsKeyboardVisible
        {
            get
            {
                // Which container counts as visible depends on the current dock state, so the flag
                // must match the keyboard's real parent.
                if (Keyboard.IsDocked)
                    return pnlKeyboard.Visibility == Visibility.Visible;
                else
                    return keyboardPopup.IsOpen;
            }
        }
        /// <summary>
        /// Окно приложения
        /// </summary>
        public static AppWindow Instance { get; set; }
        #endregion
        #region Конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public AppWindow()
        {
            Instance = this;
            InitializeComponent();
            UseLayoutRounding = true;
            SnapsToDevicePixels = true;
            Title = App.Title;

            ComponentDispatcher.ThreadPreprocessMessage += ComponentDispatcher_ThreadPreprocessMessage;
            this.SourceInitialized += new EventHandler(AppWindow_SourceInitialized);

            // These delegates are created again in OnClosed to unsubscribe. That works because
            // delegate equality compares the target and the method.
            BackTimer.Tick += new TimerTickDelegate(BackTimer_Tick);
            ScreenSaverTimer.Tick += new TimerTickDelegate(ScreenSaverTimer_Tick);
            App.Settings.ScreenSaver.ScreenSaverClosed += new EventHandler(ScreenSaver_ScreenSaverClosed);

            InputInfoWatcher.InputInfoChangedEvent += new InputInfoChangedDelegate(InputInfoWatcher_InputInfoChangedEvent);
        }
        #endregion
        #region Основные события формы
        /// <summary>
        /// Событие закрытия формы
        /// </summary>
        /// <param name="e">Параметры</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            ComponentDispatcher.ThreadPreprocessMessage -= ComponentDispatcher_ThreadPreprocessMessage;
            this.SourceInitialized -= new EventHandler(AppWindow_SourceInitialized);
            
            BackTimer.Tick -= new TimerTickDelegate(BackTimer_Tick);
            ScreenSaverTimer.Tick -= new TimerTickDelegate(ScreenSaverTimer_Tick);

            InputInfoWatcher.InputInfoChangedEvent -= new InputInfoChangedDelegate(InputInfoWatcher_InputInfoChangedEvent);

            // Closing this window ends the whole application. Window_Closed also calls Shutdown.
            System.Windows.Application.Current.Shutdown();
        }
        /// <summary>
        /// Событие при закрытии формы
        /// </summary>
        /// <param name="e">Параметры</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Closing is cancelled unless CanClose was set. Window_Closing applies the same rule.
            e.Cancel = !CanClose;
        }
        /// <summary>
        /// Инициализация действий при запуске (старт приложения/обновление конфигурации в рантайме)
        /// </summary>
        public virtual void Init()
        {
            App.Settings.WindowParams.SetWindowParams(this);

            if (App.Settings.WindowParams.IsCustomBackground)
                Background = App.Settings.WindowParams.CustomBackground.GetBrush();

            BackTimer.SetTimer(App.Settings.AutoBack);
            BackTimer.Start();

            // The first argument enables the timer only when a screen saver type is set. The timer
            // is then started in both cases.
            ScreenSaverTimer.SetTimer((App.Settings.ScreenSaver.Type != ScreenSaverType.None), App.Settings.ScreenSaver.Interval);
            ScreenSaverTimer.Start();

            InputInfoWatcher.Start();

            InitializeVirtualKeyboard();

            ShowDefaultModule();

            InitializeInfoBar();
            InitializeTrialBar();
        }
        /// <summary>
        /// Действие при переходе в другое приложение (обновление конфигурации в рантайме)
        /// </summary>
        public virtual void Pause()
        {
            BackTimer.Stop();
            ScreenSaverTimer.Stop();
            InputInfoWatcher.Stop();

            if (Keyboard != null)
            {
                DockKeyboard();
                HideKeyboard();
            }

            UninitializeInfoBar();
            StopAudio();
        }
        /// <summary>
        /// Другое действие при возврате в приложение (обновление конфигурации в рантайме)
        /// </summary>
        public virtual void Resume()
        {
            BackTimer.Start();
            ScreenSaverTimer.Start();
            InputInfoWatcher.Start();

            InitializeInfoBar();
        }
        #endregion
        #region InfoBar
        /// <summary>
        /// Инициализация информационного сообщения приложения
        /// </summary>
        private void InitializeInfoBar()
        {
            // The bar is created only when both App and the settings allow it. UninitializeInfoBar
            // relies on m_InfoBar staying null otherwise.
            // A bar from an earlier Init or Resume is removed first, so repeated resumes do not
            // stack bars.
            UninitializeInfoBar();
            if (!App.CanShowInfoBar) return;
            if (!App.Settings.InfoBar.Enabled) return;

            m_InfoBar = new InfoBarCtrl();
            m_InfoBar.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // Row 0 places the bar above the module and row 4 places it below. Rows 3 and 5 hold
            // the keyboard and the trial bar.
            Grid.SetRow(m_InfoBar, (App.Settings.InfoBar.Location == InfoBarLocation.Top) ? 0 : 4);

            mainGrid.Children.Add(m_InfoBar);

            m_InfoBar.Run(InfoBarType.App);
        }
        /// <summary>
        /// Инициализация сообщения о работе без ключа
        /// </summary>
        private void InitializeTrialBar()
        {
            // The trial bar appears only without a valid license and always sits in the last row,
            // 5.
            if (App.License.IsValidLicense) return;

            m_TrialBar = new InfoBarCtrl();
            m_TrialBar.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(m_TrialBar, 5);

            mainGrid.Children.Add(m_TrialBar);

            m_TrialBar.Run(InfoBarType.Trial);
        }
        /// <summary>
        /// "Остановка" информационного сообщения приложения
        /// </summary>
        private void UninitializeInfoBar()
        {
            if (m_InfoBar != null)
            {
                mainGrid.Children.Remove(m_InfoBar);
                m_InfoBar.Dispose();
                m_InfoBar = null;
            }
        }
        /// <summary>
        /// "Остановка" сообщения о работе без ключа
        /// </summary>
        private void UninitializeTrialBar()
        {
            if (m_TrialBar != null)
            {
                mainGrid.Children.Remove(m_TrialBar);
                m_TrialBar.Dispose();
                m_TrialBar = null;
            }
        }
        #endregion
        #region Модули        
        /// <summary>
        /// Показ модуля по умолчанию
        /// </summary>
        /// <returns>Флаг перехода</returns>
        public bool ShowDefaultModule()
        {
            // The history is cleared before the switch. Even when no default module can be chosen
            // and false is returned, the back stack is already empty while the current module
            // stays on screen.
            Modules.Clear();
            ModuleDefinition moduleDefinition = null;

            switch (App.Type)
            {
                case AppType.Basic:
                    moduleDefinition = this.DefaultBasicModule();
                    break;

                case AppType.Lite:
                    moduleDefinition = this.DefaultLiteModule();
                    break;

                case AppType.Mail:
                    moduleDefinition = this.DefaultMailModule();
                    break;

                case AppType.Informer:
                    moduleDefinition = this.DefaultInformerModule();
                    break;

                case AppType.Jobs:
                    moduleDefinition = this.DefaultJobsModule();
                    break;

                case AppType.Professional:
                    moduleDefinition = this.DefaultProfessionalModule();
                    break;

                case AppType.ZALTATRO:
                    moduleDefinition = this.ZaltatroModule();
                    break;

                default:
                    return false;
            }

            // Basic, Informer and Jobs return null for a configured type they do not allow. Lite
            // and Mail fall back to their own module with an empty second argument instead.
            if (moduleDefinition == null)
                return false;

            return this.ShowModule(moduleDefinition);
        }
        /// <summary>
        /// Получение модуля по умолчанию для Basic
        /// </summary>
        /// <returns></returns>
        private ModuleDefinition DefaultBasicModule()
        {
            switch (App.Settings.DefaultModule.Type)
            {
                case ModuleType.WebExplorer:
                    return App.Settings.DefaultModule;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Получение модуля по умолчанию для Lite
        /// </summary>
        /// <returns></returns>
        private ModuleDefinition DefaultLiteModule()
        {
            switch (App.Settings.DefaultModule.Type)
            {
                case ModuleType.GridMenu:
                case ModuleType.Menu:
                case ModuleType.SendMail:
                case ModuleType.WebExplorer:
                    return App.Settings.DefaultModule;

                default:
                    return new ModuleDefinition(ModuleType.WebExplorer, "");
            }
        }
        /// <summary>
        /// Получение модуля по умолчанию для Mail
        /// </summary>
        /// <returns></returns>
        private ModuleDefinition DefaultMailModule()
        {
            switch (App.Settings.DefaultModule.Type)
            {
                case ModuleType.GridMenu:
                case ModuleType.Menu:
                case ModuleType.SendMail:
                case ModuleType.ReadMail:
                case ModuleType.PostCards:
                    return App.Settings.DefaultModule;

                default:
                    return new ModuleDefinition(ModuleType.SendMail, "");
            }
        }
        /// <summary>
        /// Получение модуля по умолчанию для Informer
        /// </summary>
        /// <returns></returns>
        private ModuleDefinition DefaultInformerModule()
        {
            switch (App.Settings.DefaultModule.Type)
            {
                case ModuleType.Menu:
                case ModuleType.GridMenu:
                case ModuleType.VideoPlayer:
                case ModuleType.PhotoGallery:
                case ModuleType.DocViewer:
                case ModuleType.List:
                    return App.Settings.DefaultModule;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Получение модуля по умолчанию для Jobs
        /// </summary>
        /// <returns></returns>
        private ModuleDefinition DefaultJobsModule()
        {
            switch (App.Settings.DefaultModule.Type)
            {
                case ModuleType.Menu:
                case ModuleType.GridMenu:
                case ModuleType.SendJobOffer:
                case ModuleType.JobOffers:
                    return App.Settings.DefaultModule;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Получение модуля по умолчанию для Professional
        /// </summary>
        /// <returns></returns>
        private ModuleDefinition DefaultProfessionalModule()
        {
            return App.Settings.DefaultModule;
        }
        /// <summary>
        /// Получение модуля по умолчанию для ZALTATRO
        /// </summary>
        /// <returns></returns>
        private ModuleDefinition ZaltatroModule()
        {
            return App.Settings.DefaultModule;
        }
        /// <summary>
        /// Show the module
        /// </summary>
        /// <param name="moduleDefinition">Определение модуля</param>
        /// <returns>Флаг перехода</returns>
        public bool ShowModule(ModuleDefinition moduleDefinition)
        {
            if (moduleDefinition == null || moduleDefinition.Type == ModuleType.None) return false;
            HideKeyboard();

            ModuleSettings moduleSettings = App.Settings.GetModuleSettings(moduleDefinition);
            Module module = this.CreateModule(moduleDefinition, moduleSettings);
            if (module == null)
            {
                // App.Logger is used here, while the success path further down logs through
                // App.Settings.Logger.
                App.Logger.Report(AppLoggerEventType.ShowModule, moduleDefinition == null ? "" : moduleDefinition.Type.ToString(), false);
                return false;
            }
            module.AppAction += new AppActionEventHandler(OnModuleAppAction);

            // A clone is pushed so that later edits to the caller's definition do not change the
            // back history. The push happens before InitModule, and only after creation succeeded,
            // so a failed module never enters the stack.
            Modules.Push(LorroTra.X.Json.Clone(moduleDefinition));

            Grid.SetRow(module, 2);
            mainGrid.Children.Add(module);

            // The new module is added to the grid before the old one is destroyed and removed, so
            // row 2 is never empty between the two steps. The old module's handler is detached
            // first so that teardown cannot raise navigation actions.
            if (this.CurrentModule != null)
            {
                // The same screen shown again shares its settings, and the old one's teardown
                // stops their background video, so the new one builds its background again.
                bool sameSettings = this.CurrentModule.ModuleSettings == moduleSettings;
                this.CurrentModule.AppAction -= new AppActionEventHandler(OnModuleAppAction);
                this.CurrentModule.DestroyModule();
                mainGrid.Children.Remove(this.CurrentModule);
                this.CurrentModule = null;
                if (sameSettings) module.UpdateBackground(moduleSettings.Background);
            }

            // Initialized after the old module's teardown, so a video screen's pause of the window
            // follows the resume that the old one's teardown makes.
            module.InitModule();

            this.CurrentModule = module;
            this.CurrentModule.PlayAudio();

            App.Settings.Logger.Report(AppLoggerEventType.ShowModule, moduleDefinition == null ? "" : moduleDefinition.Type.ToString(), true);
            return true;
        }
        /// <summary>
        /// Создать модуль
        /// </summary>
        /// <param name="moduleDefinition">Определение модуля</param>
        /// <param name="moduleSettings">Настройки модуля</param>
        /// <returns>Модуль</returns>
        public Module CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings)
        {
            if (moduleDefinition == null || moduleDefinition.Type == ModuleType.None) return null;

            Module module = Module.CreateModule(moduleDefinition.Type, ModuleMode.Navigation);
            if (module == null) return null;

            // CanGoBack is read before the new definition is pushed, so the first module after
            // ShowDefaultModule clears the stack sees false. Any module shown on top of it sees
            // true.
            if (!module.CreateModule(moduleDefinition, moduleSettings, this.CanGoBack)) return null;

            return module;
        }
        #endregion
        #region События от модулей
        /// <summary>
        /// Checking the ability to run ModuleDefinition
        /// </summary>
        /// <param name="appAction"></param>
        /// <returns></returns>
        private bool CanShowModule(AppAction appAction)
        {
            if (appAction == null || appAction.Type == AppActionType.None) return false;
            // In the Basic edition a GoModule action may only open WebExplorer, which matches what
            // DefaultBasicModule accepts. Other action types pass this check.
            if (App.Type == AppType.Basic)
            {
                if (appAction.Type == AppActionType.GoModule)
                {
                    if (appAction.ModuleDefinition == null) return false;
                    if (appAction.ModuleDefinition.Type != ModuleType.WebExplorer) return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Выполнение действий, которые запрашивает модуль
        /// </summary>
        /// <param name="appAction">Параметры действия</param>
        /// <param name="module">Модуль</param>
        public void GoAction(AppAction appAction, Module module)
        {
            if (appAction == null || appAction.Type == AppActionType.None || module == null) return;

            // Audio started by the window is stopped before any action, including PlaySound, which
            // then opens a new sound.
            StopAudio();

            if (appAction.Type == AppActionType.GoModule)
            {
                ShowModule(appAction.ModuleDefinition);
            }
            else if (appAction.Type == AppActionType.GoBack)
            {
                GoBack();
            }
            else if (appAction.Type == AppActionType.GoStart)
            {
                ShowDefaultModule();
            }
            else if (appAction.Type == AppActionType.SelectLanguage)
            {
                App.SelectAppLanguage();
            }
            else if (appAction.Type == AppActionType.ChangeLanguage)
            {
                App.ChangeLanguage(appAction.Language);
            }
            else if (appAction.Type == AppActionType.RunApp)
            {
                App.RunApp(appAction.RunAppParams);
            }
            else if (appAction.Type == AppActionType.PlaySound)
            {
                // When the player window is allowed, the sound goes through App. Otherwise it
                // plays in this window's own SoundPlayer, which StopAudio and the idle timers
                // check.
                if (!appAction.NotShowPlayerWindow)
                    App.PlaySound(appAction.FilePath, appAction.Title, appAction.AudioVolume);
                else
                    PlaySound(appAction);
            }
            else if (appAction.Type == AppActionType.SendMailMessage)
            {
                this.SendMail(appAction.SendMailMessage);
            }
        }
        /// <summary>
        /// Переход <b>назад</b> по меню
        /// </summary>
        public void GoBack()
        {
            if (Modules.Count >= 2)
            {
                // The top of the stack is the page now on screen, so it is dropped first. The pop
                // after it takes the previous page, and ShowModule pushes that page back, so the
                // stack keeps one entry per visible level. With fewer than two entries nothing
                // happens.
                Modules.Pop();
                this.ShowModule(Modules.Pop());
            }
        }
        /// <summary>
        /// Обновление языка интерфейса
        /// </summary>
        public void UpdateLanguage()
        {
            if (this.CurrentModule != null)
                this.CurrentModule.UpdateLanguage();

            // The bars are rebuilt rather than updated, so their text is created again in the new
            // language.
            this.UninitializeInfoBar();
            this.InitializeInfoBar();

            this.UninitializeTrialBar();
            this.InitializeTrialBar();

        }
        #endregion
        #region Аудио
        /// <summary>
        ///  Воспроизведение звука окном
        /// </summary>
        /// <param name="appAction">Параметры воспроизведения</param>
        private void PlaySound(AppAction appAction)
        {
            if (appAction == null) return;
            // This dereferences FilePath before any check. A missing file returns quietly, with no
            // message to the visitor.
            string filePath = App.GetUrl(appAction.FilePath.Value);
            if (!LorroTra.X.IO.FileExists(filePath)) return;

            if (WndSoundPlayer == null)
                WndSoundPlayer = new SoundPlayer();
            WndSoundPlayer.Open(filePath, appAction.AudioVolume);
            WndSoundPlayer.Play();
        }
        /// <summary>
        /// Остановка звукового файла, воспроизводимого окном
        /// </summary>
        private void StopAudio()
        {
            if (WndSoundPlayer != null)
            {
                try
                {
                    WndSoundPlayer.Stop();
                }
                catch { }
            }
        }
        #endregion
        #region Виртуальная клавиатура
        /// <summary>
        /// Инициализация виртуальной клавиатуры
        /// </summary>
        private void InitializeVirtualKeyboard()
        {
            if (IsKeyboardEnabled == false) return;

            Keyboard.AutoHideKeyboard += new RoutedEventHandler(Keyboard_AutoHideKeyboard);

            Keyboard.Settings = App.Settings.Keyboard;
            Keyboard.InitKeys();
            Keyboard.InitKeyboardCtrl();

            if (App.Settings.Keyboard.Scale.Enabled)
            {
                ScaleTransform st = new ScaleTransform(Keyboard.Settings.Scale.ScaleX, Keyboard.Settings.Scale.ScaleY);

                Keyboard.LayoutTransform = st;
            }
            else
            {
                Keyboard.LayoutTransform = null;
            }

            //Перерисовка
            App.DoEvents();

            // The keyboard always starts docked. UnDockKeyboard moves it to the popup later.
            Keyboard.IsDocked = true;

            if (Keyboard.Settings.CloseButtonVisible == false)
            {
                btnClose.Visibility = System.Windows.Visibility.Hidden;
                btnCloseKeyboard.Visibility = System.Windows.Visibility.Hidden;
            }

            if (Keyboard.Settings.DockButtonVisible == false)
            {
                btnDock.Visibility = System.Windows.Visibility.Hidden;
                btnUndockKeyboard.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// Установка позиции открепленной клавиатуры
        /// </summary>
        private void SetUndockKeyboardLocation()
        {
            try
            {
                if (isFirstKeyboardUndock)
                {
                    double locLeft = 0;
                    double locTop = 0;

                    // The position is set only on the first undock after initialization or
                    // UpdateKeyboard. Later undocks keep wherever the popup was.
                    isFirstKeyboardUndock = false;

                    if (Keyboard != null)
                    {
                        switch (App.Settings.Keyboard.WindowParams.LocationType)
                        {
                            case KeyboardWindowLocationType.Fixed:
                                locLeft = App.MainWindow.Left + App.Settings.Keyboard.WindowParams.Location.X;
                                locTop = App.MainWindow.Top + App.Settings.Keyboard.WindowParams.Location.Y;

                                break;

                            case KeyboardWindowLocationType.Center:
                                // The keyboard is centred over the main window. For example, a
                                // window 1920 wide with a keyboard 1200 wide gives Left + 360.
                                locLeft = App.MainWindow.Left + (App.MainWindow.ActualWidth - Keyboard.ActualWidth) / 2;
                                locTop = App.MainWindow.Top + (App.MainWindow.ActualHeight - Keyboard.ActualHeight) / 2; 

                                break;

                            default: //Relative
                                locLeft = App.MainWindow.Left;
                                locTop = App.MainWindow.Top;

                                break;
                        }
                    }

                    if (keyboardPopup != null)
                    {
                        keyboardPopup.HorizontalOffset = locLeft;
                        keyboardPopup.VerticalOffset = locTop;
                    }
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }
        /// <summary>
        /// Включение/выключение виртуальной клавиатуры
        /// </summary>
        public void ShowOrHideKeyboard()
        {
            if (this.IsKeyboardEnabled == false) return;

            if (this.IsKeyboardVisible == true)
                HideKeyboard();
            else
                ShowKeyboard();
        }
        /// <summary>
        /// Показать виртуальную клавиатуру
        /// </summary>
        public void ShowKeyboard()
        {
            if (this.IsKeyboardEnabled == false) return;

            if (Keyboard.IsDocked)
            {
                pnlKeyboard.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                keyboardPopup.IsOpen = true;
                SetUndockKeyboardLocation();
            }
            isFirstShow = false;

        }
        /// <summary>
        /// Скрыть виртуальную клавиатуру
        /// </summary>
        public void HideKeyboard()
        {
            if (this.IsKeyboardEnabled == false) return;

            if (Keyboard.IsDocked)
            {
                pnlKeyboard.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                keyboardPopup.IsOpen = false;
            }
        }
        /// <summary>
        /// Перемещение виртуальной клавиатуры в док, если она не является открепленным окном
        /// </summary>
        private void DockKeyboard()
        {
            if (this.IsKeyboardEnabled == false) return;

            if (Keyboard.IsDocked == true) return;

            keyboardPopup.ReleaseKeyboardCtrl();
            keyboardPopup.IsOpen = false;

            // The keyboard comes back from the popup through ReleaseKeyboardCtrl and is
            // re-parented here. The docked panel is then shown, so Pause calls HideKeyboard
            // afterwards.
            keyboardPanel.Children.Add(Keyboard);
            Keyboard.IsDocked = true;

            if (pnlKeyboard.Visibility != System.Windows.Visibility.Visible)
                pnlKeyboard.Visibility = System.Windows.Visibility.Visible;
            pnlKeyboard.UpdateLayout();
        }
        /// <summary>
        /// Перемещение виртуальной клавиатуры в плавающее окно
        /// </summary>
        private void UnDockKeyboard()
        {
            if (this.IsKeyboardEnabled == false) return;

            if (!Keyboard.IsDocked) return;

            keyboardPanel.Children.Remove(Keyboard);
            // The control is removed from the docked panel before it is added to the popup,
            // because a WPF element can have only one parent.
            keyboardPopup.AddKeyboardCtrl(Keyboard);

            keyboardPopup.IsOpen = true;
            // The popup is opened before it is positioned, so ActualWidth and ActualHeight are
            // measured for centring.
            SetUndockKeyboardLocation();

            pnlKeyboard.Visibility = System.Windows.Visibility.Hidden;

            Keyboard.IsDocked = false;
        }
        /// <summary>
        /// Скрытие открепленной клавиатуры
        /// </summary>
        public void HideUndockedKeyboard()
        {
            if (this.IsKeyboardEnabled == false) return;

            if (Keyboard.IsDocked) return;

            keyboardPopup.IsOpen = false;
        }
        /// <summary>
        /// Обновление клавиатуры
        /// </summary>
        public void UpdateKeyboard()
        {
            if (Keyboard != null)
            {
                // After a settings update, the next undock positions the popup again from the new
                // settings.
                isFirstKeyboardUndock = true;
                Keyboard.Settings = App.Settings.Keyboard;
                Keyboard.SetPanels();
                Keyboard.InitKeys();
                Keyboard.UpdateDefaultKeysTextAndBold(App.AppHKL);

                //Перерисовка
                App.DoEvents();
            }
        }
        #endregion
        #region Сообщения для пользователя
        /// <summary>
        /// Показ уведомительного сообщения при обновлении настроек
        /// </summary>
        /// <param name="timeout">Время показа сообщения в секундах</param>
        public void ShowMessageBarForUpdateSettings(int timeout)
        {
            bool canExit = false;

            messageBar.Timeout = timeout;
            messageBar.ShowMessage(App.AppText("Common_Title_App_Update"), string.Format(App.AppText("Common_Message_App_Update"), timeout));
            messageBar.OnHideEvent += delegate(object sender, RoutedEventArgs e)
            {
                canExit = true;
            };

            // This busy loop pumps messages with DoEvents until the bar raises OnHideEvent, so the
            // caller blocks for about the timeout while the UI stays alive. Each call adds another
            // handler to OnHideEvent and never removes it.
            while (!canExit)
            {
                App.DoEvents();
            }
        }
        /// <summary>
        /// Сокрытие первого модуля при обновлении настроек (уведомительное сообщение)
        /// </summary>
        public void HideModuleForUpdateSettings()
        {
            Pause();
            if (this.CurrentModule != null)
            {
                this.CurrentModule.AppAction -= new AppActionEventHandler(OnModuleAppAction);
                this.CurrentModule.DestroyModule();
                mainGrid.Children.Remove(this.CurrentModule);
            }

            this.Background = new SolidColorBrush(Colors.Black);

            TextBlock tbNotUpdateConfig = new TextBlock();
            tbNotUpdateConfig.Style = (System.Windows.Style)this.FindResource("TitleLabel");
            tbNotUpdateConfig.Text = App.AppText("InfoBar_AppConfigNotUpdateWarning");

            mainGrid.Children.Add(tbNotUpdateConfig);
            // The span of 5 rows starts at row 0, so it covers rows 0 to 4 and leaves row 5, the
            // trial bar, uncovered.
            Grid.SetRowSpan(tbNotUpdateConfig, 5);

            App.DoEvents();

            // This blocks the UI thread for 5 s after the warning is painted by DoEvents. The old
            // module is destroyed but CurrentModule still refers to it.
            System.Threading.Thread.Sleep(5000);
        }
        /// <summary>
        /// Отправка почты
        /// </summary>
        /// <param name="mailMessage">Параметры отправки</param>
        internal void SendMail(SendMailMessageSettings mailMessage)
        {
            bool result  = false;
            // The notice is shown only when the settings ask for it. With null settings nothing is
            // saved and nothing is shown.
            bool showInfo = mailMessage != null && mailMessage.ShowInfo;

            if (mailMessage != null)
            {
                try
                {
                    // An address that fails validation is skipped, so result stays false and the
                    // error message is shown. SaveMail stores the message through X.Mail rather
                    // than sending it from this method.
                    if (LorroTra.X.Mail.IsValideEmailUrl(mailMessage.Address.Value))
                    {
                        result = X.Mail.SaveMail(mailMessage.Address.Value, App.Settings.Mail.SMTPServer.Address, App.Settings.Mail.SMTPServer.Address, mailMessage.Subject.Value, mailMessage.Message.Value);
                    }
                }
                catch (Exception ex)
                {
                    App.ReportException(ex);
                }
            }

            if (showInfo)
            {
                ShowMessageBarForSendMessage(5, result);
            }
        }
        /// <summary>
        /// Показ уведомительного сообщения при отправке сообщения
        /// </summary>
        /// <param name="timeout">Время показа сообщения в секундах</param>
        /// <param name="result">Результат отправки</param>
        public void ShowMessageBarForSendMessage(int timeout, bool result)
        {
            bool canExit = false;

            string info;

            if (result)
                info = App.AppText("SendMessage_OKMessage");
            else
                info = App.AppText("SendMessage_ErrorMessage");

            messageBar.Timeout = timeout;
            messageBar.ShowMessage(App.AppText("SendMessage_Title"), info);
            messageBar.OnHideEvent += delegate(object sender, RoutedEventArgs e)
            {
                canExit = true;
            };

            // This blocks the same way as the update notice, until the bar hides itself after the
            // timeout. A handler is added on every call.
            while (!canExit)
            {
                App.DoEvents();
            }
        }
        #endregion
        #region События Windows

        /// <summary>
        /// Событие загрузки формы
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Focusable = true;

            this.Focus();

            Title = App.Title;

            WindowInteropHelper helper = new WindowInteropHelper(this);
            // The hook is added on Loaded rather than in SourceInitialized, so messages that
            // arrive before Loaded are not seen.
            this.m_HWndSource = HwndSource.FromHwnd(helper.Handle);
            this.m_HWndSource.AddHook(new System.Windows.Interop.HwndSourceHook(this.WndProc));
        }
        /// <summary>
        /// Событие после закрытия формы
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Парметры</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (this.WndSoundPlayer != null)
            {
                if (this.WndSoundPlayer.IsPlaying)
                    this.WndSoundPlayer.Stop();
                this.WndSoundPlayer.Destroy();
            }

            if (Keyboard != null)
                Keyboard.AutoHideKeyboard -= new RoutedEventHandler(Keyboard_AutoHideKeyboard);

            if (this.CurrentModule != null)
            {
                this.CurrentModule.AppAction -= new AppActionEventHandler(OnModuleAppAction);
                this.CurrentModule.DestroyModule();
            }

            this.m_HWndSource.RemoveHook(new System.Windows.Interop.HwndSourceHook(this.WndProc));

            System.Windows.Application.Current.Shutdown();
        }
        /// <summary>
        /// Событие закрытия формы
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">параметры</param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !this.CanClose;
        }
        /// <summary>
        /// Событие отправки сообщений в потоке
        /// </summary>
        /// <param name="msg">Сообщение</param>
        /// <param name="Handled">Обработка</param>
        private void ComponentDispatcher_ThreadPreprocessMessage(ref MSG msg, ref bool Handled)
        {
            if (App.IsClosed) return;

            if (msg.message == Win32Api.WM_KEYUP || msg.message == Win32Api.WM_SYSKEYUP)
            {
                // Key-up and system key-up messages for every window on this thread are passed to
                // App as virtual key codes. The message is never marked as handled.
                LorroTra.App.ProcessKeyUpMessage((VirtualKeys)(ushort)msg.wParam.ToInt32());
            }
        }
        /// <summary>
        /// Обработчик сообщений окна
        /// </summary>
        /// <param name="hwnd">Handle окна</param>
        /// <param name="msg">Код сообщения</param>
        /// <param name="wParam">WParam</param>
        /// <param name="lParam">LParam</param>
        /// <param name="handled">Обработано?</param>
        /// <returns>Результат обработки</returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (App.IsClosed) return IntPtr.Zero;

            if (msg == Win32Api.WM_COPYDATA)
            {
                try
                {
                    Win32Api.COPYDATASTRUCT COPYDATASTRUCT = (Win32Api.COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32Api.COPYDATASTRUCT));
                    // cbData is a byte count and the payload is read as UTF-16, so halving it
                    // gives the character count; for example, 10 bytes gives 5 characters. An odd
                    // byte count drops its last byte.
                    string message = Marshal.PtrToStringUni(COPYDATASTRUCT.lpData, COPYDATASTRUCT.cbData / 2);

                    AppMonitorCommands appMonitorCommand = AppMonitorCommands.None;
                    // A code is only passed on when it is defined in AppMonitorCommands; any other
                    // code arrives as AppMonitorCommands.None and the text is still delivered.
                    if (Enum.IsDefined(typeof(AppMonitorCommands), COPYDATASTRUCT.dwData)) appMonitorCommand = (AppMonitorCommands)COPYDATASTRUCT.dwData;

                    App.ReceiveMessageFromAppMonitor(appMonitorCommand, message);

                    // A nonzero return tells the sender that WM_COPYDATA was processed. If parsing
                    // throws, control falls through to the zero return instead.
                    return new IntPtr(1);
                }
                catch (Exception ex)
                {
                    App.ReportException(ex);
                }
            }
            else if (msg == Win32Api.WM_LBUTTONDOWN)
            {
                // Left clicks are counted from the window procedure, so they reach the count even
                // when WPF handlers mark them handled.
                App.Settings.ClickCounter.ReportClickThread();
            }

            return IntPtr.Zero;
        }
        /// <summary>
        /// Удаление системного меню окна
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        void AppWindow_SourceInitialized(object sender, EventArgs e)
        {
            const int GWL_STYLE = -16;
            const int WS_SYSMENU = 0x80000;

            WindowInteropHelper wih = new WindowInteropHelper(this);
            int origStyle = Win32Api.GetWindowLong(wih.Handle, GWL_STYLE);
            // Clearing WS_SYSMENU removes the title bar system menu and its close box. This has to
            // run in SourceInitialized, once the handle exists.
            Win32Api.SetWindowLong(wih.Handle, GWL_STYLE, origStyle & (~WS_SYSMENU));
        }
        /// <summary>
        /// Сбрасывание таймеров по изменению состояния маиша/клавиатуры
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="c">Состояние</param>
        void InputInfoWatcher_InputInfoChangedEvent(object sender, uint c)
        {
            // Any keyboard or mouse change restarts both idle countdowns and allows background
            // video again.
            this.BackTimer.Reset();
            this.ScreenSaverTimer.Reset();
            LorroTra.Background.CanPlayVideo = true;
        }
        /// <summary>
        /// Событие таймаута для AutoBack
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Состояние</param>
        private void BackTimer_Tick(object sender, EventArgs e)
        {
            // Going back to the start page is put off while the window plays its own sound.
            if (this.WndSoundPlayer != null && this.WndSoundPlayer.IsPlaying)
                return;

            App.Logger.Report(AppLoggerEventType.AutoBack, "", true);
            RunAppParams.KillApps(false);
            WebExplorerApplication.KillApps(false);
            // Screen saver windows that are still open are closed so that the start page is the
            // one visible.
            foreach (Window wnd in Application.Current.Windows)
            {
                if (wnd is PhotoGalleryScreenSaverWindow) (wnd as PhotoGalleryScreenSaverWindow).Close();
            }

            this.ShowDefaultModule();
            
            if (!App.IsConfig)
            {
                // The browser cache is cleared on auto-back only outside configuration mode, and
                // only when the settings ask for it.
                if (App.Settings.BrowsingHistory.DeleteAutoback) X.Internet.ClearIECache(App.Settings.BrowsingHistory);
            }

        }
        /// <summary>
        /// Событие таймаута для ScreenSaver
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Состояние</param>
        private void ScreenSaverTimer_Tick(object sender, EventArgs e)
        {
            if (this.WndSoundPlayer != null && this.WndSoundPlayer.IsPlaying)
                return;

            LorroTra.Background.CanPlayVideo = false;

            // When the screen saver starts, the start page is loaded behind it and both timers stop
            // while it runs, until ScreenSaverClosed restarts them. One that fails to start leaves
            // the back timer running.
            if (App.Settings.ScreenSaver.Play())
            {
                this.BackTimer.Stop();
                ShowDefaultModule();
                ScreenSaverTimer.Stop();
            }
        }
        /// <summary>
        /// Возобновление работы таймеров ScreenSaver (по закрытию)
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Состояние</param>
        private void ScreenSaver_ScreenSaverClosed(object sender, EventArgs e)
        {
            BackTimer.Start();
            ScreenSaverTimer.Start();
        }
        /// <summary>
        /// Обработчик события завершения действия при запуске модуля
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Параметры завершения действия</param>
        private void OnModuleAppAction(object sender, AppActionEventArgs e)
        {
            if (e.Action == null || e.Action.Type == AppActionType.None) return;
            if (this.CanShowModule(e.Action) == false) return;

            Module module = sender as Module;
            if (module == null) return;

            this.GoAction(e.Action, module);
        }
        /// <summary>
        /// Запрет использования правой кнопки мыши (обработчик по умолчанию)
        /// </summary>
        /// <param name="sender">Отправитель событий</param>
        /// <param name="e">Параметры мыши</param>
        private void Window_PreviewMouseRightButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            if (App.Settings.Mouse.DisableRightButton) e.Handled = true;
        }
        /// <summary>
        /// Запрет использования правой кнопки мыши (обработчик по умолчанию)
        /// </summary>
        /// <param name="sender">Отправитель событий</param>
        /// <param name="e">Параметры мыши</param>
        private void Window_PreviewMouseRightButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (App.Settings.Mouse.DisableRightButton) e.Handled = true;
        }
        #endregion
        #region События клавиатуры
        /// <summary>
        /// Автоматическое скрытие клавиатуры
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void Keyboard_AutoHideKeyboard(object sender, RoutedEventArgs e)
        {
            this.HideKeyboard();
        }
        #endregion

        #region Обработчики событий запуска модуля
        /// <summary>
        /// Закрытие виртуальной клавиатуры
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.HideKeyboard();
        }
        /// <summary>
        /// Изменение статуса клавиатуры на док
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void btnDock_Click(object sender, RoutedEventArgs e)
        {
            this.DockKeyboard();
        }
        /// <summary>
        /// Закрытие виртуальной клавиатуры
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void btnCloseKeyboard_Click(object sender, RoutedEventArgs e)
        {
            this.HideKeyboard();
        }
        /// <summary>
        /// Разделение клавиатуры и приложения
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void btnUndockKeyboard_Click(object sender, RoutedEventArgs e)
        {
            this.UnDockKeyboard();
        }
        #endregion

        /// <summary>
        /// Инициализация окна после создания
        /// </summary>
        /// <param name="e">Состояние</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Init runs from OnInitialized, which is raised inside InitializeComponent. It
            // therefore runs before the constructor has subscribed the timer and watcher handlers,
            // and before the window has a handle.
            this.Init();
        }
    }
}
