/*
 * Wraps an AdornerDecorator so that a designer can handle it through the same IControl members as
 * its other controls. The designer name and flags are plain stored values. The tooltip, icon and
 * caption count are fixed. UserSettings is created on first read, and UpdateSettings copies its
 * Visibility onto the decorator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LorroTra
{
    public class AdornerDecoratorCtrl : AdornerDecorator, IControl
    {
        private string pDesignerName = null;
        private bool pDesignerVisible = false;
        private bool pDesignerShowChildren = true;
        private UserControlSettings pUserSettings = null;
        private bool pDesignerIsSelected = false;
        private bool pDesignerEditCaptions = true;

        public string DesignerName { get { return pDesignerName; } set { pDesignerName = value; } }
        public bool DesignerVisible { get { return pDesignerVisible; } set { pDesignerVisible = value; } }
        public bool DesignerShowChildren { get { return pDesignerShowChildren; } set { pDesignerShowChildren = value; } }
        public string DesignerToolTip { get { return ""; } }
        public System.Windows.Media.Imaging.BitmapImage DesignerIcon { get { return null; } }
        public int CaptionsCount { get { return 0; } }
        /// <summary>
        /// A null field is replaced by a new default instance on the next read, even after null was
        /// assigned through the setter, so this getter never returns null.
        /// </summary>
        public UserControlSettings UserSettings { get { if (pUserSettings == null) pUserSettings = new UserControlSettings(); return pUserSettings; } set { pUserSettings = value; } }
        public bool DesignerIsSelected { get { return pDesignerIsSelected; } set { pDesignerIsSelected = value; } }
        public bool DesignerEditCaptions { get { return pDesignerEditCaptions; } set { pDesignerEditCaptions = value; } }

        /// <summary>
        /// Returns the decorator itself, so code holding only an IControl can reach the WPF element
        /// directly.
        /// </summary>
        public UIElement OwnerElement { get { return this; } }

        public void UpdateLanguage()
        {
            
        }

        public void UpdateSettings()
        {
            // Goes through the lazy getter, so if no settings were assigned, this applies a fresh
            // default instance's Visibility.
            this.Visibility = UserSettings.Visibility;
        }
    }
}
