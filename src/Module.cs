/*
 * Provides the shared base for the app's screen modules as a WPF UserControl. A module is built
 * through the static CreateModule factory, which first checks through CanUseModule that the
 * current App.Type allows that module type. After construction, the instance CreateModule stores a
 * definition and settings, builds controls, and applies per-control settings by element name.
 * InitModule then schedules the language-button refresh and wires the mute button, and
 * DestroyModule stops media and detaches the handlers the constructor attached. Along the way the
 * class raises three bubbling routed events for its host. It also forwards keyboard requests to
 * the main window, swaps backgrounds on skin changes, and runs a delayed, repeatable audio player.
 */
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using LorroTra.X;
using String = System.String;

namespace LorroTra
{
    /// <summary>
    /// Derived modules override the virtual hooks, such as CreateControls, GetRootPanel and
    /// MuteButton, and the lifecycle methods call those hooks in a fixed order.
    /// </summary>
    public class Module : UserControl
    {
        #region RoutedEvents

        /// <summary>
        /// Bubbles up the element tree, so a host above the module receives actions such as GoBack
        /// or SelectLanguage raised through RaiseAppAction.
        /// </summary>
        public static readonly RoutedEvent AppActionEvent = EventManager.RegisterRoutedEvent(
            nameof(AppAction),
            RoutingStrategy.Bubble,
            typeof(AppActionEventHandler),
            typeof(Module)
            );

        public event AppActionEventHandler AppAction
        {
            add { AddHandler(AppActionEvent, value); }
            remove { RemoveHandler(AppActionEvent, value); }
        }

        /// <summary>
        /// Carries the clicked element and a flag telling the handler whether that element's
        /// settings should be edited.
        /// </summary>
        public static readonly RoutedEvent DesignModeControlClickEvent = EventManager.RegisterRoutedEvent(
            nameof(DesignModeControlClick),
            RoutingStrategy.Bubble,
            typeof(DesignModeControlClickEventHandler),
            typeof(Module));

        public event DesignModeControlClickEventHandler DesignModeControlClick
        {
            add { AddHandler(DesignModeControlClickEvent, value); }
            remove { RemoveHandler(DesignModeControlClickEvent, value); }
        }

        /// <summary>
        /// Uses a plain RoutedEventHandler. RaiseMenuButtonChangedEventEvent raises it with this
        /// module as the source.
        /// </summary>
        public static readonly RoutedEvent MenuButtonChangedEventEvent = EventManager.RegisterRoutedEvent(
            nameof(MenuButtonChangedEvent),
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(Module));

