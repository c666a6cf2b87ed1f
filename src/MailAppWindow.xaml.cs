/*
 * Adds to AppWindow only a license check, done once per type in the static constructor.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class MailAppWindow : AppWindow
    {        
        static MailAppWindow()
        {
            LicenseManager.Validate(typeof(MailAppWindow));
        }
        public MailAppWindow() { }
    }
}
