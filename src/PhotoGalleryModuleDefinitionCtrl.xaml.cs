/*
 * Links the photo-gallery part of a module definition to two text-dictionary editors and three
 * labels. InitializeControl loads the definition's Folder and Title into the editors, and
 * UpdateDefinition writes the edited values back. Values pass through LorroTra.X.Json.Clone in
 * both directions.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for PhotoGalleryModuleDefinitionCtrl.xaml
    /// </summary>
	public partial class PhotoGalleryModuleDefinitionCtrl : UserControl
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
        public PhotoGalleryModuleDefinitionCtrl()
        {
            InitializeComponent();
            InitializeStrings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeControl(ModuleDefinition moduleDefinition)
        {
            // A null definition leaves both editors as they were.
            if (moduleDefinition == null) return;

            btxtFolder.TextDictionary = LorroTra.X.Json.Clone(moduleDefinition.PhotoGallery.Folder);
            btxtGalleryTitle.TextDictionary = LorroTra.X.Json.Clone(moduleDefinition.PhotoGallery.Title);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDefinition(ModuleDefinition moduleDefinition)
        {
            // A null definition is skipped, so nothing is written back.
            if (moduleDefinition == null) return;
            moduleDefinition.PhotoGallery.Folder = LorroTra.X.Json.Clone(btxtFolder.TextDictionary);
            moduleDefinition.PhotoGallery.Title = LorroTra.X.Json.Clone(btxtGalleryTitle.TextDictionary);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeStrings()
        {
            // Each label text is looked up through App.ConfigText, using the English text as the
            // key.
            tbTitle.Text = App.ConfigText("PhotoGallery");
            tbGalleryTitle.Text = App.ConfigText("Gallery title:");
            tbFolder.Text = App.ConfigText("Photo gallery path:");
        }
    }
}