        public event RoutedEventHandler MenuButtonChangedEvent
        {
            add { AddHandler(MenuButtonChangedEventEvent, value); }
            remove { RemoveHandler(MenuButtonChangedEventEvent, value); }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Starts as None, and the mode constructor overwrites it. Design mode changes the
        /// selection lookup, skin handling, settings cloning and the language-button refresh.
        /// </summary>
        private ModuleMode _Mode = ModuleMode.None;
        public ModuleMode Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        /// <summary>
        /// Re-evaluated on every access through the virtual GetRootPanel, so an override there
        /// changes what this returns.
        /// </summary>
        public Panel RootPanel
        {
            get { return GetRootPanel(); }
        }

        /// <summary>
        /// Captured in OnInitialized from the root panel's background. UpdateBackground falls back
        /// to it for the contrast skin and for BackgroundType.None.
        /// </summary>
        private Brush _TemplateBrush = null;
        public Brush TemplateBrush
        {
            get { return _TemplateBrush; }
            set { _TemplateBrush = value; }
        }

        private bool _CanGoBack = false;
        public bool CanGoBack
        {
            get { return _CanGoBack; }
            set { _CanGoBack = value; }
        }

        private ModuleDefinition _ModuleDefinition = null;
        public ModuleDefinition ModuleDefinition
        {
            get { return _ModuleDefinition; }
            set { _ModuleDefinition = value; }
        }

        private ModuleSettings _ModuleSettings = null;
        public ModuleSettings ModuleSettings
        {
            get { return _ModuleSettings; }
            set { _ModuleSettings = value; }
        }

        /// <summary>
        /// Created lazily on first read, so the getter never returns null, even after null has been
        /// assigned.
        /// </summary>
        private List<IControl> _UserControls = null;
        public List<IControl> UserControls
        {
            get
            {
                if (_UserControls == null)
                    _UserControls = new List<IControl>();
                return _UserControls;
            }
            set
            {
                _UserControls = value;
            }
        }

        /// <summary>
        /// Returns null outside Design mode. Otherwise it returns the first control in list order
        /// whose DesignerIsSelected is true, or null when none is.
        /// </summary>
        public IControl DesignerSelectedControl
        {
            get
            {
                if (Mode != ModuleMode.Design)
                    return null;

                foreach (IControl control in UserControls)
                {
                    if (control.DesignerIsSelected)
                        return control;
                }
                return null;
            }
        }

        protected IControl _SelectedControl = null;
        public IControl SelectedControl
        {
            get { return _SelectedControl; }
            set { _SelectedControl = value; }
        }

        /// <summary>
        /// Reports false whenever the main window is not an AppWindow, including when it is null,
        /// because the is test fails on null.
        /// </summary>
        public bool IsKeyboardVisible
        {
            get 
            {
                if (App.MainWindow is AppWindow)
                    return (App.MainWindow as AppWindow).IsKeyboardVisible;
                else
                    return false;
            }
        }

        /// <summary>
        /// Derived modules return their own button here. When one is returned, InitModule hides it
        /// and makes its click stop audio, and playback shows it again.
        /// </summary>
        public virtual ToolButtonCtrl MuteButton => null;

        /// <summary>
        /// Static, so every module instance shares one flag. Each construction resets it to false,
        /// the audio tick sets it, and StopAudio clears it.
        /// </summary>
        public static bool IsAudioPlaying { get; set; } = false;
        #endregion

        #region Constructors

        /// <summary>
        /// Attaches to the app-wide SkinChanged event. DestroyModule removes the handler by passing
        /// an equal delegate, since delegates built on the same instance method compare equal.
        /// </summary>
        public Module()
        {
            Mode = ModuleMode.None;

            Loaded += new RoutedEventHandler(Module_Loaded);

            App.Skins.SkinChanged += new EventHandler(Skins_SkinChanged);

            IsAudioPlaying = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the handlers are attached before the
        /// given mode replaces None.
        /// </summary>
        public Module(ModuleMode mode)
            : this()
        {
            this.Mode = mode;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Routed handlers run synchronously inside RaiseEvent, so any language change they make is
        /// already in place when UpdateLanguageButtons runs for a ChangeLanguage action.
        /// </summary>
        protected void RaiseAppAction(AppAction action)
        {
            AppActionEventArgs arg = new AppActionEventArgs(action);
            arg.RoutedEvent = Module.AppActionEvent;
            this.RaiseEvent(arg);

            if (action.Type == AppActionType.ChangeLanguage)
            {
                UpdateLanguageButtons();
            }
        }

        protected void RaiseDesignModeControlClick(FrameworkElement control, bool editControlSettings)
        {
            DesignModeControlClickEventArgs arg = new DesignModeControlClickEventArgs(control, editControlSettings);
            arg.RoutedEvent = Module.DesignModeControlClickEvent;
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// Walks the visual tree depth first. Each IControl found is updated and then its own
        /// children are still visited, so nested IControls are updated too.
        /// </summary>
        private void UpdateLanguageDeep(DependencyObject DObject)
        {
            if (DObject == null) return;
            if (DObject is IControl) (DObject as IControl).UpdateLanguage();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(DObject); i++)
                UpdateLanguageDeep(VisualTreeHelper.GetChild(DObject, i));
        }

        #region ToolMenu Methods

        /// <summary>
        /// Asks the host to go back through a GoBack action rather than closing anything itself.
        /// </summary>
        public void ExecuteExit()
        {
            RaiseAppAction(new AppAction(AppActionType.GoBack));
        }

        public void ExecuteLanguage()
        {
            RaiseAppAction(new AppAction(AppActionType.SelectLanguage));
        }

        public void ExecuteConfig()
        {
            App.RunConfigurator();
        }
        #endregion

        #region SendMail Methods

        /// <summary>
        /// Returns false for a blank url, for a url that GetMailParts rejects, or when an exception
        /// is reported. Returns true once parsing succeeds, even when CanSendMail is false and
        /// nothing is sent.
        /// </summary>
        protected bool ProcessSendMail(string url)
        {
            if (String.IsNullOrWhiteSpace(url))
                return false;

            try
            {
                String email = "";
                String name = "";
                String subject = "";
                String body = "";

                if (!Mail.GetMailParts(url, ref email, ref name, ref subject, ref body))
                    return false;

                if (CanSendMail)
                    SendMail(email, name, subject, body);

                return true;
            }
            catch (Exception e)
            {
                App.ReportException(e);
                return false;
            }
        }

        /// <summary>
        /// Derived modules can override this to make ProcessSendMail parse without opening the send
        /// window.
        /// </summary>
        protected virtual bool CanSendMail => true;

        /// <summary>
        /// Parses the url into its four parts and passes them straight to the four-argument
        /// overload, with no check of the parse result or of CanSendMail.
        /// </summary>
        protected virtual void SendMail(string url)
        {
            String email = "";
            String name = "";
            String subject = "";
            String body = "";
            Mail.GetMailParts(url, ref email, ref name, ref subject, ref body);
            SendMail(email, name, subject, body);
        }

        /// <summary>
        /// Shows a modal window owned by the main window. ShowDialog blocks until the user closes
        /// it, and DisableEditMailAddress decides whether the address can be edited.
        /// </summary>
        protected virtual void SendMail(string from, string to, string subject, string body)
        {
            new SendMailWindow(from, to, subject, body, DisableEditMailAddress) { Owner = App.MainWindow }
            .ShowDialog();
        }

        protected virtual bool DisableEditMailAddress => false;

        /// <summary>
        /// Opens the keyboard only when all three are true: the app-level virtual keyboard flag,
        /// the keyboard Enabled setting, and its AutoOpen setting.
        /// </summary>
        protected void InitKeyboardFromEditBox()
        {
            if (App.VirtualKeyboardEnabled && App.Settings.Keyboard.Enabled && App.Settings.Keyboard.AutoOpen)
            {
                ShowKeyboard();
            }
        }
        #endregion

        #region Keyboard Methods

        /// <summary>
        /// This method and the three that follow do nothing unless the main window is an AppWindow,
        /// and otherwise delegate to it.
        /// </summary>
        protected void ShowKeyboard()
        {
            if (App.MainWindow is AppWindow)
            {
                (App.MainWindow as AppWindow).ShowKeyboard();
            }
        }

        protected void HideKeyboard()
        {
            if (App.MainWindow is AppWindow)
            {
                (App.MainWindow as AppWindow).HideKeyboard();
            }
        }

        protected void ShowOrHideKeyboard()
        {
            if (App.MainWindow is AppWindow)
            {
                (App.MainWindow as AppWindow).ShowOrHideKeyboard();
            }
        }

        protected void HideUndockedKeyboard()
        {
            if (App.MainWindow is AppWindow)
            {
                (App.MainWindow as AppWindow).HideUndockedKeyboard();
            }
        }

        #endregion

        /// <summary>
        /// Builds its args with this module as the source, and the event then bubbles to ancestors.
        /// </summary>
        public void RaiseMenuButtonChangedEventEvent()
        {
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(Module.MenuButtonChangedEventEvent, this);
            RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// Flips between the contrast and no-contrast skins. A keyboard that was open is hidden
        /// before the switch and shown again after it, so it ends in the same visible state.
        /// </summary>
        protected void SetContrastOrNoContrastSkin()
        {
            bool keyboardVisible = IsKeyboardVisible;

            if (keyboardVisible)
                HideKeyboard();

            if (App.Skins.IsContrastSkin)
                App.Skins.SetNoContrastSkin();
            else
                App.Skins.SetContrastSkin();

            if (keyboardVisible)
                ShowKeyboard();
        }

        /// <summary>
        /// Deep-copies the definition through a JSON round trip, so later edits don't reach the
        /// caller's object. Settings are kept by reference. A null argument is replaced by a new
        /// empty object, so both properties are non-null afterward. CreateControls must run before
        /// UpdateModuleSettings, because settings are applied to controls found by name. The base
        /// version always returns true.
        /// </summary>
        public virtual bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
        {
            if (moduleDefinition != null)
                this.ModuleDefinition = Json.Clone<ModuleDefinition>(moduleDefinition);
            else
                this.ModuleDefinition = new ModuleDefinition();

            if (moduleSettings != null)
            {
                this.ModuleSettings = moduleSettings;
            }
            else
                this.ModuleSettings = new ModuleSettings();

            CanGoBack = canGoBack;

            CreateControls();

            UpdateModuleSettings();

            return true;
        }

        /// <summary>
        /// The 10 ms dispatcher timer defers UpdateLanguageButtons until the dispatcher next
        /// processes timer ticks. The handler stops the timer, so it fires once.
        /// </summary>
        public virtual void InitModule()
        {
            var timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(10)
            };
            timer.Start();
            timer.Tick += delegate(object sender, EventArgs args)
            {
                timer.Stop();
                UpdateLanguageButtons();
            };

            if (MuteButton != null)
            {
                MuteButton.Visibility = Visibility.Hidden;
                MuteButton.Click += (sender, args) => StopAudio();
            }
        }

        /// <summary>
        /// Stops audio and the background video, then disposes every MenuButtonCtrl found in the
        /// visual tree and destroys the settings. Finally it detaches the skin and Loaded handlers.
        /// ModuleSettings is dereferenced directly here, and CreateModule ensures it is set.
        /// </summary>
        public virtual void DestroyModule()
        {
            StopAudio();

            ModuleSettings.Background.StopVideo();

            foreach (MenuButtonCtrl ctrlDefinition in X.UI.FindVisualChildren<MenuButtonCtrl>(this))
            {
                ctrlDefinition.DisposeButton();
            }

            ModuleSettings.Destroy();

            GC.Collect();

            App.Skins.SkinChanged -= new EventHandler(Skins_SkinChanged);
            Loaded -= new RoutedEventHandler(Module_Loaded);
        }

        /// <summary>
        /// Starts from the children of Content, so Content itself is not checked for IControl.
        /// Everything below it is updated through UpdateLanguageDeep.
        /// </summary>
        public virtual void UpdateLanguage()
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(this.Content as DependencyObject); i++)
                UpdateLanguageDeep(VisualTreeHelper.GetChild(this.Content as DependencyObject, i));
        }

        /// <summary>
        /// Reads the root panel's background once at initialization, so RootPanel must be non-null
        /// by this point.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            TemplateBrush = RootPanel.Background;
        }

