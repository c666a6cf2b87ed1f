/*
 * Borderless host window that stretches over the whole virtual screen and places one PlayerControl
 * per enabled player on its canvas. It runs in one of two modes. As a screen saver, any input
 * reported by an InputInfoWatcher closes it. Otherwise it forwards key-ups from the dispatcher's
 * message preprocessing to App, and hooks its window procedure for WM_COPYDATA commands and left
 * clicks. In that mode it also shuts the application down on close. The hook, sizing and player
 * start-up run on the first content render, and OnClosed undoes the subscriptions that
 * Window_Loaded and that render made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace LorroTra
{
    public partial class PlayerAppWindow : Window
    {
        /// <summary>
        /// Win32 message IDs and window-style values used by WndProc and by the style change in
        /// SourceInitialized.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        private HwndSource hwndSource = null;
        private bool firstRender = true;
        private bool runAsScreenSaver = false;
        private InputInfoWatcher inputInfoWatcher = null;

        /// <summary>
        /// Created on first read with an argument of 0.5; only the screen-saver paths touch it.
        /// </summary>
        public InputInfoWatcher InputInfoWatcher
        {
            get
            {
                if (inputInfoWatcher == null)
                    inputInfoWatcher = new InputInfoWatcher(0.5);
                return inputInfoWatcher;
            }
            set { inputInfoWatcher = value; }
        }

        public PlayerAppWindow()
        {
            InitializeComponent();
            SourceInitialized += PlayerAppWindow_SourceInitialized;
        }

        public PlayerAppWindow(bool runAsScreenSaver)
            : this()
        {
            this.runAsScreenSaver = runAsScreenSaver;
        }

        /// <summary>
        /// Normal mode listens through ComponentDispatcher, which sees key messages on the
        /// dispatcher thread before they reach any element.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (runAsScreenSaver)
            {
                InputInfoWatcher.Start();
                InputInfoWatcher.InputInfoChangedEvent += InputInfoWatcher_InputInfoChanged;
            }
            else
            {
                ComponentDispatcher.ThreadPreprocessMessage += ComponentDispatcher_ThreadPreprocessMessage;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Only normal mode ends the whole application when this window closes.
            if (!runAsScreenSaver)
                Application.Current.Shutdown();
        }

        private void ComponentDispatcher_ThreadPreprocessMessage(ref MSG msg, ref bool handled)
        {
            // Once App reports it is closed, no further key messages are forwarded.
            if (App.IsClosed)
                return;

            if (msg.message == WM_KEYUP || msg.message == WM_SYSKEYUP)
                App.ProcessKeyUpMessage((VirtualKeys)(ushort)msg.wParam.ToInt32());
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (App.IsClosed)
                return IntPtr.Zero;

            if (msg == WM_COPYDATA)
            {
                try
                {
                    // cbData is a byte count and the payload is read as UTF-16, so halving it
                    // gives the character count: 10 bytes yield 5 characters.
                    Win32Api.COPYDATASTRUCT data = (Win32Api.COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32Api.COPYDATASTRUCT));
                    string text = Marshal.PtrToStringUni(data.lpData, data.cbData / 2);
                    AppMonitorCommands command = AppMonitorCommands.None;
                    // dwData selects the command; a value outside AppMonitorCommands becomes None,
                    // but the text is still forwarded.
                    if (Enum.IsDefined(typeof(AppMonitorCommands), data.dwData))
                        command = (AppMonitorCommands)data.dwData;
                    App.ReceiveMessageFromAppMonitor(command, text);
                    // Returning 1 tells the sender the message was accepted; after an exception
                    // control falls through and returns zero.
                    return (IntPtr)1;
                }
                catch (Exception ex)
                {
                    App.ReportException(ex);
                }
            }
            else if (msg == WM_LBUTTONDOWN)
            {
                // Left clicks reaching the window procedure are counted.
                App.Settings.ClickCounter.ReportClickThread();
            }

            return IntPtr.Zero;
        }

        private void PlayerAppWindow_SourceInitialized(object sender, EventArgs e)
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            // Clearing WS_SYSMENU removes the title-bar system menu together with its close
            // button.
            int style = Win32Api.GetWindowLong(helper.Handle, GWL_STYLE);
            Win32Api.SetWindowLong(helper.Handle, GWL_STYLE, style & ~WS_SYSMENU);
        }

        /// <summary>
        /// Raised by a player that quits; it is detached from the canvas while the other players
        /// keep running. One stopped because its schedule no longer holds stays, to play again when
        /// the schedule next allows it.
        /// </summary>
        private void Player_ExitPlayer(PlayerControl player)
        {
            if (player != null && player.PlayerSettings.Schedule.VerifyDate(DateTime.Now))
            {
                // Unsubscribing before removal stops the detached control from calling back into
                // this window.
                player.ExitPlayer -= Player_ExitPlayer;
                mainPanel.Children.Remove(player);
            }
        }

        private void InputInfoWatcher_InputInfoChanged(object sender, uint info)
        {
            // Any reported input ends the screen saver.
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Mirrors Window_Loaded and OnContentRendered, releasing whichever hooks that mode
            // attached.
            SourceInitialized -= PlayerAppWindow_SourceInitialized;

            if (runAsScreenSaver)
            {
                InputInfoWatcher.InputInfoChangedEvent -= InputInfoWatcher_InputInfoChanged;
                InputInfoWatcher.Stop();
                InputInfoWatcher.Free();
            }
            else
            {
                ComponentDispatcher.ThreadPreprocessMessage -= ComponentDispatcher_ThreadPreprocessMessage;
                hwndSource.RemoveHook(WndProc);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // The guard ensures the hook, the sizing and Play run only once.
            if (!firstRender)
                return;
            firstRender = false;

            if (!runAsScreenSaver)
            {
                WindowInteropHelper helper = new WindowInteropHelper(this);
                // The HWND exists by now, so the hook can be attached to its HwndSource.
                hwndSource = HwndSource.FromHwnd(helper.Handle);
                hwndSource.AddHook(WndProc);
            }

            // The virtual screen spans all monitors and can start at negative coordinates, for
            // example X = -1920 when a monitor sits left of the primary one. Canvas position 0
            // then lies at that origin.
            Rect bounds = LorroTra.X.Screens.VirtualScreenBounds;
            Left = bounds.X;
            Top = bounds.Y;
            Width = bounds.Width;
            Height = bounds.Height;

            Play();
        }

        public void Play()
        {
            foreach (PlayerSettings settings in App.Settings.Player.Players)
            {
                if (settings.Enabled)
                {
                    PlayerControl player = new PlayerControl(settings, this);
                    player.ExitPlayer += Player_ExitPlayer;
                    // Players start hidden and are all added before any InitPlayer call, so each
                    // one initialises with its siblings already on the canvas.
                    player.Visibility = Visibility.Hidden;
                    player.SetValue(Canvas.LeftProperty, settings.Bounds.Left);
                    player.SetValue(Canvas.TopProperty, settings.Bounds.Top);
                    player.SetValue(FrameworkElement.WidthProperty, settings.Bounds.Width);
                    player.SetValue(FrameworkElement.HeightProperty, settings.Bounds.Height);
                    mainPanel.Children.Add(player);
                }
            }

            // Every child is cast to PlayerControl, so mainPanel must hold only players.
            foreach (PlayerControl player in mainPanel.Children)
            {
                player.InitPlayer();
            }
        }
    }

    /// <summary>
    /// Empty class with no members.
    /// </summary>
    public class WebExplorerParams
    {
    }
}
