/*
 * A Grid panel that also implements IControl, so the designer can handle it like other controls.
 * Its designer name, visibility, selection and caption flags are stored in plain fields with no
 * further logic. One lazily loaded icon is shared by every instance. It reports zero captions and
 * returns itself as the owner element. UpdateSettings applies only the Visibility held by its
 * UserControlSettings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    public class GridCtrl : Grid, IControl
    {
        #region properties

        /// <summary>
        /// Static, so all instances share a single image. It is created on the first read of
        /// ControlDesignerIcon from a relative URI inside the application.
        /// </summary>
        private static BitmapImage m_ControlDesignerIcon = null;
        private string m_strDesignerName = null;
        private bool m_bDesignerVisible = false;
        /// <summary>
        /// Children are shown in the designer by default, and caption editing is also on by
        /// default.
        /// </summary>
        private bool m_bDesignerShowChildren = true;
        private UserControlSettings m_ControlSettings = null;
        private bool m_bDesignerIsSelected = false;
        private bool m_bDesignerEditCaptions = true;

        public static BitmapImage ControlDesignerIcon
        {
            get
            {
                if (m_ControlDesignerIcon == null)
                    m_ControlDesignerIcon = new BitmapImage(new Uri("/Icons/Controls/GridCtrl.png", UriKind.Relative));
                return m_ControlDesignerIcon;
            }
        }

        #region IControl Members

        public string DesignerName
        {
            get { return m_strDesignerName; }
            set { m_strDesignerName = value; }
        }

        public bool DesignerVisible
        {
            get { return m_bDesignerVisible; }
            set { m_bDesignerVisible = value; }
            
        }

        public bool DesignerShowChildren
        {
            get { return m_bDesignerShowChildren; }
            set { m_bDesignerShowChildren = value; }
        }

        public string DesignerToolTip
        {
            get
            {
                // Built anew on each read from a configured template. A null DesignerName formats
                // as an empty string.
                return string.Format(App.ConfigText("UserCtrlDesign.IdDesignerTooltip"), DesignerName);
            }
        }

        public BitmapImage DesignerIcon
        {
            get { return ControlDesignerIcon; }
        }

        public int CaptionsCount
        {
            // A grid carries no captions of its own.
            get { return 0; }
        }

        public UserControlSettings UserSettings
        {
            get
            {
                // Never returns null: if null was assigned, the next read creates a fresh, default
                // UserControlSettings.
                if (m_ControlSettings == null)
                    m_ControlSettings = new UserControlSettings();
                return m_ControlSettings;
            }
            set
            {
                m_ControlSettings = value;
            }
        }

        public bool DesignerIsSelected
        {
            get { return m_bDesignerIsSelected; }
            set { m_bDesignerIsSelected = value; }
        }


        public bool DesignerEditCaptions
        {
            get { return m_bDesignerEditCaptions; }
            set { m_bDesignerEditCaptions = value; }
        }



        public UIElement OwnerElement
        {
            get { return this; }
        }

        #endregion

        #endregion

        #region Update

        /// <summary>
        /// Left empty because the grid shows no localized text.
        /// </summary>
        public void UpdateLanguage()
        {
            
        }

        public void UpdateSettings()
        {
            // Only Visibility is taken from the settings, so other values in UserControlSettings
            // have no effect on this control.
            this.Visibility = this.UserSettings.Visibility;
        }

        #endregion
    }
}