        private void Module_Loaded(object sender, RoutedEventArgs e)
        {
            OnModuleLoaded();
        }

        /// <summary>
        /// Applies the configured window margins as padding only when a root panel exists.
        /// </summary>
        public virtual void OnModuleLoaded()
        {
            var panel = GetRootPanel();
            if (panel != null)
                this.Padding = App.Settings.WindowParams.Margins;
        }

        /// <summary>
        /// In Design mode a skin change leaves the background untouched. Otherwise the module's
        /// configured background is reapplied.
        /// </summary>
        private void Skins_SkinChanged(object sender, EventArgs e)
        {
            if (Mode != ModuleMode.Design)
                UpdateBackground(this.ModuleSettings.Background);
        }

        /// <summary>
        /// Stops the given background's video before anything else, then returns on null. The
        /// contrast skin always forces TemplateBrush. A non-None type uses GetBrush, and a null
        /// brush leaves the current background as it is. None reverts to TemplateBrush. For
        /// example, with the contrast skin off and an image-type background whose GetBrush returns
        /// null, the module keeps whatever background it had.
        /// </summary>
        public virtual void UpdateBackground(Background background)
        {
            if(background != null)
                background.StopVideo();

            if (background == null) return;

            if (App.Skins.IsContrastSkin)
            {
                this.Background = TemplateBrush;
                return;
            }

            if (background.BackgroundType != BackgroundType.None)
            {
                Brush brush = background.GetBrush();
                if (brush != null)
                    this.Background = brush;
            }
            else
            {
                this.Background = TemplateBrush;
            }
        }

