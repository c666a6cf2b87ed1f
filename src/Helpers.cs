/*
 * Provides two one-way WPF value converters, storage of the login settings and a small
 * hour/counter record. AppLogin stores a one-character login-required flag followed by the
 * password, passed through X.String.Encrypt. The result goes either into a file under the local
 * application data folder or into a value under a current-user registry key. LoginFromFile and
 * LoginFromRegistry read those settings and, when reading fails, write C.App.DefaultLoginPassword
 * with the flag on and read again. They then either succeed directly or hand the stored password
 * to LoginDialog.Login. The four read and write methods report exceptions raised in their try
 * blocks through App.ReportException and return false.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using System.IO;
using System.Windows.Media.Imaging;
using LorroTra;
using System.Windows.Controls.Primitives;
using System.Windows.Data;


namespace LorroTra
{
    /// <summary>
    /// Konverter pro negaci logické hodnoty
    /// </summary>
    public class NegativeBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value maps to false; any non-null value that is not a bool makes the cast
            // throw.
            if (value == null) return false;

            return !(bool)value;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only source-to-target conversion is supported, so bindings using this converter must
            // be one-way.
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// Konverter pro převedení typu modulu na příslušnou bitmapu
    /// </summary>
    public class ModuleTypeToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null module type yields no image rather than a cast exception.
            if (value == null) return null;

            // Each call creates a new BitmapImage from a relative URI; a ModuleType value without
            // a case here falls through to null.
            switch ((ModuleType)value)
            {
                case ModuleType.SendMail:
                    return new BitmapImage(new Uri("/images/module_icon_sendmail.png", UriKind.Relative));
                case ModuleType.WebExplorer:
                    return new BitmapImage(new Uri("/images/module_icon_webexplorer.png", UriKind.Relative));
                case ModuleType.DocViewer:
                    return new BitmapImage(new Uri("/images/module_icon_docviewer.png", UriKind.Relative));
                case ModuleType.GridMenu:
                    return new BitmapImage(new Uri("/images/module_icon_gridmenu.png", UriKind.Relative));
                case ModuleType.JobOffers:
                    return new BitmapImage(new Uri("/images/module_icon_joboffers.png", UriKind.Relative));
                case ModuleType.List:
                    return new BitmapImage(new Uri("/images/module_icon_list.png", UriKind.Relative));
                case ModuleType.Menu:
                    return new BitmapImage(new Uri("/images/module_icon_TalvaZo.png", UriKind.Relative));
                case ModuleType.PhotoGallery:
                    return new BitmapImage(new Uri("/images/module_icon_photogallery.png", UriKind.Relative));
                case ModuleType.PostCards:
                    return new BitmapImage(new Uri("/images/module_icon_postcards.png", UriKind.Relative));
                case ModuleType.ReadMail:
                    return new BitmapImage(new Uri("/images/module_icon_readmail.png", UriKind.Relative));
                case ModuleType.VideoPlayer:
                    return new BitmapImage(new Uri("/images/module_icon_videoplayer.png", UriKind.Relative));
                case ModuleType.WebPage:
                    return new BitmapImage(new Uri("/images/module_icon_webpage.png", UriKind.Relative));
                case ModuleType.SendJobOffer:
                    return new BitmapImage(new Uri("/images/module_icon_sendjoboffer.png", UriKind.Relative));
                case ModuleType.FSVideoPlayer:
                    return new BitmapImage(new Uri("/images/module_icon_fsvideoplayer.png", UriKind.Relative));
            }

            return null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// Zjištění informací o přihlášení / odhlášení
    /// </summary>
    public static class AppLogin
    {
        private static string _loginFilePath;

        /// <summary>
        /// Built on first read from LocalApplicationData, C.Folders.Login, App.GUID and
        /// C.App.LoginFileName, then cached for the rest of the process.
        /// </summary>
        public static string LoginFilePath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_loginFilePath))
                {
                    _loginFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), C.Folders.Login, App.GUID, C.App.LoginFileName);
                }
                return _loginFilePath;
            }
        }

        /// <summary>
        /// Zjištění informací o přihlašování ze souboru
        /// </summary>
        /// <param name="password">Ověřovací heslo</param>
        /// <param name="loginRequired">true pokud je potřeba ověření heslem</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ReadLoginParamsFromFile(ref string password, ref bool loginRequired)
        {
            // When X.IO.FileExists reports false, this returns false without touching either ref
            // argument.
            if (!X.IO.FileExists(LoginFilePath)) return false;

            try
            {
                // The first character is the flag: '1' means login required and any other
                // character means not. The rest is the password; e.g. "1abc" gives true and "abc",
                // while "0" alone sets false and leaves password as passed in.
                string res = X.String.Decrypt(File.ReadAllText(LoginFilePath), C.A1.Login);
                // An empty decoded string counts as a failed read and leaves both arguments
                // unchanged.
                if (res.Length > 0)
                    loginRequired = res[0] == '1' ? true : false;
                else
                    return false;

                if (res.Length > 1)
                    password = res.Substring(1);

                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Zapíše informace o přihlašování do souboru
        /// </summary>
        /// <param name="password">Ověřovací heslo</param>
        /// <param name="loginRequired">true pokud je potřeba ověření heslem</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteLoginParamsToFile(string password, bool loginRequired)
        {
            if (string.IsNullOrWhiteSpace(LoginFilePath)) return false;

            try
            {
                // Produces the layout the read methods expect: loginRequired true and password "
                // abc " give "1abc" before encoding, because Trim drops surrounding spaces. A null
                // password makes Trim throw, which the catch turns into false.
                string conf = (loginRequired ? @"1" : @"0") + password.Trim();
                string res = X.String.Encrypt(conf, C.A1.Login);
                string dir = Path.GetDirectoryName(LoginFilePath);
                // The folder is created first because File.WriteAllText does not create missing
                // directories.
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                // Replaces any earlier file content entirely.
                File.WriteAllText(LoginFilePath, res);
                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Ověření hesla podle údajů uložených v souboru
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoginFromFile(out bool user_cancel)
        {
            // writeDefaultValue records whether the default password had to be written and is
            // passed on to LoginDialog.Login.
            string password = "";
            bool loginRequired = true;
            bool writeDefaultValue = false;
            user_cancel = false;

            // With no file, the defaults are written first, so the following read normally
            // succeeds.
            if (!X.IO.FileExists(LoginFilePath))
            {
                writeDefaultValue = true;
                if (!WriteLoginParamsToFile(C.App.DefaultLoginPassword, true)) return false;
            }

            // A file that exists but cannot be read or decoded, or is empty after decoding, is
            // overwritten with the defaults.
            if (!ReadLoginParamsFromFile(ref password, ref loginRequired))
            {
                writeDefaultValue = true;
                if (!WriteLoginParamsToFile(C.App.DefaultLoginPassword, true)) return false;
            }

            // This final read supplies the values actually used; if it fails even after defaults
            // were written, login fails.
            if (!ReadLoginParamsFromFile(ref password, ref loginRequired)) return false;
            // When the stored flag says no login is required, access is granted without any
            // dialog.
            if (!loginRequired) return true;

            // user_cancel is set only by the dialog; every earlier return leaves it false.
            return LoginDialog.Login(password, writeDefaultValue, out user_cancel);
        }

        /// <summary>
        /// Zjištění informací o přihlašování z registrů
        /// </summary>
        /// <param name="password">Ověřovací heslo</param>
        /// <param name="loginRequired">true pokud je potřeba ověření heslem</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ReadLoginParamsFromRegistry(ref string password, ref bool loginRequired)
        {
            Microsoft.Win32.RegistryKey loginKey = null;
            try
            {
                // If the subkey does not exist, OpenSubKey returns null and the next line throws.
                // A missing key therefore ends in the catch block and returns false, which
                // LoginFromRegistry treats as a reason to write defaults.
                loginKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(App.LoginRegistryKey);
                object value = loginKey.GetValue(C.Registry.Value_Login_Params);
                // Uses the same layout as the file, with first character '1' for login required
                // and the rest as the password. Unlike the file variant, the ref arguments are
                // assigned only after the whole value has been parsed.
                string res = X.String.Decrypt((string)value, C.A1.Login);
                bool login = false;
                if (res.Length > 0)
                    login = res[0] == '1' ? true : false;
                else
                    return false;

                string pass = "";

                if (res.Length >= 1)
                    pass = res.Substring(1);
                else
                    return false;

                password = pass;
                loginRequired = login;
                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
            finally
            {
                // The key is closed on every path, including early returns and exceptions.
                if (loginKey != null)
                {
                    loginKey.Close();
                }
            }
        }

        /// <summary>
        /// Zapíše informace o přihlašování do registrů
        /// </summary>
        /// <param name="password">Ověřovací heslo</param>
        /// <param name="loginRequired">true pokud je potřeba ověření heslem</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteLoginParamsToRegistry(string password, bool loginRequired)
        {
            Microsoft.Win32.RegistryKey loginKey = null;
            try
            {
                // Uses the same encoded layout as WriteLoginParamsToFile. CreateSubKey opens the
                // key if it exists or creates it otherwise, so the value is written or replaced
                // either way.
                string conf = (loginRequired ? @"1" : @"0") + password.Trim();
                string value = X.String.Encrypt(conf, C.A1.Login);
                loginKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(App.LoginRegistryKey);
                loginKey.SetValue(C.Registry.Value_Login_Params, value);
                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
            finally
            {
                if (loginKey != null)
                {
                    loginKey.Close();
                }
            }
        }

        /// <summary>
        /// Ověření hesla podle údajů uložených v registrech
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoginFromRegistry()
        {
            string password = "";
            bool loginRequired = true;
            bool passwordDefaultSet = false;
            // Unlike LoginFromFile, a successful first read is used as is; only a failed read
            // leads to writing the defaults and reading once more.
            bool res = ReadLoginParamsFromRegistry(ref password, ref loginRequired);

            if (!res)
            {
                passwordDefaultSet = true;
                res = WriteLoginParamsToRegistry(C.App.DefaultLoginPassword, true);
                if (!res) return false;
                res = ReadLoginParamsFromRegistry(ref password, ref loginRequired);
                if (!res) return false;
            }

            if (!loginRequired) return true;

            // The dialog's cancel flag is discarded here, so callers only see whether login
            // succeeded.
            bool user_cancel = false;
            return LoginDialog.Login(password, passwordDefaultSet, out user_cancel);
        }
    }

    /// <summary>
    /// Počet kliknutí za hodinu
    /// </summary>
    public class HourClickCounter
    {
        /// <summary>
        /// Backing fields for the properties below. No validation or range check is applied, so
        /// either one accepts any int.
        /// </summary>
        int _hour;
        int _counter;

        public int Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
            }
        }

        public int Counter
        {
            get
            {
                return _counter;
            }
            set
            {
                _counter = value;
            }
        }
    }
}
