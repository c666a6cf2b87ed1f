/*
 * Holds per-user settings: two keyboard window positions, a config language and web config
 * settings. It saves them to and loads them from a subkey of HKEY_CURRENT_USER. Write and Read
 * each open the key, move all four values through typed helper methods on RegistryKey, and report
 * success as a bool. Any exception is written to the debug output, not thrown.
 */
using System;
using System.Text;
using System.Windows;
using System.Diagnostics;
using System.Net.Sockets;

using Microsoft.Win32;

using LorroTra.X;

namespace LorroTra
{
    public class UserSettings
    {
        public UserSettings() 
        {
            _keyboardLocation = new Point(0,0);
            _keyboardDropBoxLocation = new Point(0, 0);

            _configLanguage = C.App.DefaultConfigLang;

            _webConfig = null;
        }

        public Point KeyboardLocation { get { return _keyboardLocation; } set { _keyboardLocation = value; } }

        public Point KeyboardDropBoxLocation { get { return _keyboardDropBoxLocation; } set { _keyboardDropBoxLocation = value; } }

        public Lang ConfigLanguage { get { return _configLanguage; } set { _configLanguage = value; } }

        /// <summary>
        /// The getter creates a settings object on first use, so readers, including Write, never
        /// see null even after null is assigned.
        /// </summary>
        public WebConfigSettings WebConfig { get { if(_webConfig == null) _webConfig = new WebConfigSettings(); return _webConfig; } set { _webConfig = value; } }

        public bool Write()
        {
            RegistryKey key = null;
            try
            {
                // CreateSubKey opens the key for writing, creating it if it is absent.
                key = Registry.CurrentUser.CreateSubKey(App.RegistryAppKey);
                if (key == null) return false;

                key.SetPoint(C.Registry.Value_KeyboardLocation, KeyboardLocation);
                key.SetPoint(C.Registry.Value_KeyboardDropBoxLocation, KeyboardDropBoxLocation);
                key.SetEnum<Lang>(C.Registry.Value_Config_Language, ConfigLanguage);
                // The web settings are stored as a single string produced by
                // Json.SecureSerializeToString, with C.A1.WebConfigSettings as its second
                // argument.
                key.SetString(C.Registry.Value_WebConfigSettings, Json.SecureSerializeToString(WebConfig, C.A1.WebConfigSettings));

                // True only when all four values were written; an exception partway through
                // returns false, but values already written stay in the registry.
                return true;


            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                // Runs on every path, including the early return false, where key is null and
                // nothing is closed.
                if (key != null)
                {
                    key.Close();
                    key.Dispose();
                }
            }
        }

        public bool Read()
        {
            RegistryKey key = null;
            try
            {
                // Opened read-only; when the key does not exist, false is returned and the current
                // values, such as the constructor defaults, stay as they are.
                key = Registry.CurrentUser.OpenSubKey(App.RegistryAppKey, false);
                if (key == null) return false;

                // default(Point) is (0,0), the same value the constructor uses.
                KeyboardLocation = key.GetPoint(C.Registry.Value_KeyboardLocation, default(Point));
                KeyboardDropBoxLocation = key.GetPoint(C.Registry.Value_KeyboardDropBoxLocation, default(Point));
                ConfigLanguage = key.GetEnum<Lang>(C.Registry.Value_Config_Language, C.App.DefaultConfigLang);

                // The same second argument as in Write is passed, so reading back must match how
                // the string was written.
                WebConfig = Json.SecureDeserializeFromString<WebConfigSettings>(
                    key.GetString(C.Registry.Value_WebConfigSettings, null),
                    C.A1.WebConfigSettings);

                return true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                    key.Dispose();
                }
            }
        }

        Point _keyboardLocation;
        Point _keyboardDropBoxLocation;
        Lang _configLanguage;
        WebConfigSettings _webConfig;
    }
}