        /// <summary>
        /// Returns Content as a Panel, or null when Content is some other kind of element.
        /// </summary>
        protected virtual Panel GetRootPanel()
        {
            return this.Content as Panel;
        }

        /// <summary>
        /// For each settings key, FindName looks up a named element. Settings are applied only when
        /// that element exists, is both a FrameworkElement and an IControl, and its entry is
        /// non-null; other keys are skipped silently. In Design mode each control receives its own
        /// JSON copy, so changes to it don't reach ModuleSettings; otherwise the stored object is
        /// shared. The background is applied after all controls.
        /// </summary>
        public virtual void UpdateModuleSettings()
        {
            if (this.ModuleSettings == null)
                return;

            foreach (string key in this.ModuleSettings.ControlSettings.Keys)
            {
                var control = this.FindName(key);
                if (control != null && control is FrameworkElement && control is IControl && this.ModuleSettings.ControlSettings[key] != null)
                {
                    UserControlSettings settings = null;

                    if (Mode == ModuleMode.Design)
                        settings = Json.Clone<UserControlSettings>(this.ModuleSettings.ControlSettings[key]);
                    else
                        settings = this.ModuleSettings.ControlSettings[key];

                    (control as IControl).UserSettings = settings;
                    (control as IControl).UpdateSettings();
                }
            }

            UpdateBackground(this.ModuleSettings.Background);
        }

