/*
 * A plain settings holder for browsing-data deletion. It records whether data is deleted at
 * application start and on autoback, the deletion mode, and which elements the Selected mode
 * covers. A new instance deletes nothing at start or on autoback, uses mode All, and selects no
 * elements. The license is checked once per type in the static constructor.
 */
using System.Runtime.Serialization.Json;
using System.IO.Ports;
using System.ComponentModel;
using System.Resources;
using System.Web;
using System.Timers;
using System.Net.Mail;
using System.Net.Mime;
using System.Xml.Xsl;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Win32;
namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class BrowsingHistorySettings
    {
        bool deleteStartApp;
        public bool DeleteStartApp { get { return this.deleteStartApp; } set { this.deleteStartApp = value; } }
        bool deleteAutoback;
        public bool DeleteAutoback { get { return this.deleteAutoback; } set { this.deleteAutoback = value; } }
        BrowsingHistoryOptions options;
        public BrowsingHistoryOptions Options { get { return this.options; } set { this.options = value; } }
        BrowsingHistorySelectedElements elements;
        public BrowsingHistorySelectedElements Elements { get { return this.elements; } set { this.elements = value; } }
        static BrowsingHistorySettings()
        {
            LicenseManager.Validate(typeof(BrowsingHistorySettings));
        }
        public BrowsingHistorySettings()
        {
            this.deleteStartApp = false;            
            this.deleteAutoback = false;
            this.options = BrowsingHistoryOptions.All;
            this.elements = BrowsingHistorySelectedElements.None;
        }
    }
}
