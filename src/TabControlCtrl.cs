/*
 * Adapts a WPF TabControl to the IControl designer contract, keeping designer state such as name,
 * visibility, selection and caption editing in plain backing fields. The designer icon is loaded
 * once and shared by all instances, and user settings are created on first access. UpdateSettings
 * then applies the settings' Visibility to the control.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    #region TabControlCtrl
    public class TabControlCtrl : TabControl, IControl
    {
        #region Properties
        /// <summary>
        /// Shared by all instances and filled lazily by ControlDesignerIcon.
        /// </summary>
        private static BitmapImage _controlImage = null;
        #endregion

        #region Private Properties

        private string fDesignerName = null;
        private bool fDesignerVisible = false;
        /// <summary>
        /// Children are shown and captions editable by default, unlike the other designer flags,
        /// which start false.
        /// </summary>
        private bool fDesignerShowChildren = true;
        private UserControlSettings fUserSettings = null;
        private bool fDesignerIsSelected = false;
        private bool fDesignerEditCaptions = true;
        #endregion

        #region Properties
        public static BitmapImage ControlDesignerIcon
        {
            get {
                if (_controlImage == null) _controlImage = new BitmapImage(new Uri(@"pack://application:,,,/LorroTra;component/tabcontrol_12.png"));
                return _controlImage;
            }
        }
        public string DesignerName { get { return fDesignerName; } set { fDesignerName = value; } }
        public bool DesignerVisible { get { return fDesignerVisible; } set { fDesignerVisible = value; } }
        public bool DesignerShowChildren { get { return fDesignerShowChildren; } set { fDesignerShowChildren = value; } }
        /// <summary>
        /// Inserts DesignerName into the configured LABEL_ADD_UC text; a null name formats as an
        /// empty string.
        /// </summary>
        public string DesignerToolTip { get { return String.Format(App.ConfigText("LABEL_ADD_UC"), DesignerName); } } 
        public BitmapImage DesignerIcon { get { return ControlDesignerIcon; } }
        /// <summary>
        /// Always zero: this control reports no captions of its own.
        /// </summary>
        public int CaptionsCount { get { return 0; } }
        public UserControlSettings UserSettings { get { if (fUserSettings == null) fUserSettings = new UserControlSettings(); return fUserSettings; } set { fUserSettings = value; } }
        public bool DesignerIsSelected { get { return fDesignerIsSelected; } set { fDesignerIsSelected = value; } }
        public bool DesignerEditCaptions { get { return fDesignerEditCaptions; } set { fDesignerEditCaptions = value; } }
        public System.Windows.UIElement OwnerElement { get { return this; } }         
        #endregion

        #region M:LorroTra.TabControlCtrl.UpdateLanguage
        public void UpdateLanguage() { }
        #endregion

        #region M:LorroTra.TabControlCtrl.UpdateSettings
        public void UpdateSettings()
        {
            // Reading UserSettings here creates default settings if none were assigned, so the
            // call never meets a null settings object.
            this.Visibility = UserSettings.Visibility;
        }
        #endregion
    }
    #endregion
}
