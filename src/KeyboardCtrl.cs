using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// The on-screen keyboard. InitKeys lays out its KeyboardKey keys: the main block and the
    /// panels (Row0 the Esc and function keys above it, Row1 the hide key below it, Col0 the
    /// editing and arrow keys, Col1 the numeric pad, Col2 Print Screen, Scroll Lock and Pause
    /// beside it); SetPanels shows the panels Settings.Panels asks for. InitKeyboardCtrl starts
    /// it: a released key is typed into the window that has the focus, Shift, Ctrl and Alt stay
    /// held for the next key, and when no key is touched for the interval of
    /// Settings.AutoHideTimer it raises AutoHideKeyboard. DestroyKeyboardCtrl stops it.
    /// </summary>
    public class KeyboardCtrl : UserControl
    {
        private const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const uint KEYEVENTF_KEYUP = 0x0002;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>Scan codes of the layout-driven keys of the main block, row by row.</summary>
        private static readonly int[][] MainRows = new int[][]
        {
            new int[] { 0x29, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D },
            new int[] { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x1B, 0x2B },
            new int[] { 0x1E, 0x1F, 0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28 },
            new int[] { 0x2C, 0x2D, 0x2E, 0x2F, 0x30, 0x31, 0x32, 0x33, 0x34, 0x35 }
        };

        public static readonly RoutedEvent AutoHideKeyboardEvent =
            EventManager.RegisterRoutedEvent("AutoHideKeyboard", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(KeyboardCtrl));

        /// <summary>No key was touched for the auto-hide interval, or the hide key was pressed.</summary>
        public event RoutedEventHandler AutoHideKeyboard
        {
            add { AddHandler(AutoHideKeyboardEvent, value); }
            remove { RemoveHandler(AutoHideKeyboardEvent, value); }
        }

        private readonly List<KeyboardKey> keys = new List<KeyboardKey>();
        private readonly Dictionary<KeyboardPanels, UIElement> panels = new Dictionary<KeyboardPanels, UIElement>();
        private readonly Timer autoHideTimer = new Timer();
        private KeyboardSettings settings;

        public KeyboardCtrl()
        {
            autoHideTimer.Tick += AutoHideTimer_Tick;
            // The countdown runs only while the keyboard is shown.
            IsVisibleChanged += (s, e) => { if (IsVisible) autoHideTimer.Reset(); else autoHideTimer.Stop(); };
        }

        public KeyboardSettings Settings
        {
            get { if (settings == null) settings = new KeyboardSettings(); return settings; }
            set { settings = value; }
        }

        /// <summary>Whether the keyboard sits in the main window (true) or in its popup (false).</summary>
        public bool IsDocked { get; set; }

        /// <summary>Counts down to AutoHideKeyboard; touching the keyboard resets it.</summary>
        public Timer AutoHideTimer
        {
            get { return autoHideTimer; }
        }

        /// <summary>
        /// Lays out the keys as Settings asks and labels them for the keyboard layout.
        /// </summary>
        public void InitKeys()
        {
            keys.Clear();
            panels.Clear();
            DockPanel root = new DockPanel();

            StackPanel row0 = AddRow(root, Dock.Top, KeyboardPanels.Row0);
            AddKey(row0, KeyboardKeyType.Caption, KeyboardKeyCode.Escape);
            for (KeyboardKeyCode code = KeyboardKeyCode.F1; code <= KeyboardKeyCode.F12; code++)
                AddKey(row0, KeyboardKeyType.Caption, code);
            StackPanel row1 = AddRow(root, Dock.Bottom, KeyboardPanels.Row1);
            if (Settings.HideButtonVisible)
                AddKey(row1, KeyboardKeyType.Button, KeyboardKeyCode.ButtonHide);
            AddBlock(root, KeyboardPanels.Col2, new KeyboardKeyCode[][]
            {
                new KeyboardKeyCode[] { KeyboardKeyCode.PrintScreen, KeyboardKeyCode.Scroll, KeyboardKeyCode.Pause }
            });
            AddBlock(root, KeyboardPanels.Col1, new KeyboardKeyCode[][]
            {
                new KeyboardKeyCode[] { KeyboardKeyCode.NumLock, KeyboardKeyCode.Divide, KeyboardKeyCode.Multiply, KeyboardKeyCode.Subtract },
                new KeyboardKeyCode[] { KeyboardKeyCode.NumPad7, KeyboardKeyCode.NumPad8, KeyboardKeyCode.NumPad9, KeyboardKeyCode.Add },
                new KeyboardKeyCode[] { KeyboardKeyCode.NumPad4, KeyboardKeyCode.NumPad5, KeyboardKeyCode.NumPad6 },
                new KeyboardKeyCode[] { KeyboardKeyCode.NumPad1, KeyboardKeyCode.NumPad2, KeyboardKeyCode.NumPad3 },
                new KeyboardKeyCode[] { KeyboardKeyCode.NumPad0, KeyboardKeyCode.Decimal }
            });
            AddBlock(root, KeyboardPanels.Col0, new KeyboardKeyCode[][]
            {
                new KeyboardKeyCode[] { KeyboardKeyCode.Insert, KeyboardKeyCode.Home, KeyboardKeyCode.Prior },
                new KeyboardKeyCode[] { KeyboardKeyCode.Delete, KeyboardKeyCode.End, KeyboardKeyCode.Next },
                new KeyboardKeyCode[] { KeyboardKeyCode.Up },
                new KeyboardKeyCode[] { KeyboardKeyCode.Left, KeyboardKeyCode.Down, KeyboardKeyCode.Right }
            });

            // The main block fills the rest.
            StackPanel main = new StackPanel();
            root.Children.Add(main);
            for (int i = 0; i < MainRows.Length; i++)
            {
                StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal };
                main.Children.Add(row);
                if (i == 1) AddKey(row, KeyboardKeyType.Caption, KeyboardKeyCode.Tab);
                if (i == 2) AddKey(row, KeyboardKeyType.Toggled, KeyboardKeyCode.CapsLock);
                if (i == 3) AddKey(row, KeyboardKeyType.Toggled, KeyboardKeyCode.LShiftKey);
                foreach (int scanCode in MainRows[i])
                    AddKey(row, scanCode);
                if (i == 0) AddKey(row, KeyboardKeyType.Caption, KeyboardKeyCode.Back);
                if (i == 2) AddKey(row, KeyboardKeyType.Caption, KeyboardKeyCode.Enter);
                if (i == 3) AddKey(row, KeyboardKeyType.Toggled, KeyboardKeyCode.RShiftKey);
            }
            StackPanel bottom = new StackPanel() { Orientation = Orientation.Horizontal };
            main.Children.Add(bottom);
            AddKey(bottom, KeyboardKeyType.Toggled, KeyboardKeyCode.LControlKey);
            if (!Settings.HideLWinKey) AddKey(bottom, KeyboardKeyType.Caption, KeyboardKeyCode.LWin);
            AddKey(bottom, KeyboardKeyType.Toggled, KeyboardKeyCode.LMenu);
            AddKey(bottom, KeyboardKeyType.Caption, KeyboardKeyCode.Space);
            AddKey(bottom, KeyboardKeyType.Toggled, KeyboardKeyCode.RMenu);
            if (!Settings.HideRWinKey) AddKey(bottom, KeyboardKeyType.Caption, KeyboardKeyCode.RWin);
            if (!Settings.HideAppsKey) AddKey(bottom, KeyboardKeyType.Caption, KeyboardKeyCode.Apps);
            AddKey(bottom, KeyboardKeyType.Toggled, KeyboardKeyCode.RControlKey);

            Content = root;
            SetPanels();
            UpdateDefaultKeysTextAndBold(Settings.HKL);
        }

        /// <summary>
        /// Shows the panels Settings.Panels asks for and hides the others.
        /// </summary>
        public void SetPanels()
        {
            foreach (KeyValuePair<KeyboardPanels, UIElement> panel in panels)
                panel.Value.Visibility = (Settings.Panels & panel.Key) == panel.Key ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Starts the keyboard: listens to its keys and arms the auto-hide countdown.
        /// </summary>
        public void InitKeyboardCtrl()
        {
            RemoveHandler(KeyboardKey.IsKeyPressedChangedEvent, new IsKeyPressedChangedDelegate(Key_IsKeyPressedChanged));
            AddHandler(KeyboardKey.IsKeyPressedChangedEvent, new IsKeyPressedChangedDelegate(Key_IsKeyPressedChanged));
            autoHideTimer.SetTimer(Settings.AutoHideTimer);
            if (IsVisible) autoHideTimer.Reset();
            UpdateDefaultKeysTextAndBold(Settings.HKL);
        }

        /// <summary>
        /// Stops the keyboard: it no longer types or hides itself.
        /// </summary>
        public void DestroyKeyboardCtrl()
        {
            autoHideTimer.Stop();
            RemoveHandler(KeyboardKey.IsKeyPressedChangedEvent, new IsKeyPressedChangedDelegate(Key_IsKeyPressedChanged));
        }

        /// <summary>
        /// Labels the keys with the characters of the keyboard layout hkl and marks the ones the
        /// held Shift/AltGr and the lock keys select.
        /// </summary>
        public void UpdateDefaultKeysTextAndBold(IntPtr hkl)
        {
            bool shift = IsHeld(KeyboardKeyCode.LShiftKey) || IsHeld(KeyboardKeyCode.RShiftKey);
            bool altGr = IsHeld(KeyboardKeyCode.RMenu);
            foreach (KeyboardKey key in keys)
            {
                key.UpdateKeyText(hkl);
                key.UpdateKeyBold(altGr, shift, X.Keyboard.IsCapsLock, X.Keyboard.IsNumLock);
            }
        }

        private StackPanel AddRow(DockPanel root, Dock dock, KeyboardPanels panel)
        {
            StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(row, dock);
            root.Children.Add(row);
            panels[panel] = row;
            return row;
        }

        /// <summary>A block of fixed keys at the right of the main block, row by row.</summary>
        private void AddBlock(DockPanel root, KeyboardPanels panel, KeyboardKeyCode[][] rows)
        {
            StackPanel block = new StackPanel();
            DockPanel.SetDock(block, Dock.Right);
            root.Children.Add(block);
            panels[panel] = block;
            foreach (KeyboardKeyCode[] codes in rows)
            {
                StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal };
                block.Children.Add(row);
                foreach (KeyboardKeyCode code in codes)
                {
                    KeyboardKeyType type = KeyboardKeyType.Caption;
                    if (code == KeyboardKeyCode.NumLock || code == KeyboardKeyCode.Scroll)
                        type = KeyboardKeyType.Toggled;
                    else if ((code >= KeyboardKeyCode.NumPad0 && code <= KeyboardKeyCode.NumPad9) || code == KeyboardKeyCode.Decimal)
                        type = KeyboardKeyType.Numpad;
                    AddKey(row, type, code);
                }
            }
        }

        /// <summary>A key labelled by the keyboard layout.</summary>
        private void AddKey(StackPanel row, int scanCode)
        {
            KeyboardKey key = new KeyboardKey() { KeyType = KeyboardKeyType.Default, ScanCode = scanCode };
            AddKey(row, key);
        }

        /// <summary>A key with a fixed code.</summary>
        private void AddKey(StackPanel row, KeyboardKeyType type, KeyboardKeyCode code)
        {
            KeyboardKey key = new KeyboardKey() { KeyType = type, KeyCodeDef = code };
            AddKey(row, key);
        }

        private void AddKey(StackPanel row, KeyboardKey key)
        {
            key.IsSimpleMode = Settings.KeySimpleMode;
            row.Children.Add(key);
            keys.Add(key);
        }

        private bool IsHeld(KeyboardKeyCode code)
        {
            foreach (KeyboardKey key in keys)
                if (key.IsToggled && key.KeyCode == code) return true;
            return false;
        }

        /// <summary>
        /// A key is typed when it is released. Shift, Ctrl and Alt only toggle their held state,
        /// and are pressed around the next key typed; with AutoReleaseControlKeys they are let go
        /// after it.
        /// </summary>
        private void Key_IsKeyPressedChanged(object sender, IsKeyPressedChangedEventArgs e)
        {
            autoHideTimer.Reset();
            KeyboardKey key = e.Key;
            if (e.IsPressed || key == null) return;

            if (key.IsButton)
            {
                if (key.KeyCode == KeyboardKeyCode.ButtonHide)
                    RaiseEvent(new RoutedEventArgs(AutoHideKeyboardEvent, this));
                return;
            }

            if (!key.IsControlKey)
            {
                List<KeyboardKey> held = keys.FindAll(k => k.IsToggled && k.IsControlKey);
                foreach (KeyboardKey k in held)
                    SendKey(k.KeyCode, false);
                SendKey(key.KeyCode, false);
                SendKey(key.KeyCode, true);
                foreach (KeyboardKey k in held)
                {
                    SendKey(k.KeyCode, true);
                    if (Settings.AutoReleaseControlKeys) k.IsToggled = false;
                }
                if (key.IsLockKey) key.UpdateToggleState();
            }

            UpdateDefaultKeysTextAndBold(Settings.HKL);
        }

        private static void SendKey(KeyboardKeyCode code, bool up)
        {
            uint flags = up ? KEYEVENTF_KEYUP : 0;
            // Keys outside the main block and the right-hand Alt and Ctrl are extended keys.
            if ((code >= KeyboardKeyCode.Prior && code <= KeyboardKeyCode.Down) || code == KeyboardKeyCode.Insert ||
                code == KeyboardKeyCode.Delete || code == KeyboardKeyCode.Divide || code == KeyboardKeyCode.NumLock ||
                code == KeyboardKeyCode.RMenu || code == KeyboardKeyCode.RControlKey ||
                code == KeyboardKeyCode.LWin || code == KeyboardKeyCode.RWin || code == KeyboardKeyCode.Apps)
                flags |= KEYEVENTF_EXTENDEDKEY;
            keybd_event((byte)code, 0, flags, UIntPtr.Zero);
        }

        private void AutoHideTimer_Tick(object sender, EventArgs e)
        {
            autoHideTimer.Stop();
            RaiseEvent(new RoutedEventArgs(AutoHideKeyboardEvent, this));
        }
    }
}
