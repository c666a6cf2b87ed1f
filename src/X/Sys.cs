using Microsoft.Win32;
using System;
using System.Diagnostics;
#pragma warning disable IDE0005 // Using directive is unnecessary.
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Principal;

namespace LorroTra.X
{
    /// <summary>
    /// Μέθοδοι που αφορούν τα windows και το υπολογιστικό σύστημα.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class Sys
#pragma warning restore
    {
        /// <summary>
        /// Κάνει reboot το μηχάνημα.
        /// </summary>
        public static void RebootComputer()
        {
            // Reboot, power-off and log-off all go through the same privilege adjustment before
            // calling ExitWindowsEx.
            ExitWindows(Win32Api.ExitWindows.Reboot);
        }

        /// <summary>
        /// Απενεργοποιεί το μηχάνημα.
        /// </summary>
        public static void ShutDownComputer()
        {
            ExitWindows(Win32Api.ExitWindows.PowerOff);
        }

        /// <summary>
        /// Αποσυνδέει το χρήστη του συστήματος.
        /// </summary>
        public static void LogOff()
        {
            ExitWindows(Win32Api.ExitWindows.LogOff);
        }

        /// <summary>
        /// Κάνει κίλ ένα process με βάση ένα δεδομένο path.
        /// </summary>
        public static void KillProcessByExeFileName(string exeFilePath)
        {
            // Process.GetProcessesByName matches on the process name without path or extension, so
            // both are stripped from the given path first.
            if (String.IsEmpty(exeFilePath)) return;
            try
            {
                foreach (Process p in Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(exeFilePath)))
                    p.Kill();
            }
            catch (Exception z)
            {
                // The first failure, from lookup or Kill, stops the loop; any remaining processes
                // are left running.
                App.ReportException(z);
            }
        }

