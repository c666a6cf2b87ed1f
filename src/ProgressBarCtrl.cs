/*
 * Wraps the WPF progress bar so a visual designer can use it. A static constructor checks the
 * license before the type can be used. Per-instance designer properties hold editor state, and a
 * lazily created settings object supplies the visibility that UpdateSettings applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using LorroTra.Files;
using LorroTra.Licensing;


namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ProgressBarCtrl : ProgressBar, IControl
    {
        public static BitmapImage ControlDesignerIcon
        {
            get
            {
                // Built on first read from the image resource folder plus a fixed relative name,
                // then cached and shared by all instances.
                if (_ControlDesignerIcon == null)
                    _ControlDesignerIcon = new BitmapImage(new Uri(Res.Folder(Def.INI_FOLDER_RES_IMAGES) + "Controls\\ProgresBar.png"));

                return _ControlDesignerIcon;

            }
        }
        private static BitmapImage _ControlDesignerIcon;

        public string DesignerName { get; set; }
        public bool DesignerVisible { get; set; }
        public bool DesignerShowChildren { get; set; }
        public string DesignerToolTip
        {
            // A null DesignerName is formatted as an empty string.
            get { return string.Format(App.ConfigText("Common_ControlsHint2"), this.DesignerName); }
        }
        public BitmapImage DesignerIcon
        {
            get { return ProgressBarCtrl.ControlDesignerIcon; }
        }
        public int CaptionsCount
        {
            get { return 0; }
        }

        private UserControlSettings _UserSettings;


        public UserControlSettings UserSettings
        {
            // Created on first read, so the getter never returns null; assigning null makes the
            // next read create default settings.
            get { if (_UserSettings == null) _UserSettings = new UserControlSettings(); return _UserSettings; }
            set { _UserSettings = value; }
        }
        public bool DesignerIsSelected { get; set; }
        public bool DesignerEditCaptions { get; set; }

        public UIElement OwnerElement
        {
            get { return this; }
        }


        public void UpdateLanguage()
        {
        }



        public void UpdateSettings()
        {
            this.Visibility = this.UserSettings.Visibility;
        }

        public ProgressBarCtrl()
        {
            DesignerName = null;
            DesignerVisible = false;
            DesignerShowChildren = true;
            _UserSettings = null;
            DesignerIsSelected = false;
            DesignerEditCaptions = true;
        }

        static ProgressBarCtrl()
        {
            // Runs once before first use of the type; if Validate throws, every later use of the
            // type throws TypeInitializationException.
            LicenseManager.Validate(typeof(ProgressBarCtrl));
        }
    }
}
