/*
 * Binds the Postcards camera setting of a ModuleDefinition to one checkbox. InitializeControl
 * copies the flag into the box, and UpdateDefinition writes the box state back. Both do nothing
 * for a null definition.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for PostcardsModuleDefinitionCtrl.xaml
    /// </summary>
    public partial class PostcardsModuleDefinitionCtrl : UserControl
    {
        public PostcardsModuleDefinitionCtrl()
        {
            InitializeComponent();
            InitializeStrings();
        }

        public void InitializeControl(ModuleDefinition moduleDefinition)
        {
            if (moduleDefinition == null)
                return;
            chbCameraEnabled.IsChecked = moduleDefinition.Postcards.CameraEnabled;
        }

        public void UpdateDefinition(ModuleDefinition moduleDefinition)
        {
            if (moduleDefinition == null)
                return;
            // IsChecked is a nullable bool, so an indeterminate checkbox makes .Value throw.
            moduleDefinition.Postcards.CameraEnabled = chbCameraEnabled.IsChecked.Value;
        }

        public void InitializeStrings()
        {
            tbTitle.Text = App.ConfigText("PostcardsModuleDefinitionCtrl.IdTitle");
            chbCameraEnabled.Content = App.ConfigText("PostcardsModuleDefinitionCtrl.IdCameraEnabled");
        }

    }
}
