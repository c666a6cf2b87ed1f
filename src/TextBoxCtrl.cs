/*
 * Presents a plain WPF TextBox to the designer through IControl. It supplies a tooltip, a shared
 * icon, default designer flags and lazily created UserControlSettings, and it applies only the
 * settings' Visibility back to itself. It has no translatable captions, so its language update
 * does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    /// <summary>
    /// Kontrolka tekstowa
    /// </summary>
    public class TextBoxCtrl : TextBox, IControl
    {
        #region IControl Members

        private static BitmapImage _ControlDesignerIcon;
        public static BitmapImage ControlDesignerIcon 
        {
            get 
            {
                // The icon is created on first access and cached in a static field, so every
                // TextBoxCtrl instance returns the same BitmapImage.
                if (_ControlDesignerIcon == null)
                    _ControlDesignerIcon = new BitmapImage(new Uri("/LorroTra;component/Resources/TextOpaqueIconSmall.png",UriKind.Relative));
                return _ControlDesignerIcon;
            }
        }

        private string _DesignedName=null;
        public string DesignerName
        {
            get { return _DesignedName; }
            set { _DesignedName = value; }
        }
        private bool _DesignerVisible = false;
        public bool DesignerVisible
        {
            get { return _DesignerVisible; }
            set { _DesignerVisible = value; }
        }
        private bool _DesignerShowChildren = true;
        public bool DesignerShowChildren
        {
            get { return _DesignerShowChildren; }
            set { _DesignerShowChildren = value; }
        }
        /// <summary>
        /// Tool tip w obszarze rysowania designera
        /// </summary>
        public string DesignerToolTip
        {
            get
            {
                // DesignerName fills the {0} placeholder of the configured format text; while
                // DesignerName is null, String.Format inserts an empty string.
                return String.Format(App.ConfigText(29066), DesignerName);            
            }
        }
        /// <summary>
        /// Ikona w obszarze rysowanai designera
        /// </summary>
        public BitmapImage DesignerIcon
        {
            get
            {
                return ControlDesignerIcon;
            }
        }
        /// <summary>
        /// Ilość napisów, które należy przetłumaczyć
        /// </summary>
        public int CaptionsCount
        {
            get
            {
                // Zero matches the empty UpdateLanguage: the text box has no fixed captions of its
                // own to translate.
                return 0;
            }
        }

        private UserControlSettings _UserSettings = null;
        public UserControlSettings UserSettings
        {
            get
            {
                // The lazy default means this getter never returns null. Assigning null through
                // the setter only makes the next read create a fresh default instance.
                if (_UserSettings == null)
                    _UserSettings = new UserControlSettings();
                return _UserSettings;
            }
            set { _UserSettings = value; }
        }

        private bool _DesignerIsSelected = false;
        public bool DesignerIsSelected
        {
            get
            {
                return _DesignerIsSelected;
            }
            set { _DesignerIsSelected = value; }
        }
        private bool _DesignerEditCaptions = true;
        public bool DesignerEditCaptions
        {
            get
            {
                return _DesignerEditCaptions;
            }
            set { _DesignerEditCaptions = value; }
        }

        public UIElement OwnerElement
        {
            // The control is its own UI element, so the designer receives this TextBox.
            get { return this; }
        }

        public void UpdateLanguage()
        {
        }

        public void UpdateSettings()
        {
            // Reading UserSettings creates default settings if none were assigned, so this line
            // cannot meet a null. Visibility is the only setting applied.
            this.Visibility = this.UserSettings.Visibility;
        }
        #endregion
    }
}
