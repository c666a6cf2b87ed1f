namespace LorroTra
{
    using System;

    using LorroTra;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class KeyboardSettings
    {
        private KeyboardWindowParams _WindowParams;
        private KeyboardWindowParams _DropBoxWindowParams;
        private TimerDefinition _AutoHideTimer;
        private IntPtr _HKL;
        private ScaleSettings _Scale;
        private static KeyboardSettings _KeyboardSettings;

        static KeyboardSettings()
        {
            // The license check runs before the shared instance field is reset and before any
            // settings object exists.
            System.ComponentModel.LicenseManager.Validate(typeof(KeyboardSettings));
            _KeyboardSettings = null;
        }

        public KeyboardSettings()
        {
            Enabled = true;
            AutoOpen = true;
            HideButtonVisible = true;
            DockButtonVisible = true;
            CloseButtonVisible = true;
            Panels = KeyboardPanels.Row1 | KeyboardPanels.Col0;
            // By default the keyboard hides automatically after an interval of 30.
            _AutoHideTimer = new TimerDefinition() { Enabled = true, Interval = 30 };
            // An empty layout, with AutoLayout off, makes HKL fall back to the thread's layout.
            Layout = "";
            AutoLayout = true;
            AutoReleaseControlKeys = true;
            // Zero means no layout has been resolved yet, and HKL resolves one on first read.
            _HKL = IntPtr.Zero;
            KeySimpleMode = true;
            HideLWinKey = true;
            HideRWinKey = true;
            HideAppsKey = true;
        }

        /// <Summary>
        /// Enable virtual keyboard
        /// </Summary>
        public bool Enabled { get; set; }

        /// <Summary>
        /// show virtual keyboard automatically if required
        /// </Summary>
        public bool AutoOpen { get; set; }

        /// <Summary>
        /// Show hide button in the virtual keyboard
        /// </Summary>
        public bool HideButtonVisible { get; set; }

        /// <Summary>
        /// Show dock keyboard button in the virtual keyboard
        /// </Summary>
        public bool DockButtonVisible { get; set; }

        /// <Summary>
        /// Show close button in the virtual keyboard
        /// </Summary>
        public bool CloseButtonVisible { get; set; }

        /// <Summary>
        /// Virtual Keyboard's panels
        /// </Summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public KeyboardPanels Panels { get; set; }

        /// <Summary>
        /// Position and style on the keyboard's windows
        /// </Summary>
        public KeyboardWindowParams WindowParams
        {
            get
            {
                if (_WindowParams == null)
                    _WindowParams = new KeyboardWindowParams();
                return _WindowParams;
            }
            set
            {
                _WindowParams = value;
            }
        }

        /// <Summary>
        /// Enable the keyboard edit boxes
        /// </Summary>
        public bool DropBoxEnabled { get; set; }

        /// <Summary>
        /// Position and style on the keyboard's edit boxers
        /// </Summary>
        public KeyboardWindowParams DropBoxWindowParams
        {
            get
            {
                if (_DropBoxWindowParams == null)
                    _DropBoxWindowParams = new KeyboardWindowParams();

                return _DropBoxWindowParams;
            }
            set
            {
                _DropBoxWindowParams = value;
            }
        }

        /// <Summary>
        /// Timer to auto hide the virutal keyboards
        /// </Summary>
        public TimerDefinition AutoHideTimer
        {
            get
            {
                if (_AutoHideTimer == null)
                    _AutoHideTimer = new TimerDefinition() { Enabled = true, Interval = 30 };

                return _AutoHideTimer;
            }
            set
            {
                _AutoHideTimer = value;
            }
        }

        /// <Summary>
        /// Enable context menu on buttons in the virtual keyboard 
        /// </Summary>
        public bool ContextMenuEnabled { get; set; }

        /// <Summary>
        /// Show virtual keyboard logo in the application's notification icon
        /// </Summary>
        public bool NotifyIconVisible { get; set; }
        /// <Summary>
        /// Load alternate keyboard layout
        /// </Summary>
        public string Layout { get; set; }

        /// <Summary>
        /// Use same layout as the application, if its using alternate layoujt then virtual keybard automaticly do the same.
        /// </Summary>
        public bool AutoLayout { get; set; }

        /// <Summary>
        /// Automatic releed control keys 
        /// </Summary>
        public bool AutoReleaseControlKeys { get; set; }

        /// <summary>
        /// This is not saved to JSON, because it is a runtime handle worked out from Layout and
        /// AutoLayout.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IntPtr HKL
        {
            get
            {
                // AutoLayout always follows the current thread layout and ignores both Layout and
                // the cached handle.
                if (AutoLayout)
                    return App.ThreadHKL;
                else
                {
                    // The first resolved handle is cached. Later changes to Layout or AutoLayout
                    // do not reset it, so it keeps its value once set.
                    if (_HKL == IntPtr.Zero)
                    {
                        if (X.String.IsEmpty(Layout))
                        {
                            _HKL = App.ThreadHKL;
                        }
                        else
                        {
                            try
                            {
                                // If loading the layout throws, the exception is reported and the
                                // thread layout is used instead, so a bad Layout still yields a
                                // handle.
                                _HKL = Win32Api.LoadKeyboardLayout(Layout, 0);
                            }
                            catch (Exception ex)
                            {
                                App.ReportException(ex);
                                _HKL = App.ThreadHKL;
                            }
                        }
                    }

                    return _HKL;
                }
            }
        }

        /// <Summary>
        /// Scale keyboard according to selected dimention 
        /// </Summary>
        public ScaleSettings Scale
        {
            get
            {
                if (_Scale == null)
                    _Scale = new ScaleSettings();
                return _Scale;
            }
            set
            {
                _Scale = value;
            }
        }

        /// <Summary>
        /// Show keys in simple mode 
        /// </Summary>
        public bool KeySimpleMode { get; set; }

        /// <Summary>
        /// Hide the Left Win key
        /// </Summary>
        public bool HideLWinKey { get; set; }
        /// <Summary>
        /// Hide the Right Win key
        /// </Summary>
        public bool HideRWinKey { get; set; }
        /// <Summary>
        /// Hide the App(CONTEXTMENU) key
        /// </Summary>
        public bool HideAppsKey { get; set; }

        /// <summary>
        /// This is a lazily created, process-wide instance built from the constructor defaults,
        /// with the timer, context menu, drop boxes and tray icon turned off. Callers share and can
        /// change this one object.
        /// </summary>
        public static KeyboardSettings ConfigKeyboardSettings
        {
            get
            {
                if (_KeyboardSettings == null)
                {
                    _KeyboardSettings = new KeyboardSettings();
                    // This goes through the property, so it changes the timer object the
                    // constructor created.
                    _KeyboardSettings.AutoHideTimer.Enabled = false;
                    _KeyboardSettings.AutoLayout = true;
                    _KeyboardSettings.AutoReleaseControlKeys = true;
                    _KeyboardSettings.ContextMenuEnabled = false;
                    _KeyboardSettings.DropBoxEnabled = false;
                    _KeyboardSettings.NotifyIconVisible = false;
                    _KeyboardSettings.Panels = KeyboardPanels.Row1 | KeyboardPanels.Col0;
                }

                return _KeyboardSettings;
            }
        }

        /// <summary>
        /// Only these fields are overwritten; the Win-key hiding, Layout, Scale and drop-box
        /// settings keep their current values.
        /// </summary>
        public void SetDefaultForApp()
        {
            this.Enabled = true;
            this.AutoOpen = true;

            this.HideButtonVisible = true;
            this.DockButtonVisible = true;

            this.Panels = KeyboardPanels.Row1 | KeyboardPanels.Col0;

            this.WindowParams.LocationType = KeyboardWindowLocationType.Center;
            this.WindowParams.Opacity.Enabled = true;
            // Opacity uses a static value of 1 and a dynamic value of 0.6.
            this.WindowParams.Opacity.StaticValue = 1;
            this.WindowParams.Opacity.DynamicValue = 0.6;
            this.WindowParams.MoveEnabled = true;

            this.AutoHideTimer.Enabled = true;
            // This shortens the auto-hide interval from the constructor's 30 to 20.
            this.AutoHideTimer.Interval = 20;

            this.AutoLayout = true;
            this.AutoReleaseControlKeys = true;
        }
    }
}
