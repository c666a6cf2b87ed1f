using System.Windows;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    /// <summary>
    /// A kiosk control the module designer lists, selects, shows and configures: its designer
    /// name, icon and tooltip, its user settings, and the updates for language and settings.
    /// </summary>
    public interface IControl
    {
        string DesignerName { get; }
        bool DesignerVisible { get; }
        bool DesignerShowChildren { get; }
        string DesignerToolTip { get; }
        BitmapImage DesignerIcon { get; }
        int CaptionsCount { get; }
        UserControlSettings UserSettings { get; set; }
        bool DesignerIsSelected { get; set; }
        bool DesignerEditCaptions { get; }
        UIElement OwnerElement { get; }

        void UpdateLanguage();
        void UpdateSettings();
    }
}
