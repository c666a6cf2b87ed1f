/*
 * Extension methods that read a RegistryKey value as a typed result with a fallback default, and
 * write a few types back. Every Get method passes the key, the value name and the default straight
 * to the matching Conv method, so parsing and missing-value handling happen there. The three Set
 * methods store text through RegistryKey.SetValue. They turn any exception into a false return
 * instead of letting it propagate.
 */
using System;
using System.Windows;
using System.Windows.Media;


namespace LorroTra
{
    public static class RegistryKeyExtensions
    {
        /// <summary>
        /// The string and numeric getters have optional defaults (null, 0, false, 0.0). The struct
        /// and object getters require the caller to supply one.
        /// </summary>
        public static string GetString(this Microsoft.Win32.RegistryKey regKey, string valueName, string defaultValue = null)
        {
            return Conv.ToString(regKey, valueName, defaultValue);
        }
        public static int GetInt(this Microsoft.Win32.RegistryKey regKey, string valueName, int defaultValue = 0)
        {
            return Conv.ToInt(regKey, valueName, defaultValue);
        }
        public static bool GetBool(this Microsoft.Win32.RegistryKey regKey, string valueName, bool defaultValue = false)
        {
            return Conv.ToBool(regKey, valueName, defaultValue);
        }
        public static System.Single GetFloat(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Single defaultValue = 0.0f)
        {
            return Conv.ToFloat(regKey, valueName, defaultValue);
        }
        public static System.Double GetDouble(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Double defaultValue = 0.0d)
        {
            return Conv.ToDouble(regKey, valueName, defaultValue);
        }
        /// <summary>
        /// T has no constraint, so the compiler does not limit it to enum types; the caller's
        /// default is passed on unchanged.
        /// </summary>
        public static T GetEnum<T>(this Microsoft.Win32.RegistryKey regKey, string valueName, T defaultValue)
        {
            return Conv.ToEnum<T>(regKey, valueName, defaultValue);
        }

        public static System.Windows.Media.Color GetColor(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.Media.Color defaultValue)
        {
            return Conv.ToColor(regKey, valueName, defaultValue);
        }
        public static System.Windows.Size GetSize(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.Size defaultValue)
        {
            return Conv.ToSize(regKey, valueName, defaultValue);
        }
        public static System.Windows.Point GetPoint(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.Point defaultValue)
        {
            return Conv.ToPoint(regKey, valueName, defaultValue);
        }
        public static System.Windows.Rect GetRect(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.Rect defaultValue)
        {
            return Conv.ToRect(regKey, valueName, defaultValue);
        }
        /// <summary>
        /// The default is Double.NaN, which WPF layout treats as an automatic length. GetDouble, by
        /// contrast, defaults to 0.
        /// </summary>
        public static double GetLength(this Microsoft.Win32.RegistryKey regKey, string valueName, double defaultValue = Double.NaN)
        {
            return Conv.ToLength(regKey, valueName, defaultValue);
        }
        public static Thickness GetThickness(this Microsoft.Win32.RegistryKey regKey, string valueName, Thickness defaultValue)
        {
            return Conv.ToThickness(regKey, valueName, defaultValue);
        }
        public static System.Windows.Media.FontFamily GetFontFamily(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.Media.FontFamily defaultValue)
        {
            return Conv.ToFontFamily(regKey, valueName, defaultValue);
        }
        public static System.Windows.FontWeight GetFontWeight(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.FontWeight defaultValue)
        {
            return Conv.ToFontWeight(regKey, valueName, defaultValue);
        }
        public static System.Windows.FontStyle GetFontStyle(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.FontStyle defaultValue)
        {
            return Conv.ToFontStyle(regKey, valueName, defaultValue);
        }
        public static System.Windows.FontStretch GetFontStretch(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.FontStretch defaultValue)
        {
            return Conv.ToFontStretch(regKey, valueName, defaultValue);
        }

        public static System.Windows.CornerRadius GetCornerRadius(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.CornerRadius defaultValue)
        {
            return Conv.ToCornerRadius(regKey, valueName, defaultValue);
        }
        public static System.TimeSpan GetTimeSpan(this Microsoft.Win32.RegistryKey regKey, string valueName, System.TimeSpan defaultValue)
        {
            return Conv.ToTimeSpan(regKey, valueName, defaultValue);
        }
        public static System.DateTime GetDateTime(this Microsoft.Win32.RegistryKey regKey, string valueName, System.DateTime defaultValue)
        {
            return Conv.ToDateTime(regKey, valueName, defaultValue);
        }

        /// <summary>
        /// These three getters return System.Drawing and Windows Forms types instead of WPF ones.
        /// </summary>
        public static System.Drawing.Color GetGDIPColor(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Drawing.Color defaultValue)
        {
            return Conv.ToGDIPColor(regKey, valueName, defaultValue);
        }
        public static System.Drawing.Font GetGDIPFont(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Drawing.Font defaultValue)
        {
            return Conv.ToGDIPFont(regKey, valueName, defaultValue);
        }
        public static System.Windows.Forms.Padding GetPadding(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.Forms.Padding defaultValue)
        {
            return Conv.ToPadding(regKey, valueName, defaultValue);
        }


        /// <summary>
        /// A Point is saved as its ToString text, so reading it back depends on GetPoint accepting
        /// that same text format.
        /// </summary>
        public static bool SetPoint(this Microsoft.Win32.RegistryKey regKey, string valueName, System.Windows.Point value)
        {
            // The bare catch also covers a key opened read-only, a null key and any other failure
            // of SetValue. All of them give false, so callers must check the result to know
            // whether anything was written.
            try
            {
                regKey.SetValue(valueName, value.ToString());
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool SetEnum<T>(this Microsoft.Win32.RegistryKey regKey, string valueName, T value)
        {
            try
            {
                // The enum is written in the text form produced by Conv.ToString<T>, so GetEnum
                // must be able to parse that text for a value to read back correctly.
                regKey.SetValue(valueName, Conv.ToString<T>(value));
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool SetString(this Microsoft.Win32.RegistryKey regKey, string valueName, string value)
        {
            try
            {
                // A null string is stored as an empty string because RegistryKey.SetValue throws
                // on a null value. The stored value therefore exists, even though it is empty.
                regKey.SetValue(valueName, value == null ? "" : value);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
