/*
 * Holds process-wide credential and password strings, plus the column names of the kiosk table.
 * The string fields are plain static fields that the static constructor fills, and the runtime
 * runs that constructor once before the class is first used, so any reader sees them already
 * assigned. They are not readonly, so other code can still overwrite them for the whole process.
 * The column names are const, so their values are copied into the calling code at compile time.
 */
using System.Xml.Serialization;

namespace LorroTra
{
    public static class WebConfigConst
    {
        public static string SUPER_ADMIN_PSW_HASH;
        public static string SUPER_ADMIN_USER_NAME;
        public static string SUPER_ADMIN_PASSWORD;
        public static string SUPER_ADMIN_WEBCONFIG_ENCODE_DECODE_PASSWORD;

        public static string CLIENT_PSW_HASH;
        public static string CLIENT_USER_NAME;
        public static string CLIENT_PASSWORD;
        public static string CLIENT_WEBCONFIG_ENCODE_DECODE_PASSWORD;

        public static string WEB_RESULT_PASSWORD;
        public static string WEB_PARAM_PASSWORD;
        public static string WEB_SETTINGS_PASSWORD;
        public static string WEB_FTP_PASSWORD; 
        public static string WEB_SERVER_SETTINGS_PASSWORD; 

        // Column names of the kiosk table the service returns (the kiosk grid binds the same names).
        public const string COL_KIOSK_ID = "KioskID";
        public const string COL_KIOSK_NAME = "KioskName";
        public const string COL_KIOSK_SERIAL = "KioskSerial";
        public const string COL_KIOSK_INFO = "KioskInfo";
        public const string COL_KIOSK_CITY = "KioskCity";
        public const string COL_KIOSK_STREET = "KioskStreet";
        public const string COL_KIOSK_COUNTRY = "KioskCountry";

        /// <summary>
        /// Runs once per application domain, before the first access to any static field, so every
        /// assignment below is in place before a caller reads it.
        /// </summary>
        static WebConfigConst()
        {
            SUPER_ADMIN_PSW_HASH = "<SUPER_ADMIN_PSW_HASH>";
            SUPER_ADMIN_USER_NAME = "<SUPER_ADMIN_USER_NAME>";
            SUPER_ADMIN_PASSWORD = "<SUPER_ADMIN_PASSWORD>";
            SUPER_ADMIN_WEBCONFIG_ENCODE_DECODE_PASSWORD = "<SUPER_ADMIN_WEBCONFIG_ENCODE_DECODE_PASSWORD>";

            CLIENT_PSW_HASH = "<CLIENT_PSW_HASH>";
            CLIENT_USER_NAME = "<CLIENT_USER_NAME>";
            CLIENT_PASSWORD = "<CLIENT_PASSWORD>";
            CLIENT_WEBCONFIG_ENCODE_DECODE_PASSWORD = "<CLIENT_WEBCONFIG_ENCODE_DECODE_PASSWORD>";

            WEB_RESULT_PASSWORD = "<WEB_RESULT_PASSWORD>";
            WEB_PARAM_PASSWORD = "<WEB_PARAM_PASSWORD>";
            WEB_SETTINGS_PASSWORD = "<WEB_SETTINGS_PASSWORD>";
            WEB_FTP_PASSWORD = "<WEB_FTP_PASSWORD>"; 
            WEB_SERVER_SETTINGS_PASSWORD = "<WEB_SERVER_SETTINGS_PASSWORD>";
        }
    }
}
