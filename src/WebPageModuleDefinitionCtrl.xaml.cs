/*
 * A user control that loads its XAML-defined content and offers load and update methods taking a
 * module definition, which return without touching the control or the definition.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    public partial class WebPageModuleDefinitionCtrl : UserControl
    {
        public WebPageModuleDefinitionCtrl()
        {
            InitializeComponent();
        }
        //------------------------------------------------------------------------------
        public void InitializeControl(ModuleDefinition moduleDefinition)
        {
            // Null is accepted and simply ends the call.
            if (moduleDefinition == null) return;
        }
        //------------------------------------------------------------------------------
        public void UpdateDefinition(ModuleDefinition moduleDefinition)
        {
            if (moduleDefinition == null) return;
        }
        //------------------------------------------------------------------------------
    }
}
