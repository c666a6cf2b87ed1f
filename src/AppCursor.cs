/*
 * Holds a single hide-cursor flag, false by default, and checks the license once in the static
 * constructor before the type is first used.
 */
using System.ComponentModel;
namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class AppCursor
    {
        bool hideCursor;
        public bool HideCursor { get { return this.hideCursor; } set { this.hideCursor = value; } }
        static AppCursor()
        {
            LicenseManager.Validate(typeof(AppCursor));
        }
        public AppCursor()
        {
            this.hideCursor   = false;
        }      
    }
}