        /// <summary>
        /// Protected so derived modules can fill it. CreateControls empties it and
        /// UpdateLanguageButtons reads it.
        /// </summary>
        protected List<MenuButtonCtrl> language_buttons = new List<MenuButtonCtrl>();

        /// <summary>
        /// Clears the language-button list, so an override that adds buttons before calling the
        /// base version would lose them.
        /// </summary>
        public virtual void CreateControls()
        {
            language_buttons.Clear();
        }

        /// <summary>
        /// Empty in the base class. Derived modules supply the designer's selection behavior.
        /// </summary>
        public virtual void DesignerSelectUserControl(IControl control)
        {

        }

        /// <summary>
        /// Does nothing in Design mode. Only buttons whose configured visibility is Visible are
        /// handled. A button whose language is missing from the configured languages is collapsed.
        /// A button for any other listed language is shown and enabled. The button for the current
        /// language follows its ChangeLanguageButtonState: Disabled shows it but disabled, Hidden
        /// collapses it, and Visible or any other value shows it enabled.
        /// </summary>
        public virtual void UpdateLanguageButtons()
        {
            if (Mode == ModuleMode.Design) return;
            foreach (MenuButtonCtrl mControl in language_buttons)
            {
                if (mControl.UserSettings.Visibility == Visibility.Visible)
                {
                    if (!App.Settings.Languages.ContainsLanguage(mControl.UserSettings.Action.Language))
                    {
                        mControl.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        if (App.AppLang == mControl.UserSettings.Action.Language)
                        {
                            switch (mControl.UserSettings.Action.ChangeLanguageButtonState)
                            {
                                case ChangeLanguageButtonState.Disabled:
                                    mControl.Visibility = Visibility.Visible;
                                    mControl.IsEnabled = false;
                                    break;

                                case ChangeLanguageButtonState.Hidden:
                                    mControl.Visibility = Visibility.Collapsed;
                                    break;

                                case ChangeLanguageButtonState.Visible:
                                default:
                                    mControl.Visibility = Visibility.Visible;
                                    mControl.IsEnabled = true;
                                    break;
                            }
                        }
                        else
                        {
                            mControl.Visibility = Visibility.Visible;
                            mControl.IsEnabled = true;
                        }
                    }
                }
            }
        }

        #region Audio

        /// <summary>
        /// audioTimer waits out the initial delay before the first play. audioRepeatTimer, set by
        /// repeatTimer, holds the pending gap before the next repetition.
        /// </summary>
        protected System.Windows.Threading.DispatcherTimer audioTimer = new System.Windows.Threading.DispatcherTimer();
        protected System.Windows.Media.MediaPlayer audioPlayer = new MediaPlayer();
        /// <summary>
        /// audio_volume stays -1 until a master volume is saved, and StopAudio restores the volume
        /// only when it is not -1. audio_repetitions counts plays, starting from 1.
        /// </summary>
        protected int audio_repetitions = 0, audio_delay = 0, audio_volume = -1;
        private DispatcherTimer audioRepeatTimer = null;

