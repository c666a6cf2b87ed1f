/*
 * Periodically enumerates top-level windows and closes each one whose caption or class matches an
 * enabled blocking item. The constructor stores the item list in a static field and starts a
 * timer. Each tick pauses the timer, passes every window to EnumRedCardToHwnd through EnumWindows,
 * and then restarts the timer. Stop disposes the timer. Because the list is static, the most
 * recently constructed watcher decides the items that every callback scans.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Timers;
using System.Text.RegularExpressions;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    class __T_WBthread
    {
        static List<WinBlockingItem> list;
        System.Timers.Timer timer;
        static __T_WBthread()
        {
            LicenseManager.Validate(typeof(__T_WBthread));
            // The list starts empty here and is set only by the constructor, when the caller
            // passes a non-null list.
            list = null;
        }
        public __T_WBthread(List<WinBlockingItem> wndItems, int timerInterval)
        {
            this.timer = new System.Timers.Timer();
            // With a null list, the timer is created but never started, so no scan ever runs. Stop
            // can still dispose it.
            if (wndItems == null) return;
            list = wndItems;
            this.timer.Interval = timerInterval;
            this.timer.Elapsed += new ElapsedEventHandler(OnTimerEvent);
            this.timer.Start();
        }
        private void OnTimerEvent(object sender, ElapsedEventArgs e)
        {
            // The timer is paused during the scan, so a slow enumeration cannot overlap the next
            // tick.
            this.timer.Stop();
            CallBackPtr callBackPtr = new CallBackPtr(EnumRedCardToHwnd);
            Win32Api.EnumWindows(callBackPtr, 0);
            this.timer.Start();
        }
        /// <summary>
        /// Ends the scans for good: a scan under way can no longer restart the disposed timer.
        /// </summary>
        public void Stop()
        {
            this.timer.Dispose();
        }
        /// <summary>
        /// Handles one window during EnumWindows. It always returns true, which keeps the
        /// enumeration going through all remaining windows.
        /// </summary>
        public static bool EnumRedCardToHwnd(IntPtr hWnd, IntPtr lParam)
        {
            // Captions and class names are read into 255-character buffers, so longer ones are cut
            // short before matching.
            System.Text.StringBuilder sTitle = new System.Text.StringBuilder(255);
            Win32Api.GetWindowText(hWnd, sTitle, 255);

            System.Text.StringBuilder sClass = new System.Text.StringBuilder(255);
            Win32Api.GetClassName(hWnd, sClass, 255);
            
            String _CAP = sTitle.ToString();
            String _CLS = sClass.ToString();

            foreach (WinBlockingItem itm in list)
            {
                try
                {
                    bool matchTitle = true;
                    bool matchClass = true;

                    if (!itm.Enabled) continue;
                    // An item with neither pattern set would match every window, so it is skipped.
                    if (String.IsNullOrEmpty(itm.Title) && String.IsNullOrEmpty(itm.Class)) continue;
                    if (!String.IsNullOrEmpty(itm.Title)) 
                    {
                        // Doubling each backslash makes it match a literal backslash. For example,
                        // a title of C:\Temp matches the text C:\Temp. Other regex symbols keep
                        // their meaning, and the match is unanchored, so a title of Notepad
                        // matches any caption that contains it.
                        String match_Title = itm.Title.Replace("\\", "\\\\");
                        matchTitle = Regex.IsMatch(_CAP, match_Title);
                    }
                    if (!String.IsNullOrEmpty(itm.Class)) matchClass = Regex.IsMatch(_CLS, itm.Class.Replace("\\", "\\\\"));
                    // An empty pattern leaves its flag true. A window then needs to match only the
                    // patterns that are actually set.
                    if ((matchTitle == true) && (matchClass == true))
                    {
                        UInt32 uProcessID = 0;
                        UInt32 uThreadId = Win32Api.GetWindowThreadProcessId(hWnd, out uProcessID);
                        // When no owning process id is found, the window is left alone and nothing
                        // is logged.
                        if (uProcessID != 0)
                        {
                            String msg = String.Format("Window caption: {0} Window class: {1}", _CAP, _CLS);
                            try
                            {
                                System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById((int)uProcessID);
                                if (process != null)
                                {
                                    // The process is first asked to close its main window. If that
                                    // fails, WM_SYSCOMMAND with SC_CLOSE is sent to the matched
                                    // window itself.
                                    if (!process.CloseMainWindow())
                                    { 
                                        Win32Api.SendMessage(hWnd, Win32Api.WM_SYSCOMMAND, Win32Api.SC_CLOSE, 0);                                        
                                    }
                                    App.Logger.Report(WatchDogLoggerEventType.BlockWindow, msg, true);
                                }
                            }
                            catch
                            {
                                // When the process lookup or the close throws, the attempt is
                                // logged as failed instead.
                                App.Logger.Report(WatchDogLoggerEventType.BlockWindow, msg, false);
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    // An error in one item, such as an invalid regex pattern, is reported, and the
                    // scan moves on to the next item.
                    App.ReportException(Ex);
                }
            }
            return true;
        }
    }
}
