/*
 * Declares a user control whose constructor loads its XAML layout, and a static constructor runs a
 * license check once, before the type is first used.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
    /// <summary>
    /// Interaction logic for PlayerSyriuszSettingsCtrl.xaml
    /// </summary>
    public partial class PlayerSyriuszSettingsCtrl : System.Windows.Controls.UserControl
    {
        static PlayerSyriuszSettingsCtrl()
        {
            LicenseManager.Validate(typeof(PlayerSyriuszSettingsCtrl));
        }

        public PlayerSyriuszSettingsCtrl()
        {
            InitializeComponent();
        }
    }
}