        /// <summary>
        /// Returns quietly when there are no settings, the player is disabled, or the resolved file
        /// doesn't exist. The configured delay is read in seconds and turned into milliseconds;
        /// zero or less becomes 100 ms. For example, Delay 3 gives 3000 ms and Delay 0 gives 100
        /// ms. The same value is used later for the gap between repetitions.
        /// </summary>
        public virtual void PlayAudio()
        {
            if (ModuleSettings == null) return;
            if (!ModuleSettings.AudioPlayer.Enabled) return;

            string file = App.GetAbsoluteFilePath(ModuleSettings.AudioPlayer.Files.Value);
            if (!IO.FileExists(file)) return;

            audio_delay = ModuleSettings.AudioPlayer.Delay;
            if (audio_delay <= 0)
                audio_delay = 100;
            else
                audio_delay *= 1000;

            audioTimer.Tick += audioTimer_Tick;
            audioTimer.Interval = new TimeSpan(0, 0, 0, 0, audio_delay);
            audioTimer.Start();
        }

        /// <summary>
        /// Stops both timers and the player and unhooks the tick and end handlers, then hides the
        /// mute button. The saved master volume is restored only when ChangeVolume is set and a
        /// volume was captured. ModuleSettings must be non-null here.
        /// </summary>
        public virtual void StopAudio()
        {
            audioTimer.Stop();
            audioTimer.Tick -= audioTimer_Tick;
            if (audioRepeatTimer != null) audioRepeatTimer.Stop();
            audioPlayer.Stop();
            audioPlayer.MediaEnded -= mediaPlayer_MediaEnded;
            if (MuteButton != null) MuteButton.Visibility = Visibility.Hidden;

            if (ModuleSettings.AudioPlayer.ChangeVolume)
            {
                if (audio_volume != -1)
                    AudioVolume.SetMasterVolume(audio_volume);
            }

            IsAudioPlaying = false;
        }

