/*
 * Gives the WPF slider the same designer integration as the progress bar control: a one-time
 * license check, a shared lazily loaded icon, designer state properties, and settings whose
 * visibility UpdateSettings copies onto the control.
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
  public class SliderCtrl : Slider, IControl
  {
        public static BitmapImage ControlDesignerIcon
        {
            get
            {
                // Loaded only when first requested, so no image is read until the designer asks
                // for an icon.
                if (_ControlDesignerIcon == null)
                    _ControlDesignerIcon = new BitmapImage(new Uri(Res.Folder(Def.INI_FOLDER_RES_IMAGES) + "Controls\\Slider.png"));

                return _ControlDesignerIcon;

            }
        }
        private static BitmapImage _ControlDesignerIcon;

        public string DesignerName { get; set; }
        public bool DesignerVisible { get; set; }
        public bool DesignerShowChildren { get; set; }
        public string DesignerToolTip
        {
            get { return string.Format(App.ConfigText("Common_ControlsHint2"), this.DesignerName); }
        }
        public BitmapImage DesignerIcon
        {
            get { return SliderCtrl.ControlDesignerIcon; }
        }
        public int CaptionsCount
        {
            // Always zero, and UpdateLanguage does nothing, so the slider has no captions to
            // translate.
            get { return 0; }
        }

        private UserControlSettings _UserSettings;


        public UserControlSettings UserSettings
        {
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
            // Only visibility is applied; reading UserSettings here creates default settings if
            // none were assigned.
            this.Visibility = this.UserSettings.Visibility;
        }

        public SliderCtrl()
        {
            DesignerName = null;
            DesignerVisible = false;
            DesignerShowChildren = true;
            _UserSettings = null;
            DesignerIsSelected = false;
            DesignerEditCaptions = true;
        }

        static SliderCtrl()
        {
            // A license failure here makes the type unusable for the rest of the process, since
            // static constructors do not rerun.
            LicenseManager.Validate(typeof(SliderCtrl));
        }
  }
}
