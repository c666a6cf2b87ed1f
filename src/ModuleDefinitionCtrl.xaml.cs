/*
 * Declares a WPF user control whose only code-behind is the constructor loading its XAML.
 */
using System.Windows.Controls;

namespace LorroTra
{
    #region ModuleDefinitionCtrl
    public partial class ModuleDefinitionCtrl : System.Windows.Controls.UserControl
    {
        public ModuleDefinitionCtrl()
        {
            InitializeComponent();
        }
    }
    #endregion
}