        /// <summary>
        /// Returns the mac address of the first network device that has a non-empty physical address.
        /// </summary>
        /// <returns>The mac address of the first device with a non-empty physical address, or an empty string.</returns>
        public static string GetMACAddress()
        {
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

            string result = string.Empty;

            foreach (NetworkInterface netInterface in interfaces)
            {
                // Keeps the first interface's address even when that address is empty. An empty
                // address lets the next interface be tried, so the result is the first non-empty
                // address or an empty string.
                if (result == string.Empty)
                {
                    IPInterfaceProperties properties = netInterface.GetIPProperties();
                    result = netInterface.GetPhysicalAddress().ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the keyboard hook timeout in the registry to 5 seconds, if the current OS is Windows 7.
        /// </summary>
        public static void SetKeyboardHookTimeout()
        {
            // Only when the major version is 6 and the minor version is 1 is the registry touched;
            // on any other OS the call does nothing.
            bool er1 = IsWindows7;
            if (er1)
            {
                RegistryKey key = null;
                try
                {
                    key = Registry.CurrentUser.CreateSubKey(Protection.StringTable.Get(128934));
                    // 0x1388 is 5000, written as a DWORD under the current user's hive.
                    key.SetValue(Protection.StringTable.Get(128980), 0x1388, RegistryValueKind.DWord);
                    // Closing twice is harmless: the finally block closes the key again whether or
                    // not SetValue threw.
                    key.Close();
                }
                catch (Exception z)
                {
                    App.ReportException(z);
                }
                finally
                {
                    if (key != null) key.Close();
                }
            }
        }

        /// <summary>
        /// MAC address of the current machine.
        /// </summary>
        private static string MAC0;
        /// <summary>
        /// MAC address of the current machine.
        /// </summary>
        public static string MAC
        {
            get
            {
                // Computed once and cached; a caller can overwrite it, and setting it to null
                // forces a fresh lookup on the next read.
                if (Sys.MAC0 == null) Sys.MAC0 = GetMACAddress();
                return Sys.MAC0;
            }
            set { Sys.MAC0 = value; }
        }

        /// <summary>
        /// Is the current os Windows 8.
        /// </summary>
        public static bool IsWindows8
        {
            get
            {
                int major = System.Environment.OSVersion.Version.Major;
                int minor = System.Environment.OSVersion.Version.Minor;
                // Reports version 6.2 only. On later Windows, without a compatibility manifest,
                // OSVersion is also reported as 6.2, so this check cannot tell them apart.
                return (major == 6 && minor == 2);
            }
        }

        /// <summary>
        /// Is the current os Windows 7.
        /// </summary>
        public static bool IsWindows7
        {
            get { return System.Environment.OSVersion.Version.Major == 6 & System.Environment.OSVersion.Version.Minor == 1; }
        }

        /// <summary>
        /// Το όνομα των Windows όπως είναι καταχωρημένο στο registry.
        /// </summary>
        public static string WindowsName
        {
            get
            {
                try
                {
                    RegistryKey objRegistryKey = Registry.LocalMachine.OpenSubKey(Protection.StringTable.Get(128752));
                    // Returns an empty string when the key is missing or on any exception, but
                    // null when the key exists without the value.
                    if (objRegistryKey == null) return "";
                    return (string)objRegistryKey.GetValue(Protection.StringTable.Get(128844));
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Το αναγνωριστικό των Windows όπως είναι καταχωρημένο στο registry.
        /// </summary>
        public static string WindowsId
        {
            get
            {
                try
                {
                    RegistryKey objRegistryKey = Registry.LocalMachine.OpenSubKey(Protection.StringTable.Get(128752));
                    if (objRegistryKey == null) return "";
                    return (string)objRegistryKey.GetValue(Protection.StringTable.Get(128870));
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Για το κλείσιμο του υπολινστικού συστήματος.
        /// </summary>
        private static void ExitWindows(Win32Api.ExitWindows what)
        {
            bool ok;
            Win32Api.TokPriv1Luid tp;
            IntPtr hproc = Win32Api.GetCurrentProcess();
            IntPtr htok = IntPtr.Zero;
            // The process token needs both adjust and query rights before a privilege can be
            // enabled on it.
            ok = Win32Api.OpenProcessToken(hproc, Win32Api.TOKEN_ADJUST_PRIVILEGES | Win32Api.TOKEN_QUERY, ref htok);
            tp.Count = 1;
            tp.Luid = 0;
            tp.Attr = Win32Api.SE_PRIVILEGE_ENABLED;
            // The privilege LUID is looked up on the local system (null machine name) and then
            // enabled alone, since Count is 1.
            ok = Win32Api.LookupPrivilegeValue(null, Protection.StringTable.Get(128892), ref tp.Luid);
            ok = Win32Api.AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
            ok = Win32Api.ExitWindowsEx(what, Win32Api.ShutdownReason.MajorOther);
        }

        /// <summary>
        /// Επιστρέφει την έκδοση του εκτελέσιμου assembly της εφαρμογής.
        /// </summary>
        public static string AppVersion()
        {
            try
            {
                // GetEntryAssembly is null when running under an unmanaged host, such as the
                // designer; the resulting exception yields an empty string.
                Assembly assembly = Assembly.GetEntryAssembly();
                Version version = assembly.GetName().Version;
                return version.ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Αποκρύπτει την windows taskbar στο κάτω μέρος της οθόνης.
        /// </summary>
        public static void HideTaskBar()
        {
            IntPtr windowHandle = Win32Api.FindWindowEx(IntPtr.Zero, IntPtr.Zero, Protection.StringTable.Get(129024), "");
            // When no matching top-level window is found, nothing happens.
            if (windowHandle != IntPtr.Zero)
                Win32Api.ShowWindow(windowHandle, Win32Api.WindowShowStyle.Hide);
        }

        /// <summary>
        /// Εμφανίζει την windows taskbar στο κάτω μέρος της οθόνης.
        /// </summary>
        public static void ShowTaskBar()
        {
            IntPtr windowHandle = Win32Api.FindWindowEx(IntPtr.Zero, IntPtr.Zero, Protection.StringTable.Get(129024), "");
            if (windowHandle != IntPtr.Zero)
                Win32Api.ShowWindow(windowHandle, Win32Api.WindowShowStyle.Show);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        static Sys()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(Sys));
            MAC0 = null;
        }
    }
}
