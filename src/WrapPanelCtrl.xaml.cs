/*
 * A WrapPanel that carries the designer state required by IControl: a name, visibility and
 * selection flags, a shared icon, a formatted tooltip and per-control user settings. Most members
 * simply store and return fields. The icon and the settings are created on first read, and
 * UpdateSettings applies the stored settings' visibility to the panel.
 */
using LorroTra.X;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    public class WrapPanelCtrl : WrapPanel, IControl
    {
        #region Static Properties

        /// <summary>
        /// Static, so one image is loaded on first use and shared by every instance.
        /// </summary>
        private static BitmapImage ControlDesignerIconVI;
        public static BitmapImage ControlDesignerIcon
        {
            get
            {
                if (ControlDesignerIconVI == null)
                    ControlDesignerIconVI = new BitmapImage(new Uri(Protection.StringTable.Get(3282)));

                return ControlDesignerIconVI;
            }
        }

        #endregion

        #region Variable Properties

        private string DesignerNameVI;
        public string DesignerName
        {
            get
            {
                return this.DesignerNameVI;
            }
            set
            {
                this.DesignerNameVI = value;
            }
        }

        private bool DesignerVisibleVI;
        public bool DesignerVisible
        {
            get
            {
                return this.DesignerVisibleVI;
            }
            set
            {
                this.DesignerVisibleVI = value;
            }
        }

        private bool DesignerShowChildrenVI;
        public bool DesignerShowChildren
        {
            get
            {
                return this.DesignerShowChildrenVI;
            }
            set
            {
                this.DesignerShowChildrenVI = value;
            }
        }

        public string DesignerToolTip
        {
            get
            {
                // The configured format text receives DesignerName as its first argument; a null
                // name formats as empty.
                return string.Format(App.ConfigText(Protection.StringTable.Get(3428)), this.DesignerName);
            }
        }

        public BitmapImage DesignerIcon
        {
            get
            {
                return ControlDesignerIcon;
            }
        }

        public int CaptionsCount
        {
            get
            {
                // The panel exposes no captions, so the count is fixed at 0.
                return 0;
            }
        }

        private UserControlSettings UserSettingsVI;
        public UserControlSettings UserSettings
        {
            get
            {
                // Reading never returns null: a missing or null-assigned settings object is
                // replaced by a new default one.
                if (this.UserSettingsVI == null)
                    this.UserSettingsVI = new UserControlSettings();

                return this.UserSettingsVI;
            }
            set
            {
                this.UserSettingsVI = value;
            }
        }

        private bool DesignerIsSelectedVI;
        public bool DesignerIsSelected
        {
            get
            {
                return this.DesignerIsSelectedVI;
            }
            set
            {
                this.DesignerIsSelectedVI = value;
            }
        }

        private bool DesignerEditCaptionsVI;
        public bool DesignerEditCaptions
        {
            get
            {
                return this.DesignerEditCaptionsVI;
            }
            set
            {
                this.DesignerEditCaptionsVI = value;
            }
        }

        public UIElement OwnerElement
        {
            get
            {
                // The panel is its own element, so designer code gets this instance.
                return this;
            }
        }

        #endregion

        #region Constructor

        public WrapPanelCtrl()
        {
            // Defaults are unnamed, hidden in the designer, not selected, children shown and
            // captions editable.
            this.DesignerNameVI = null;
            this.DesignerVisibleVI = false;
            this.DesignerShowChildrenVI = true;

            this.UserSettingsVI = null;
            this.DesignerIsSelectedVI = false;
            this.DesignerEditCaptionsVI = true;
        }

        #endregion

        #region Public Methods

        public void UpdateLanguage()
        {
        }

        public void UpdateSettings()
        {
            // Set control visibility
            this.Visibility = this.UserSettings.Visibility;
        }

        #endregion
    }
}
