/*
 * Groups caption settings for a menu button: an Enabled flag and one TextBlockSettings for each
 * button state (default, pressed, over, disabled), laid out for an Xceed property grid. Each
 * display name is a key resolved through LocalizedDisplayNameAttribute, PropertyOrder fixes the
 * grid order from 1 to 5, and each state expands in place with a multiline editor attached. The
 * state objects are created on first read, so the getters never return null, even after null has
 * been assigned.
 */
using System.ComponentModel;
using System.Windows;

namespace LorroTra
{
    [LocalizedDisplayName("Attribute.MenuButtonCaptionSettings.DisplayName")]
    public class MenuButtonCaptionSettings
    {
        /// <summary>
        /// Starts false, so new settings leave captions off until Enabled is set.
        /// </summary>
        private bool enabled = false;

        /// <summary>
        /// These stay null until a getter first runs; assigning null through a setter is allowed,
        /// and the next read replaces it with a new default object.
        /// </summary>
        private TextBlockSettings tbsDefault = null;
        private TextBlockSettings tbsPressed = null;
        private TextBlockSettings tbsOver = null;
        private TextBlockSettings tbsDisabled = null;

        [LocalizedDisplayName("Attribute.MenuButtonCaptionSettings.EnabledDisplayName")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        [LocalizedDisplayName("Attribute.Common.ButtonStateDefaultDisplayName")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject()]
        [System.ComponentModel.Editor(typeof (LorroTra.Attributes.MultilineEditor), typeof (LorroTra.Attributes.MultilineEditor))]
        public TextBlockSettings Default
        {
            get
            {
                // A null field gets a new object that is stored, so later reads return the same
                // instance and edits made through it persist.
                if (tbsDefault == null) tbsDefault = new TextBlockSettings();
                return tbsDefault;
            }
            set { tbsDefault = value; }
        }

        [LocalizedDisplayName("Attribute.Common.ButtonStatePressedDisplayName")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(3)]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject()]
        [System.ComponentModel.Editor(typeof (LorroTra.Attributes.MultilineEditor), typeof (LorroTra.Attributes.MultilineEditor))]
        public TextBlockSettings Pressed
        {
            get
            {
                if (tbsPressed == null) tbsPressed = new TextBlockSettings();
                return tbsPressed;
            }
            set { tbsPressed = value; }
        }

        [LocalizedDisplayName("Attribute.Common.ButtonStateOverDisplayName")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(4)]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject()]
        [System.ComponentModel.Editor(typeof (LorroTra.Attributes.MultilineEditor), typeof (LorroTra.Attributes.MultilineEditor))]
        public TextBlockSettings Over
        {
            get
            {
                if (tbsOver == null) tbsOver = new TextBlockSettings();
                return tbsOver;
            }
            set { tbsOver = value; }
        }

        [LocalizedDisplayName("Attribute.Common.ButtonStateDisabledDisplayName")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(5)]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject()]
        [System.ComponentModel.Editor(typeof (LorroTra.Attributes.MultilineEditor), typeof (LorroTra.Attributes.MultilineEditor))]
        public TextBlockSettings Disabled
        {
            get
            {
                if (tbsDisabled == null) tbsDisabled = new TextBlockSettings();
                return tbsDisabled;
            }
            set { tbsDisabled = value; }
        }

        public override string ToString()
        {
            return string.Format("", App.ConfigText("MenuButtonCaptionSettings"));
        }
    }
}