        /// <summary>
        /// Runs once per PlayAudio, because it stops and unhooks its own timer first. It saves the
        /// current master volume before any change, so StopAudio can put it back. Volume is scaled
        /// by 100, so 0.5 sets the master volume to 50. Any failure is reported rather than thrown.
        /// </summary>
        private void audioTimer_Tick(object sender, EventArgs e)
        {
            audioTimer.Stop();
            audioTimer.Tick -= audioTimer_Tick;
            audio_repetitions = 1;
            try
            {
                IsAudioPlaying = true;
                audio_volume = AudioVolume.GetMasterVolume();

                if(ModuleSettings.AudioPlayer.ChangeVolume)
                    AudioVolume.SetMasterVolume((int)(ModuleSettings.AudioPlayer.Volume * 100));

                audioPlayer.Open(new System.Uri(App.GetAbsoluteFilePath(ModuleSettings.AudioPlayer.Files.Value)));
                audioPlayer.MediaEnded += mediaPlayer_MediaEnded;
                audioPlayer.Play();
                if (MuteButton != null && ModuleSettings.AudioPlayer.ShowCloseButton)
                {
                    MuteButton.Visibility = Visibility.Visible;
                    App.DoEvents();
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// Forever mode always schedules another play. In Fixed mode the count rises after each
        /// play ends, and playback stops once it exceeds RepeatNumber. For example, with
        /// RepeatNumber 3 the count goes 2, 3, then 4, so three plays happen in total. Any other
        /// mode stops after the first play.
        /// </summary>
        private void mediaPlayer_MediaEnded(object sender, EventArgs e)
        {
            if (ModuleSettings.AudioPlayer.RepeatMode == ModuleAudioPlayerRepeatMode.Forever)
            {
                repeatTimer();
            }
            else
                if (ModuleSettings.AudioPlayer.RepeatMode == ModuleAudioPlayerRepeatMode.Fixed)
                {
                    audio_repetitions++;
                    if (audio_repetitions > ModuleSettings.AudioPlayer.RepeatNumber)
                        StopAudio();
                    else
                        repeatTimer();
                }
                else
                {
                    StopAudio();
                }
        }

        /// <summary>
        /// Creates a fresh one-shot timer for each repetition. After audio_delay it rewinds to zero
        /// and plays again, and it is stored so StopAudio can cancel a pending repeat.
        /// </summary>
        private void repeatTimer()
        {
            var timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(audio_delay)
            };
            audioRepeatTimer = timer;
            timer.Start();
            timer.Tick += delegate(object sender, EventArgs args)
            {
                timer.Stop();
                audioPlayer.Position = new TimeSpan(0);
                audioPlayer.Play();
            };
        }
        #endregion
        #endregion

        #region Static

        /// <summary>
        /// Returns null when CanUseModule rejects the type or the type has no case below. Otherwise
        /// it constructs the matching derived module in the given mode.
        /// </summary>
        public static Module CreateModule(ModuleType moduleType, ModuleMode moduleMode)
        {
            if (!CanUseModule(moduleType)) return null;

            Module module = null;

            switch (moduleType)
            {
                case ModuleType.Menu:
                    module = new MenuModule(moduleMode);
                    break;

                case ModuleType.GridMenu:
                    module = new GridMenuModule(moduleMode);
                    break;

                case ModuleType.DocViewer:
                    module = new DocViewerModule(moduleMode);
                    break;

                case ModuleType.JobOffers:
                    module = new JobOffersModule(moduleMode);
                    break;

                case ModuleType.List:
                    module = new ListModule(moduleMode);
                    break;

                case ModuleType.PhotoGallery:
                    module = new PhotoGalleryModule(moduleMode);
                    break;

                case ModuleType.PostCards:
                    module = new PostcardsModule(moduleMode);
                    break;

                case ModuleType.ReadMail:
                    module = new ReadMailModule(moduleMode);
                    break;

                case ModuleType.SendMail:
                    module = new SendMailModule(moduleMode);
                    break;

                case ModuleType.VideoPlayer:
                    module = new VideoPlayerModule(moduleMode);
                    break;

                case ModuleType.WebExplorer:
                    module = new WebExplorerModule(moduleMode);
                    break;

                case ModuleType.WebPage:
                    module = new WebPageModule(moduleMode);
                    break;

                case ModuleType.SendJobOffer:
                    module = new SendJobOfferModule(moduleMode);
                    break;

                case ModuleType.FSVideoPlayer:
                    module = new FSVideoPlayerModule(moduleMode);
                    break;
            }

            return module;
        }

        /// <summary>
        /// Allows each module type only for the listed App.Type values. WebPage is always refused,
        /// and any type without a case returns false.
        /// </summary>
        public static bool CanUseModule(ModuleType moduleType)
        {
            switch (moduleType)
            {
                case ModuleType.DocViewer:
                    return (App.Type == AppType.Informer || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.GridMenu:
                    return (App.Type == AppType.Lite || App.Type == AppType.Mail || App.Type == AppType.Informer || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO || App.Type == AppType.Jobs);

                case ModuleType.Menu:
                    return (App.Type == AppType.Mail || App.Type == AppType.Informer || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO || App.Type == AppType.Jobs);

                case ModuleType.JobOffers:
                    return (App.Type == AppType.ZALTATRO || App.Type == AppType.Jobs);

                case ModuleType.List:
                    return (App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.PhotoGallery:
                    return (App.Type == AppType.Informer || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.PostCards:
                    return (App.Type == AppType.Mail || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.ReadMail:
                    return (App.Type == AppType.Mail || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.SendMail:
                    return (App.Type == AppType.Mail || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.VideoPlayer:
                    return (App.Type == AppType.Informer || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.FSVideoPlayer:
                    return (App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.WebExplorer:
                    return (App.Type == AppType.Basic || App.Type == AppType.Lite || App.Type == AppType.Professional || App.Type == AppType.ZALTATRO);

                case ModuleType.WebPage:
                    return false;

                case ModuleType.SendJobOffer:
                    return (App.Type == AppType.ZALTATRO || App.Type == AppType.Jobs);

            }

            return false;
        }
        #endregion
    }
}
