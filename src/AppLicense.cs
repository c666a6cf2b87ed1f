/*
 * Holds licence data as a string-to-string map and exposes it as typed properties, converting each
 * stored string on every read and writing strings back on set. Licence-state values (licensed
 * flag, evaluation and lock settings) are read-only, while purchase and customer fields can also
 * be written. Derived members such as IsValidLicense, CanRun, UserName and SerialNumber combine
 * these values with App settings. The same map is either loaded through Init or filled by setters
 * and then copied entry by entry into a LicenseGenerator to write a licence file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;

namespace LorroTra
{
    public class AppLicense
    {
        public Dictionary<string, string> Values
        {
            // Lazily creates an empty map, so reads never see null even after the setter stores
            // null; the next read then replaces it with a fresh empty map.
            get
            {
                if (_license == null) _license = new Dictionary<string, string>();
                return _license;
            }
            set { _license = value; }
        }

        /// <summary>
        /// Each property reads the key named in ReactorParams and falls back to its default when
        /// the key is absent, so a missing map entry reads as unlicensed, locks disabled and zero
        /// counts.
        /// </summary>
        public bool LIC_Licensed { get { return _Get(ReactorParams.Licensed, false); } }
        public bool LIC_Evaluation_Lock_Enabled { get { return _Get(ReactorParams.Evaluation_Lock_Enabled, false); } }
        /// <summary>
        /// The enum default selects the generic _Get, which parses the stored text with
        /// Conv.ToEnum.
        /// </summary>
        public EvaluationType LIC_Evaluation_Type { get { return _Get(ReactorParams.Evaluation_Type, EvaluationType.Trial_Days); } }
        public int LIC_Evaluation_Time { get { return _Get(ReactorParams.Evaluation_Time, 0); } }
        public int LIC_Evaluation_Time_Current { get { return _Get(ReactorParams.Evaluation_Time_Current, 0); } }
        public bool LIC_Expiration_Date_Lock_Enable { get { return _Get(ReactorParams.Expiration_Date_Lock_Enable, false); } }
        public DateTime LIC_Expiration_Date { get { return _Get(ReactorParams.Expiration_Date, DateTime.MinValue); } }
        public bool LIC_Number_Of_Uses_Lock_Enable { get { return _Get(ReactorParams.Number_Of_Uses_Lock_Enable, false); } }
        public int LIC_Number_Of_Uses { get { return _Get(ReactorParams.Number_Of_Uses, 0); } }
        public int LIC_Number_Of_Uses_Current { get { return _Get(ReactorParams.Number_Of_Uses_Current, 0); } }
        public bool LIC_Number_Of_Instances_Lock_Enable { get { return _Get(ReactorParams.Number_Of_Instances_Lock_Enable, false); } }
        public int LIC_Number_Of_Instances { get { return _Get(ReactorParams.Number_Of_Instances, 0); } }

        /// <summary>
        /// Numeric setters store value.ToString(), and the matching getter converts that text back;
        /// -1 marks a missing entry.
        /// </summary>
        public int ShareIt_PurchaseId { get { return _Get(ReactorParams.ShareIt_PurchaseId, -1); } set { Values[ReactorParams.ShareIt_PurchaseId] = value.ToString(); } }
        public int ShareIt_RunningNo { get { return _Get(ReactorParams.ShareIt_RunningNo, -1); } set { Values[ReactorParams.ShareIt_RunningNo] = value.ToString(); } }
        public DateTime ShareIt_PurchaseDate
        {
            get
            {
                // Stored as day/month/year with '/' and no padding, so day 7 of month 4 is written
                // as "7/4/" followed by the year, and items[0] is the day and items[2] the year.
                // Missing keys, any count of parts other than three, or unparsable or out-of-range
                // numbers all yield DateTime.MinValue.
                var d = DateTime.MinValue;
                if (Values.ContainsKey(ReactorParams.ShareIt_PurchaseDate))
                {
                    var val = Values[ReactorParams.ShareIt_PurchaseDate];
                    var items = val.Split('/');
                    if (items.Length == 3)
                    {
                        try { d = new DateTime(int.Parse(items[2]), int.Parse(items[1]), int.Parse(items[0])); }
                        catch { d = DateTime.MinValue; }
                    }
                }
                return d;
            }
            set { Values[ReactorParams.ShareIt_PurchaseDate] = string.Format("{0}/{1}/{2}", value.Day, value.Month, value.Year); }
        }
        /// <summary>
        /// A missing product id reads as -999, which the validity checks compare against
        /// App.GetShareItProductId.
        /// </summary>
        public int ShareIt_ProductId { get { return _Get(ReactorParams.ShareIt_ProductId, -999); } set { Values[ReactorParams.ShareIt_ProductId] = value.ToString(); } }
        public int ShareIt_Quantity { get { return _Get(ReactorParams.ShareIt_Quantity, -1); } set { Values[ReactorParams.ShareIt_Quantity] = value.ToString(); } }
        public string ShareIt_RegName { get { return _Get(ReactorParams.ShareIt_RegName, ""); } set { Values[ReactorParams.ShareIt_RegName] = value; } }
        public string ShareIt_Additional1 { get { return _Get(ReactorParams.ShareIt_Additional1, ""); } set { Values[ReactorParams.ShareIt_Additional1] = value; } }
        public string ShareIt_Additional2 { get { return _Get(ReactorParams.ShareIt_Additional2, ""); } set { Values[ReactorParams.ShareIt_Additional2] = value; } }
        public string ShareIt_Reseller { get { return _Get(ReactorParams.ShareIt_Reseller, ""); } set { Values[ReactorParams.ShareIt_Reseller] = value; } }
        public string ShareIt_LastName { get { return _Get(ReactorParams.ShareIt_LastName, ""); } set { Values[ReactorParams.ShareIt_LastName] = value; } }
        public string ShareIt_FirstName { get { return _Get(ReactorParams.ShareIt_FirstName, ""); } set { Values[ReactorParams.ShareIt_FirstName] = value; } }
        public string ShareIt_Company { get { return _Get(ReactorParams.ShareIt_Company, ""); } set { Values[ReactorParams.ShareIt_Company] = value; } }
        public string ShareIt_Email { get { return _Get(ReactorParams.ShareIt_Email, ""); } set { Values[ReactorParams.ShareIt_Email] = value; } }
        public string ShareIt_Phone { get { return _Get(ReactorParams.ShareIt_Phone, ""); } set { Values[ReactorParams.ShareIt_Phone] = value; } }
        public string ShareIt_Fax { get { return _Get(ReactorParams.ShareIt_Fax, ""); } set { Values[ReactorParams.ShareIt_Fax] = value; } }
        public string ShareIt_Street { get { return _Get(ReactorParams.ShareIt_Street, ""); } set { Values[ReactorParams.ShareIt_Street] = value; } }
        public string ShareIt_City { get { return _Get(ReactorParams.ShareIt_City, ""); } set { Values[ReactorParams.ShareIt_City] = value; } }
        public string ShareIt_Zip { get { return _Get(ReactorParams.ShareIt_Zip, ""); } set { Values[ReactorParams.ShareIt_Zip] = value; } }
        public string ShareIt_State { get { return _Get(ReactorParams.ShareIt_State, ""); } set { Values[ReactorParams.ShareIt_State] = value; } }
        public string ShareIt_Country { get { return _Get(ReactorParams.ShareIt_Country, ""); } set { Values[ReactorParams.ShareIt_Country] = value; } }
        public string ShareIt_Encoding { get { return _Get(ReactorParams.ShareIt_Encoding, ""); } set { Values[ReactorParams.ShareIt_Encoding] = value; } }
        public int ShareIt_Language { get { return _Get(ReactorParams.ShareIt_Language, 1); } set { Values[ReactorParams.ShareIt_Language] = value.ToString(); } }
        public DateTime ShareIt_SubscriptionDate
        {
            get
            {
                // Unlike the purchase date, this is stored year-month-day, and reading accepts '/'
                // or '-' as the separator; "2024-1-31" splits into 2024, 1 and 31.
                var d = DateTime.MinValue;
                if (Values.ContainsKey(ReactorParams.ShareIt_SubscriptionDate))
                {
                    var val = Values[ReactorParams.ShareIt_SubscriptionDate];
                    var items = val.Split('/', '-');
                    if (items.Length == 3)
                    {
                        try { d = new DateTime(int.Parse(items[0]), int.Parse(items[1]), int.Parse(items[2])); }
                        catch { d = DateTime.MinValue; }
                    }
                }
                return d;
            }
            set { Values[ReactorParams.ShareIt_SubscriptionDate] = string.Format("{0}-{1}-{2}", value.Year, value.Month, value.Day); }
        }
        public DateTime ShareIt_StartDate
        {
            get
            {
                var d = DateTime.MinValue;
                if (Values.ContainsKey(ReactorParams.ShareIt_StartDate))
                {
                    var val = Values[ReactorParams.ShareIt_StartDate];
                    var items = val.Split('/', '-');
                    if (items.Length == 3)
                    {
                        try { d = new DateTime(int.Parse(items[0]), int.Parse(items[1]), int.Parse(items[2])); }
                        catch { d = DateTime.MinValue; }
                    }
                }
                return d;
            }
            set { Values[ReactorParams.ShareIt_StartDate] = string.Format("{0}-{1}-{2}", value.Year, value.Month, value.Day); }
        }
        public DateTime ShareIt_ExpiryDate
        {
            get
            {
                var d = DateTime.MinValue;
                if (Values.ContainsKey(ReactorParams.ShareIt_ExpiryDate))
                {
                    var val = Values[ReactorParams.ShareIt_ExpiryDate];
                    var items = val.Split('/', '-');
                    if (items.Length == 3)
                    {
                        try { d = new DateTime(int.Parse(items[0]), int.Parse(items[1]), int.Parse(items[2])); }
                        catch { d = DateTime.MinValue; }
                    }
                }
                return d;
            }
            set { Values[ReactorParams.ShareIt_ExpiryDate] = string.Format("{0}-{1}-{2}", value.Year, value.Month, value.Day); }
        }
        public string ShareIt_PromotionCouponCode { get { return _Get(ReactorParams.ShareIt_PromotionCouponCode, ""); } set { Values[ReactorParams.ShareIt_PromotionCouponCode] = value; } }
        public string ShareIt_PromotionName { get { return _Get(ReactorParams.ShareIt_PromotionName, ""); } set { Values[ReactorParams.ShareIt_PromotionName] = value; } }
        public int Order { get { return _Get(ReactorParams.Order, 0); } set { Values[ReactorParams.Order] = value.ToString(); } }
        /// <summary>
        /// Without a valid licence the stored value is ignored and the limit is 5 in App develop
        /// mode and 1 otherwise, while the setter writes the entry regardless.
        /// </summary>
        public int MaxWebClients { get { if (IsValidLicense) return _Get(ReactorParams.WebMaxConnections, 0); else return App.IsDevelopMode ? 5 : 1; } set { Values[ReactorParams.WebMaxConnections] = value.ToString(); } }
        public string AppGroup { get { return _Get(ReactorParams.AppGroup, ""); } set { Values[ReactorParams.AppGroup] = value; } }

        public string UserName
        {
            get
            {
                // When licensed, an empty RegName falls back to "First Last" trimmed, which is an
                // empty string if both names are empty.
                if (!IsValidLicense) return C.App.NotLicensed;
                else if (string.IsNullOrEmpty(ShareIt_RegName)) return (ShareIt_FirstName + " " + ShareIt_LastName).Trim();
                else return ShareIt_RegName;
            }
        }

        public string SerialNumber
        {
            get
            {
                // App.Type's name must have at least three characters, or Substring throws.
                var appCode = App.Type.ToString().ToUpper().Substring(0, 3);
                var purId = IsValidLicense ? ShareIt_PurchaseId.ToString() : C.App.NotLicensed;
                var confCode = "";
                // confCode already ends in '-', so Lan mode gives a serial ending "-10-", and any
                // mode other than Lan or Web leaves a single trailing '-'.
                if (App.ConfigMode == ConfigMode.Lan) confCode = "10-";
                else if (App.ConfigMode == ConfigMode.Web) confCode = "20-";

                // With purchase id 1234, Order 2, quantity 1 and Lan mode the result is
                // "ABC-1234-yy-2-1-10-", where yy is the purchase year's last two digits; with no
                // purchase date that field is "01", because MinValue is year 1.
                return string.Format("{0}-{1}-{2}-{3}-{4}-{5}", appCode, purId, ShareIt_PurchaseDate.ToString("yy"), Order, ShareIt_Quantity, confCode);
            }
        }

        public bool IsValidLicense { get { return GetIsValidLicense(App.Type, App.ConfigMode); } }
        /// <summary>
        /// A missing purchase date makes this MinValue plus C.App.UpgradeMonths months.
        /// </summary>
        public DateTime EndUpgradeDateTime { get { return ShareIt_PurchaseDate.AddMonths(C.App.UpgradeMonths); } }
        public bool CanRun { get { return GetCanRun(App.Type); } }
        /// <summary>
        /// True only when the licensed flag is off and the evaluation lock is disabled.
        /// </summary>
        public bool IsDevelopMode { get { if (LIC_Licensed) return false; else return !LIC_Evaluation_Lock_Enabled; } }
        public bool IsValidLicenseFile { get { return LIC_Licensed; } }
        public bool IsValidProductName { get { return ShareIt_ProductId == App.GetShareItProductId(App.Type, App.ConfigMode); } }

        /// <summary>
        /// Requires all three in order: the licensed flag, a product id matching the given type and
        /// mode, and an upgrade window that ends after App.ReleaseDate.
        /// </summary>
        public bool GetIsValidLicense(AppType appType, ConfigMode configMode)
        {
            if (!IsValidLicenseFile) return false;
            else if (ShareIt_ProductId != App.GetShareItProductId(appType, configMode)) return false;
            else return EndUpgradeDateTime > App.ReleaseDate;
        }

        /// <summary>
        /// Reads the evaluation values from App.License and allows running while the current count
        /// is at most the limit, so with a limit of 30 a count of 30 runs and 31 does not; any
        /// other evaluation type returns false.
        /// </summary>
        public bool GetCanRun(AppType appType)
        {
            if (App.License.LIC_Evaluation_Type == EvaluationType.Trial_Days) return (App.License.LIC_Evaluation_Time_Current <= App.License.LIC_Evaluation_Time);
            else return false;
        }

        /// <summary>
        /// Backing map for Values; it stays null until Values is first read or assigned.
        /// </summary>
        Dictionary<string, string> _license = null;

        /// <summary>
        /// Base lookup used by every typed overload; the key is trimmed before lookup, and a blank
        /// key returns the default without touching the map. The overloads pass null as the default
        /// so they can tell a missing key apart from a stored value.
        /// </summary>
        string _Get(string key, string def = "")
        {
            if (string.IsNullOrWhiteSpace(key)) return def;
            else if (Values.ContainsKey(key.Trim())) return Values[key.Trim()];
            else return def;
        }

        /// <summary>
        /// A stored entry is handed to Conv.ToInt along with the default, while a missing one
        /// returns the default without conversion.
        /// </summary>
        int _Get(string key, int def = 0)
        {
            var s = _Get(key, null);
            if (s == null) return def;
            else return Conv.ToInt(s, def);
        }

        bool _Get(string key, bool def = false)
        {
            var s = _Get(key, null);
            if (s == null) return def;
            else return Conv.ToBool(s, def);
        }

        DateTime _Get(string key, DateTime def)
        {
            var s = _Get(key, null);
            if (s == null) return def;
            else
            {
                return Conv.ToDateTime(s, def);
            }
        }

        /// <summary>
        /// Called with null as the default, this generic overload is never picked, because a TKey
        /// cannot be inferred from null, so _Get(key, null) resolves to the string version.
        /// </summary>
        TKey _Get<TKey>(string key, TKey def)
        {
            var s = _Get(key, null);
            if (s == null) return def;
            else return Conv.ToEnum<TKey>(s, def);
        }

        /// <summary>
        /// Returns false if the project file is missing, or if any step throws, after the exception
        /// is passed to App.ReportException. Every Values entry is added as additional licence
        /// information before the file is written.
        /// </summary>
        public bool CreateLicenseFile(string reactorProjectFilePath, string licenseFilePath)
        {
            if (!X.IO.FileExists(reactorProjectFilePath)) return false;
            else
            {
                try
                {
                    var generator = new LicenseGenerator(reactorProjectFilePath);
                    foreach (var key in Values.Keys) generator.AddAdditonalLicenseInformation(key, Values[key]);
                    generator.CreateLicenseFile(licenseFilePath);
                }
                catch (Exception exp) { App.ReportException(exp); return false; }
            }
            return true;
        }

        public bool CreateLicenseFileEx(string reactorProjectFilePath, string licenseFilePath, int days)
        {
            if (!X.IO.FileExists(reactorProjectFilePath)) return false;
            else
            {
                try
                {
                    var generator = new LicenseGenerator(reactorProjectFilePath);
                    // Only a positive day count switches the generator to a trial-days evaluation
                    // of that length; zero or a negative count produces the same file as
                    // CreateLicenseFile.
                    if (days > 0)
                    {
                        generator.Individual_Licensing_Behaviour = true;
                        // Qualified with global:: so the enum is taken from the global namespace.
                        generator.Evaluation_Type = global::EvaluationType.Trial_Days;
                        generator.Evaluation_Time = days;
                        generator.Evaluation_Enabled = true;
                    }
                    foreach (var key in Values.Keys) generator.AddAdditonalLicenseInformation(key, Values[key]);
                    generator.CreateLicenseFile(licenseFilePath);
                }
                catch (Exception exp) { App.ReportException(exp); return false; }
            }
            return true;
        }

        public void Init(Dictionary<string, string> license)
        {
            // Replaces the whole map with the result of X.Json.Clone on the given dictionary, so
            // any entries set earlier are dropped.
            Values = X.Json.Clone<Dictionary<string, string>>(license);
        }

        public void ShowParams()
        {
            var s = new StringBuilder();
            // Lists one "key = value" line per entry, in the dictionary's enumeration order.
            foreach (var key in Values.Keys) s.AppendLine(key + " = " + Values[key]);
            MessageBox.Show(s.ToString());
        }
    }
}
