using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorroTra {
    /// <summary>
    /// Represents a key of physical keyboard.
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    [TemplatePart(Name = "PART_Border", Type = typeof(Border))]
    [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
    [TemplatePart(Name = "PART_CaptionA", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_CaptionB", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_CaptionC", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_CaptionD", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_CaptionE", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_CaptionF", Type = typeof(TextBlock))]
    public class KeyboardKey : Control {
        private Border border;
        private Image img;
        private TextBlock captionA;
        private TextBlock captionB;
        private TextBlock captionC;
        private TextBlock captionD;
        private TextBlock captionE;
        private TextBlock captionF;

        /// <summary>
        /// Bubbling lets one handler on a containing panel watch every key's press state without
        /// subscribing to each key.
        /// </summary>
        public static RoutedEvent IsKeyPressedChangedEvent =
            EventManager.RegisterRoutedEvent("IsKeyPressedChanged", RoutingStrategy.Bubble, typeof(IsKeyPressedChangedDelegate), typeof(KeyboardKey));
        public event IsKeyPressedChangedDelegate IsKeyPressedChanged {
            add { this.AddHandler(IsKeyPressedChangedEvent, value); }
            remove { this.RemoveHandler(IsKeyPressedChangedEvent, value); }
        }
        /// <summary>
        /// Raised from the IsToggled change callback, so it fires for taps on a Toggled key and
        /// also when UpdateToggleState syncs the lock keys.
        /// </summary>
        public static RoutedEvent IsKeyToggledChangedEvent =
            EventManager.RegisterRoutedEvent("IsKeyToggledChanged", RoutingStrategy.Bubble, typeof(IsKeyToggledChangedDelegate), typeof(KeyboardKey));
        public event IsKeyToggledChangedDelegate IsKeyToggledChanged {
            add { this.AddHandler(IsKeyToggledChangedEvent, value); }
            remove { this.RemoveHandler(IsKeyToggledChangedEvent, value); }
        }
        /// <summary>
        /// Validate runs once per AppDomain, before any instance can be built. If it throws, the
        /// type initializer fails and no KeyboardKey can be created.
        /// </summary>
        static KeyboardKey() {
            LicenseManager.Validate(typeof(KeyboardKey));
            // Without this override the control would use the base Control style and no template,
            // and every PART_ lookup would return null.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(KeyboardKey), new FrameworkPropertyMetadata(typeof(KeyboardKey)));
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardKey"/> class.
        /// </summary>
        public KeyboardKey() {
            // With focus disabled, tapping a key leaves keyboard focus on the control that is
            // receiving the text.
            this.Focusable = false;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // Set again here because a template or style can change Focusable after the
            // constructor runs.
            this.Focusable = false;
            // Every part is optional. A template without PART_Border gets no mouse handlers, and
            // the key then never reports a press.
            border = this.GetTemplateChild("PART_Border") as Border;
            if (border != null) {
                border.MouseLeftButtonDown += OnMouseLeftButtonDown;
                border.MouseLeftButtonUp += OnMouseLeftButtonUp;
            }
            captionA = this.GetTemplateChild("PART_CaptionA") as TextBlock;
            captionB = this.GetTemplateChild("PART_CaptionB") as TextBlock;
            captionC = this.GetTemplateChild("PART_CaptionC") as TextBlock;
            captionD = this.GetTemplateChild("PART_CaptionD") as TextBlock;
            captionE = this.GetTemplateChild("PART_CaptionE") as TextBlock;
            captionF = this.GetTemplateChild("PART_CaptionF") as TextBlock;
            img = this.GetTemplateChild("PART_Image") as Image;
            // The caption parts must be looked up before these calls. The calls then fill the
            // fresh parts from the current KeyCode, toggle state and simple mode.
            UpdateKeyCaption(KeyCode);
            UpdateToggleState();
            UpdateIsSimpleMode();
        }

        /// <summary>
        /// Gets or sets scan code of the key.
        /// </summary>
        /// <value>
        /// Scan code of the key.
        /// </value>
        public int ScanCode {
            get { return (int)GetValue(ScanCodeProperty); }
            set { SetValue(ScanCodeProperty, value); }
        }
        public static readonly DependencyProperty ScanCodeProperty =
            DependencyProperty.Register("ScanCode", typeof(int), typeof(KeyboardKey), new UIPropertyMetadata(0));

        /// <summary>
        /// Gets or sets type of the key.
        /// </summary>
        /// <value>
        /// Type of the key.
        /// </value>
        public KeyboardKeyType KeyType {
            get { return (KeyboardKeyType)GetValue(KeyTypeProperty); }
            set { SetValue(KeyTypeProperty, value); }
        }
        public static readonly DependencyProperty KeyTypeProperty =
            DependencyProperty.Register("KeyType", typeof(KeyboardKeyType), typeof(KeyboardKey),
                 new FrameworkPropertyMetadata(KeyboardKeyType.Default, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// Gets or sets whether the key is pressed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the key is pressed; otherwise, <c>false</c>.
        /// </value>
        public bool IsPressed {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }
        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof(bool), typeof(KeyboardKey),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange, (a, b) => { ((KeyboardKey)a).OnIsPressedChanged(); }));

        /// <summary>
        /// Gets or sets whether the key is toggled. (Only the caps lock, scroll lock or num lock key could be toggled.)
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the key is toggled; otherwise, <c>false</c>.
        /// </value>
        public bool IsToggled {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
        }
        public static readonly DependencyProperty IsToggledProperty =
            DependencyProperty.Register("IsToggled", typeof(bool), typeof(KeyboardKey),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange, (a, b) => { ((KeyboardKey)a).IsToggledChanged(); }));

        /// <summary>
        /// Gets or sets whether the caption (the top-left) is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the caption (the top-left) is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCaptionASelected {
            get { return (bool)GetValue(IsCaptionASelectedProperty); }
            set { SetValue(IsCaptionASelectedProperty, value); }
        }
        public static readonly DependencyProperty IsCaptionASelectedProperty =
            DependencyProperty.Register("IsCaptionASelected", typeof(bool), typeof(KeyboardKey),
                 new UIPropertyMetadata(false));
        
        /// <summary>
        /// Gets or sets whether the caption (the bottom-left) is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the caption (the bottom-left) is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCaptionBSelected {
            get { return (bool)GetValue(IsCaptionBSelectedProperty); }
            set { SetValue(IsCaptionBSelectedProperty, value); }
        }
        public static readonly DependencyProperty IsCaptionBSelectedProperty =
            DependencyProperty.Register("IsCaptionBSelected", typeof(bool), typeof(KeyboardKey),
                 new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether the caption (the top-right) is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the caption (the top-right) is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCaptionCSelected {
            get { return (bool)GetValue(IsCaptionCSelectedProperty); }
            set { SetValue(IsCaptionCSelectedProperty, value); }
        }
        public static readonly DependencyProperty IsCaptionCSelectedProperty =
            DependencyProperty.Register("IsCaptionCSelected", typeof(bool), typeof(KeyboardKey),
                 new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether the caption (the bottom-right) is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the caption (the bottom-right) is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCaptionDSelected {
            get { return (bool)GetValue(IsCaptionDSelectedProperty); }
            set { SetValue(IsCaptionDSelectedProperty, value); }
        }
        public static readonly DependencyProperty IsCaptionDSelectedProperty =
            DependencyProperty.Register("IsCaptionDSelected", typeof(bool), typeof(KeyboardKey),
                 new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether the caption (the center) is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the caption (the center) is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCaptionESelected {
            get { return (bool)GetValue(IsCaptionESelectedProperty); }
            set { SetValue(IsCaptionESelectedProperty, value); }
        }
        public static readonly DependencyProperty IsCaptionESelectedProperty =
            DependencyProperty.Register("IsCaptionESelected", typeof(bool), typeof(KeyboardKey),
                 new UIPropertyMetadata(false));

        /// <summary>
        /// Indexed [altGr, shift, capsLock], each 0 or 1. UpdateKeyText fills it in that order,
        /// whatever the property summary says.
        /// </summary>
        private char[,,] __toUnicode = new char[2, 2, 2];
        /// <summary>
        /// Gets or sets chars array of the key.
        /// </summary>
        /// <value>
        /// The chars of the key (array[shift, capslock, caption]).
        /// </value>
        public char[, ,] Chars {
            get { return __toUnicode; }
            set { __toUnicode = value; }
        }

        private Boolean __isCapsIndependent = false;
        /// <summary>
        /// Gets or sets whether the key's text is independent to the capitalization.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the key's text is independent to the capitalization; otherwise, <c>false</c>.
        /// </value>
        public bool IsCapsIndependent {
            get { return __isCapsIndependent; }
            set { __isCapsIndependent = value; }
        }

        /// <summary>
        /// Gets a value whether the key is shift, alt, or control key.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the key is shift, alt, or control key; otherwise, <c>false</c>.
        /// </value>
        public bool IsControlKey {
            get {
                return (KeyCode == KeyboardKeyCode.ShiftKey ||
                    KeyCode == KeyboardKeyCode.LShiftKey || KeyCode == KeyboardKeyCode.RShiftKey ||
                    KeyCode == KeyboardKeyCode.ControlKey ||
                    KeyCode == KeyboardKeyCode.LControlKey || KeyCode == KeyboardKeyCode.RControlKey ||
                    KeyCode == KeyboardKeyCode.Menu || KeyCode == KeyboardKeyCode.LMenu || KeyCode == KeyboardKeyCode.RMenu);
            }
        }
        /// <summary>
        /// Gets a value whether the key is caps lock, number lock, or scroll lock key.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the key is caps lock, number lock, or scroll lock key; otherwise, <c>false</c>.
        /// </value>
        public bool IsLockKey {
            get {
                return (KeyCode == KeyboardKeyCode.CapsLock ||
                    KeyCode == KeyboardKeyCode.Scroll ||
                    KeyCode == KeyboardKeyCode.NumLock);
            }
        }
        /// <summary>
        /// Gets a value whether the key type is <c>Default</c> or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the key type is <c>Default</c>; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefaultTypeKey {
            get { return KeyType == KeyboardKeyType.Default; }
        }
        /// <summary>
        /// Gets a value whether the key is numpad key or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the key is numpad key; otherwise, <c>false</c>.
        /// </value>
        public bool IsNumPadKey {
            get {
                return (KeyCode == KeyboardKeyCode.NumPad0 || KeyCode == KeyboardKeyCode.NumPad1 ||
                    KeyCode == KeyboardKeyCode.NumPad2 || KeyCode == KeyboardKeyCode.NumPad3 ||
                    KeyCode == KeyboardKeyCode.NumPad4 || KeyCode == KeyboardKeyCode.NumPad5 ||
                    KeyCode == KeyboardKeyCode.NumPad6 || KeyCode == KeyboardKeyCode.NumPad7 ||
                    KeyCode == KeyboardKeyCode.NumPad8 || KeyCode == KeyboardKeyCode.NumPad9 ||
                    KeyCode == KeyboardKeyCode.Decimal);
            }
        }
        /// <summary>
        /// Gets a value whether the key is button or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the key is button; otherwise, <c>false</c>.
        /// </value>
        public bool IsButton {
            get {
                return (KeyCode == KeyboardKeyCode.ButtonClose || KeyCode == KeyboardKeyCode.ButtonHide || KeyCode == KeyboardKeyCode.ButtonDock);
            }
        }

        /// <summary>
        /// Gets a virtual key code of the key.
        /// </summary>
        /// <value>
        /// The virtual key code of the key.
        /// </value>
        public KeyboardKeyCode KeyCode {
            get {
                // For Default keys the code depends on the layout. MapVirtualKeyEx with map type 1
                // turns ScanCode into a virtual key using HKL, so the value changes when HKL or
                // ScanCode changes. Other key types use the fixed KeyCodeDef.
                if (KeyType == KeyboardKeyType.Default)
                    return (KeyboardKeyCode)Win32Api.MapVirtualKeyEx((uint)ScanCode, 1, HKL);
                else
                    return KeyCodeDef;
            }
        }

        /// <summary>
        /// Gets or sets the default virtual key code of the key.
        /// </summary>
        /// <value>
        /// The default virtual key code of the key.
        /// </value>
        public KeyboardKeyCode KeyCodeDef {
            get { return (KeyboardKeyCode)GetValue(KeyCodeDefProperty); }
            set { SetValue(KeyCodeDefProperty, value); }
        }
        /// <summary>
        /// The callback runs only when the value actually changes, and it relabels the key at once.
        /// </summary>
        public static readonly DependencyProperty KeyCodeDefProperty =
            DependencyProperty.Register("KeyCodeDef", typeof(KeyboardKeyCode), typeof(KeyboardKey),
                 new FrameworkPropertyMetadata(KeyboardKeyCode.None, FrameworkPropertyMetadataOptions.AffectsArrange,
                     (a, b) => { ((KeyboardKey)a).SetVirtualKeyCode(); }));

        private String __currentChar = "";
        /// <summary>
        /// Gets or sets the current character of the key.
        /// </summary>
        /// <value>
        /// The current character of the key.
        /// </value>
        public String CurrentChar {
            get { return __currentChar; }
            set { __currentChar = value; }
        }

        /// <summary>
        /// Set by UpdateKeyText. Until then it stays zero, and KeyCode maps scan codes with that
        /// zero handle.
        /// </summary>
        private IntPtr __hkl = IntPtr.Zero;
        public IntPtr HKL {
            get { return __hkl; }
            set { __hkl = value; }
        }

        /// <summary>
        /// Gets or sets whether is in simple mode.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if is in simple mode; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsSimpleMode {
            get { return (Boolean)GetValue(IsSimpleModeProperty); }
            set { SetValue(IsSimpleModeProperty, value); }
        }
        public static readonly DependencyProperty IsSimpleModeProperty =
            DependencyProperty.Register("IsSimpleMode", typeof(Boolean), typeof(KeyboardKey),
                 new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange, (a, b) => { ((KeyboardKey)a).UpdateIsSimpleMode(); }));

        /// <summary>
        /// Called from the IsPressed change callback, so it runs only when the value really
        /// changes. Setting IsPressed to its current value raises nothing.
        /// </summary>
        private void OnIsPressedChanged() {
            IsKeyPressedChangedEventArgs eventArg = new IsKeyPressedChangedEventArgs(this, IsPressed);
            eventArg.RoutedEvent = IsKeyPressedChangedEvent;
            RaiseEvent(eventArg);
        }
        private void IsToggledChanged() {
            IsKeyToggledChangedEventArgs eventArg = new IsKeyToggledChangedEventArgs(this, IsToggled);
            eventArg.RoutedEvent = IsKeyToggledChangedEvent;
            RaiseEvent(eventArg);
        }
        private void SetVirtualKeyCode() {
            UpdateKeyCaption(KeyCode);
        }

        /// <summary>
        /// Updates is in simple mode.
        /// </summary>
        public void UpdateIsSimpleMode() {
            if (KeyType == KeyboardKeyType.Default) {
                if (captionA != null) captionA.Visibility = IsSimpleMode ? Visibility.Hidden : Visibility.Visible;
                if (captionB != null) captionB.Visibility = IsSimpleMode ? Visibility.Hidden : Visibility.Visible;
                if (captionC != null) captionC.Visibility = IsSimpleMode ? Visibility.Hidden : Visibility.Visible;
                if (captionD != null) captionD.Visibility = IsSimpleMode ? Visibility.Hidden : Visibility.Visible;
                if (captionE != null) captionE.Visibility = IsSimpleMode ? Visibility.Hidden : Visibility.Visible;
                if (captionF != null) captionF.Visibility = IsSimpleMode ? Visibility.Visible : Visibility.Hidden;
            }
        }
        private void UpdateKeyCaption(KeyboardKeyCode aVk) {
            // Before initialization the template parts may not exist yet. OnApplyTemplate calls
            // this again later.
            if (!this.IsInitialized) return;
            // Optional parts the template omits get a detached stand-in, so the switch below can
            // write to them.
            TextBlock captionA = this.captionA ?? new TextBlock();
            TextBlock captionB = this.captionB ?? new TextBlock();
            TextBlock captionE = this.captionE ?? new TextBlock();
            // captionD is not cleared, so any text a template gives it stays in place.
            if (captionA != null) captionA.Text = "";
            if (captionB != null) captionB.Text = "";
            if (captionC != null) captionC.Text = "";
            if (captionE != null) captionE.Text = "";
            switch (aVk) {
                case (KeyboardKeyCode.Escape):
                    captionE.Text = "Esc";
                    break;
                case (KeyboardKeyCode.F1):
                case (KeyboardKeyCode.F2):
                case (KeyboardKeyCode.F3):
                case (KeyboardKeyCode.F4):
                case (KeyboardKeyCode.F5):
                case (KeyboardKeyCode.F6):
                case (KeyboardKeyCode.F7):
                case (KeyboardKeyCode.F8):
                case (KeyboardKeyCode.F9):
                case (KeyboardKeyCode.F10):
                case (KeyboardKeyCode.F11):
                case (KeyboardKeyCode.F12):
                case (KeyboardKeyCode.F13):
                case (KeyboardKeyCode.F14):
                case (KeyboardKeyCode.F15):
                case (KeyboardKeyCode.F16):
                case (KeyboardKeyCode.F17):
                case (KeyboardKeyCode.F18):
                case (KeyboardKeyCode.F19):
                case (KeyboardKeyCode.F20):
                case (KeyboardKeyCode.F21):
                case (KeyboardKeyCode.F22):
                case (KeyboardKeyCode.F23):
                case (KeyboardKeyCode.F24):
                    captionE.Text = aVk.ToString();
                    break;
                case (KeyboardKeyCode.Back):
                    captionA.Text = "Backspace";
                    break;
                case (KeyboardKeyCode.Tab):
                    captionA.Text = "Tab";
                    break;
                case (KeyboardKeyCode.CapsLock):
                    captionA.Text = "Caps";
                    captionB.Text = "Lock";
                    break;
                case (KeyboardKeyCode.Enter):
                    captionA.Text = "Enter";
                    break;
                case (KeyboardKeyCode.ShiftKey):
                case (KeyboardKeyCode.LShiftKey):
                case (KeyboardKeyCode.RShiftKey):
                    captionA.Text = "Shift";
                    break;
                case (KeyboardKeyCode.ControlKey):
                case (KeyboardKeyCode.LControlKey):
                case (KeyboardKeyCode.RControlKey):
                    captionA.Text = "Ctrl";
                    break;
                case (KeyboardKeyCode.Menu):
                case (KeyboardKeyCode.LMenu):
                    captionA.Text = "Alt";
                    break;
                case (KeyboardKeyCode.RMenu):
                    captionA.Text = "AltGr";
                    break;
                case (KeyboardKeyCode.Left):
                    captionE.Text = "←";
                    break;
                case (KeyboardKeyCode.Right):
                    captionE.Text = "→";
                    break;
                case (KeyboardKeyCode.Up):
                    captionE.Text = "↑";
                    break;
                case (KeyboardKeyCode.Down):
                    captionE.Text = "↓";
                    break;
                case (KeyboardKeyCode.LWin):
                case (KeyboardKeyCode.RWin):
                    captionA.Text = "Win";
                    break;
                case (KeyboardKeyCode.Apps):
                    captionA.Text = "Appl";
                    break;
                case (KeyboardKeyCode.Space):
                    break;
                case (KeyboardKeyCode.Insert):
                    captionA.Text = "Ins";
                    break;
                case (KeyboardKeyCode.Home):
                    captionA.Text = "Home";
                    break;
                case (KeyboardKeyCode.Delete):
                    captionA.Text = "Del";
                    break;
                case (KeyboardKeyCode.End):
                    captionA.Text = "End";
                    break;
                case (KeyboardKeyCode.Prior):
                    captionA.Text = "Pg";
                    captionB.Text = "Up";
                    break;
                case (KeyboardKeyCode.Next):
                    captionA.Text = "Pg";
                    captionB.Text = "Dn";
                    break;
                case (KeyboardKeyCode.PrintScreen):
                    captionA.Text = "Print";
                    captionB.Text = "Screen";
                    break;
                case (KeyboardKeyCode.Pause):
                    captionA.Text = "Pause";
                    captionB.Text = "Break";
                    break;
                case (KeyboardKeyCode.Scroll):
                    captionA.Text = "Scr.";
                    captionB.Text = "Lock";
                    break;
                case (KeyboardKeyCode.NumLock):
                    captionA.Text = "Num.";
                    captionB.Text = "Lock";
                    break;

                case (KeyboardKeyCode.NumPad0):
                    captionA.Text = "*0";
                    captionB.Text = "Ins";
                    break;
                case (KeyboardKeyCode.Decimal):
                    captionA.Text = "*.";
                    captionB.Text = "Del";
                    break;
                case (KeyboardKeyCode.NumPad1):
                    captionA.Text = "*1";
                    captionB.Text = "End";
                    break;
                case (KeyboardKeyCode.NumPad2):
                    captionA.Text = "*2";
                    captionB.Text = "Dn";
                    break;
                case (KeyboardKeyCode.NumPad3):
                    captionA.Text = "*3";
                    captionB.Text = "Pg Dn";
                    break;
                case (KeyboardKeyCode.NumPad4):
                    captionA.Text = "*4";
                    captionB.Text = "←";
                    break;
                case (KeyboardKeyCode.NumPad5):
                    captionA.Text = "*5";
                    captionB.Text = "";
                    break;
                case (KeyboardKeyCode.NumPad6):
                    captionA.Text = "*6";
                    captionB.Text = "→";
                    break;
                case (KeyboardKeyCode.NumPad7):
                    captionA.Text = "*7";
                    captionB.Text = "Home";
                    break;
                case (KeyboardKeyCode.NumPad8):
                    captionA.Text = "*8";
                    captionB.Text = "↑";
                    break;
                case (KeyboardKeyCode.NumPad9):
                    captionA.Text = "*9";
                    captionB.Text = "Pg Up";
                    break;
                case (KeyboardKeyCode.Add):
                    captionA.Text = "*+";
                    break;
                case (KeyboardKeyCode.Divide):
                    captionA.Text = "*/";
                    break;
                case (KeyboardKeyCode.Multiply):
                    captionA.Text = "**";
                    break;
                case (KeyboardKeyCode.Subtract):
                    captionA.Text = "*-";
                    break;
                // Button codes force KeyType to Button. This affects the all-selected block below
                // and stops UpdateKeyText and UpdateIsSimpleMode from treating the key as Default.
                case (KeyboardKeyCode.ButtonClose):
                    KeyType = KeyboardKeyType.Button;
                    captionE.Text = _CursorKeyIsPressed.Instance._CloseAndRestart;
                    break;
                case (KeyboardKeyCode.ButtonHide):
                    KeyType = KeyboardKeyType.Button;
                    captionE.Text = _CursorKeyIsPressed.Instance._TurnOffTheScreen;
                    break;
                case (KeyboardKeyCode.ButtonDock):
                    KeyType = KeyboardKeyType.Button;
                    captionE.Text = _CursorKeyIsPressed.Instance._KeyboardPlus;
                    break;
                case (KeyboardKeyCode.LineFeed):
                    break;
                case (KeyboardKeyCode.Clear):
                    break;
                case (KeyboardKeyCode.KanaMode):
                    break;
                case (KeyboardKeyCode.JunjaMode):
                    break;
                case (KeyboardKeyCode.FinalMode):
                    break;
                case (KeyboardKeyCode.KanjiMode):
                    break;
                case (KeyboardKeyCode.IMEConvert):
                    break;
                case (KeyboardKeyCode.IMENonconvert):
                    break;
                case (KeyboardKeyCode.IMEAceept):
                    break;
                case (KeyboardKeyCode.IMEModeChange):
                    break;
                case (KeyboardKeyCode.Select):
                    break;
                case (KeyboardKeyCode.Print):
                    break;
                case (KeyboardKeyCode.Execute):
                    break;
                case (KeyboardKeyCode.Sleep):
                    break;
                case (KeyboardKeyCode.Separator):
                    break;
                case (KeyboardKeyCode.Noname_136):
                case (KeyboardKeyCode.Noname_137):
                case (KeyboardKeyCode.Noname_138):
                case (KeyboardKeyCode.Noname_139):
                case (KeyboardKeyCode.Noname_140):
                case (KeyboardKeyCode.Noname_141):
                case (KeyboardKeyCode.Noname_142):
                case (KeyboardKeyCode.Noname_143):
                case (KeyboardKeyCode.Noname_146):
                case (KeyboardKeyCode.Noname_147):
                case (KeyboardKeyCode.Noname_148):
                case (KeyboardKeyCode.Noname_149):
                case (KeyboardKeyCode.Noname_150):
                case (KeyboardKeyCode.Noname_151):
                case (KeyboardKeyCode.Noname_152):
                case (KeyboardKeyCode.Noname_153):
                case (KeyboardKeyCode.Noname_154):
                case (KeyboardKeyCode.Noname_155):
                case (KeyboardKeyCode.Noname_156):
                case (KeyboardKeyCode.Noname_157):
                case (KeyboardKeyCode.Noname_158):
                case (KeyboardKeyCode.Noname_159):
                    break;
            }
            // Fixed-caption keys show every corner at full weight, because no modifier chooses
            // between them.
            if (KeyType == KeyboardKeyType.Caption || KeyType == KeyboardKeyType.Button || KeyType == KeyboardKeyType.Toggled) {
                IsCaptionASelected = true;
                IsCaptionBSelected = true;
                IsCaptionCSelected = true;
                IsCaptionDSelected = true;
                IsCaptionESelected = true;
            }
        }

        /// <summary>
        /// Gets the name of the physical key.
        /// </summary>
        /// <param name="hkl">The HKL of the keyboard layout.</param>
        /// <param name="virtualKey">The virtual key code of the key.</param>
        /// <param name="pKeyState">Key state array.</param>
        /// <returns>The key name of the key code.</returns>
        public char GetKeyName(IntPtr hkl, KeyboardKeyCode virtualKey, Byte[] pKeyState) {
            // ToUnicodeEx writes at most Capacity characters, here 10. Only the first character is
            // used.
            StringBuilder pwszBuff = new StringBuilder(10);
            UInt32 ui32Scancode = Win32Api.MapVirtualKeyEx((uint)virtualKey, Win32Api.MAPVK_VK_TO_VSC, hkl);
            int result = 0;
            // A negative result means a dead key, which leaves state in the layout's buffer.
            // Calling again with the same key flushes that state, so the loop repeats until a
            // non-dead result comes back and the next key label is not combined with an accent.
            do {
                result = Win32Api.ToUnicodeEx((uint)virtualKey, ui32Scancode, pKeyState, pwszBuff, pwszBuff.Capacity, 0, hkl);
            } while (result < 0);

            // A result of 0 writes no characters, and the key is then shown as a space.
            if (pwszBuff.Length > 0)
                return pwszBuff[0];
            else
                return ' ';
        }

        /// <summary>
        /// The state array holds one byte per virtual key. Only the high bit (0xFF sets it) marks a
        /// key as down, and for Caps Lock the low bit marks it as toggled. 0xFF sets both.
        /// </summary>
        private char MapVirtualKeyExToUnicode(IntPtr aHkl, KeyboardKeyCode aVk, bool aShiftKey, bool aCapsLockOn, bool aAltGr) {
            Byte[] pKeyState = new Byte[256];

            // AltGr is given as Ctrl and Alt held together, which is the state Windows layouts use
            // to select the AltGr level.
            if (aAltGr) {
                pKeyState[0x12] = 0xFF;     //VK_MENU
                pKeyState[0x11] = 0xFF;     //VK_CONTROL
            }
            if (aShiftKey)
                pKeyState[0x10] = 0xFF;     //VK_SHIFT
            if (aCapsLockOn)
                pKeyState[0x14] = 0xFF;     //VK_CAPITAL

            return GetKeyName(aHkl, aVk, pKeyState);
        }

        /// <summary>
        /// Updates the key text.
        /// </summary>
        /// <param name="hkl">The HKL of the keyboard layout.</param>
        public void UpdateKeyText(IntPtr hkl) {
            // Only layout-driven keys take text from the layout. Fixed-caption keys keep what
            // UpdateKeyCaption wrote.
            if (KeyType != KeyboardKeyType.Default) return;
            HKL = hkl;
            // All three captions are written below, so a template missing any of them leaves the
            // key unlabeled and Chars unchanged.
            if (captionA == null || captionB == null || captionC == null) return;
            // Eight lookups, one for each combination of AltGr, shift and caps lock, fill every
            // cell of Chars.
            for (int aAltGr = 0; aAltGr < 2; aAltGr++)
                for (int aShift = 0; aShift < 2; aShift++)
                    for (int aCapsLock = 0; aCapsLock < 2; aCapsLock++) {
                        Chars[aAltGr, aShift, aCapsLock] = MapVirtualKeyExToUnicode(hkl, (KeyboardKeyCode)KeyCode,
                            (aShift == 1) ? true : false, (aCapsLock == 1) ? true : false, (aAltGr == 1) ? true : false);
                    }
            // A shows the shifted character, B the plain one, and C the AltGr one. C is later
            // replaced in UpdateKeyBold with the AltGr character for the current shift and caps
            // state.
            captionA.Text = Chars[0, 1, 0].ToString();
            captionB.Text = Chars[0, 0, 0].ToString();
            captionC.Text = Chars[1, 0, 0].ToString();
            // A key counts as caps-independent when caps lock changes neither its plain nor its
            // shifted character. For example, a digit key with "1" and "!" in both caps states is
            // independent, while a letter key with "a" and "A" swapping under caps lock is not.
            if (Chars[0, 0, 0] == Chars[0, 0, 1] && Chars[0, 1, 0] == Chars[0, 1, 1])
                IsCapsIndependent = true;
            else
                IsCapsIndependent = false;
        }

        /// <summary>
        /// Updates which key text is bold.
        /// </summary>
        /// <param name="altGr">if set to <c>true</c> alt gr is pressed.</param>
        /// <param name="shift">if set to <c>true</c> shift key is pressed.</param>
        /// <param name="capsLock">if set to <c>true</c> caps lock is on.</param>
        /// <param name="numLock">if set to <c>true</c> num lock is on.</param>
        public void UpdateKeyBold(bool altGr, bool shift, bool capsLock, bool numLock) {
            bool cptSelA = false;
            bool cptSelB = false;
            bool cptSelC = false;
            bool cptSelD = true;
            bool cptSelE = true;

            if (KeyType == KeyboardKeyType.Default) {
                // AltGr overrides shift and caps lock. When it is on, only C among the three
                // corner captions is selected.
                cptSelC = altGr;
                if (!cptSelC) {
                    if (IsCapsIndependent) {
                        cptSelA = shift;
                        cptSelB = !cptSelA;
                    } else {
                        // Caps lock flips the meaning of shift. Shift with caps on selects B
                        // (plain), and shift alone selects A (shifted). For example, with
                        // shift=true and capsLock=true the letter key shows its lower case.
                        cptSelA = (shift != capsLock);
                        cptSelB = !cptSelA;
                    }
                }
                // For caps-dependent keys this makes B selected exactly when neither A nor C is,
                // so B loses its highlight under AltGr.
                if (!IsCapsIndependent) cptSelB = !cptSelA && !cptSelC;
            } else if (KeyType == KeyboardKeyType.Caption || KeyType == KeyboardKeyType.Toggled) {
                cptSelA = true;
                cptSelB = true;
                cptSelC = true;
                cptSelD = true;
                cptSelE = true;
            } else if (KeyType == KeyboardKeyType.Numpad) {
                cptSelA = numLock;
                cptSelB = !cptSelA;
            }
            if (captionC != null) {
                if(KeyType == KeyboardKeyType.Default)
                    captionC.Text = Chars[1, shift ? 1 : 0, capsLock ? 1 : 0].ToString();

            }
            IsCaptionASelected = cptSelA;
            IsCaptionBSelected = cptSelB;
            IsCaptionCSelected = cptSelC;
            IsCaptionDSelected = cptSelD;
            IsCaptionESelected = cptSelE;

            // The first selected caption in the order A, B, C, D, E gives the current character. A
            // key with nothing selected reports an empty string.
            if (cptSelA && captionA != null) CurrentChar = captionA.Text;
            else if (cptSelB && captionB != null) CurrentChar = captionB.Text;
            else if (cptSelC && captionC != null) CurrentChar = captionC.Text;
            else if (cptSelD && captionD != null) CurrentChar = captionD.Text;
            else if (cptSelE && captionE != null) CurrentChar = captionE.Text;
            else CurrentChar = "";
            // captionF shows the current character only while simple mode is on. It is not cleared
            // when simple mode is turned off.
            if (IsSimpleMode && captionF != null) captionF.Text = CurrentChar;
        }

        /// <summary>
        /// Updates the state of the toggled.
        /// </summary>
        public void UpdateToggleState() {
            if (KeyCode == KeyboardKeyCode.CapsLock || KeyCode == KeyboardKeyCode.CapsLock)
                IsToggled = X.Keyboard.IsCapsLock;
            if (KeyCode == KeyboardKeyCode.NumLock)
                IsToggled = X.Keyboard.IsNumLock;
            if (KeyCode == KeyboardKeyCode.Scroll)
                IsToggled = X.Keyboard.IsScrollLock;
        }

        /// <summary>
        /// A Toggled key flips its state on press, not on release, so one tap is one toggle.
        /// </summary>
        private void OnMouseLeftButtonDown(Object sender, MouseButtonEventArgs e) {
            if (KeyType == KeyboardKeyType.Toggled) {
                IsToggled = !IsToggled;
            }
            IsPressed = true;
            // Capturing the mouse routes the release to this border even when the pointer has
            // moved off it, so IsPressed is always cleared.
            if (border != null) border.CaptureMouse();
            // Marking the event handled stops it from bubbling to ancestors as an ordinary click.
            e.Handled = true;
        }

        private void OnMouseLeftButtonUp(Object sender, MouseButtonEventArgs e) {
            // Clearing IsPressed raises IsKeyPressedChanged once per release, because the change
            // callback fires only on an actual change.
            IsPressed = false;
            if (border != null) border.ReleaseMouseCapture();
            e.Handled = true;
        }
    }
}
