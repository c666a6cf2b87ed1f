/*
 * A DockPanel that implements IControl, so the designer can name, select, show or hide it and push
 * user settings onto it. The static constructor validates the license once per type, before the
 * first instance is built. The designer reads a shared icon and a tooltip built from configured
 * text plus the designer name. It also reads the panel itself as the owner element. Values stored
 * in UserSettings take effect only when UpdateSettings copies their Visibility onto the panel.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;

using System.Windows.Media.Imaging;

namespace LorroTra
{
    //Klasa DockPanelCtrl reprezentuje panel kontenerów, które mogą być uporządkowane na stronie.
    //The DockPanelCtrl class represents a panel of containers that can be arranged on the page.
    //Die DockPanelCtrl-Klasse stellt einen Bereich von Containern dar, welche auf der Seite angeordnet werden können.
    //DockPanelCtrl-klas representeer 'n paneel van houers wat op die bladsy gerangskik kan word
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class DockPanelCtrl : DockPanel, IControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DockPanelCtrl()
        {
            // If the license is refused, the exception escapes the static constructor as a
            // TypeInitializationException, and no DockPanelCtrl can be created afterwards.
            LicenseManager.Validate(typeof(DockPanelCtrl));
        }

        #region IControl members

        private static BitmapImage _ControlDesignerIcon;
        public static BitmapImage ControlDesignerIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The image is loaded once on first read and then shared by every instance through
                // the static field.
                if (_ControlDesignerIcon == null) _ControlDesignerIcon = new BitmapImage(new Uri("/LorroTra;component/designer/images/dockpanel_16.png", UriKind.Relative));

                return _ControlDesignerIcon;
            }
        }

        private string _DesignerName = null;
        public string DesignerName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DesignerName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DesignerName = value; }
        }

        /// <summary>
        /// Starts false, while DesignerShowChildren and DesignerEditCaptions start true.
        /// </summary>
        private bool _DesignerVisible = false;
        public bool DesignerVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DesignerVisible; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DesignerVisible = value; }
        }

        private bool _DesignerShowChildren = true;
        public bool DesignerShowChildren
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DesignerShowChildren; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DesignerShowChildren = value; }
        }

        public string DesignerToolTip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return String.Format(App.ConfigText("DockPanelCtrl.DesignerToolTip"), DesignerName); }
        }
        public BitmapImage DesignerIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ControlDesignerIcon; }
        }

        public int CaptionsCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
        }

        private UserControlSettings _UserSettings = null;
        public UserControlSettings UserSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A null assigned through the setter is replaced on the next read by fresh default
                // settings, so callers never get null.
                if (_UserSettings == null) _UserSettings = new UserControlSettings();
                return _UserSettings;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _UserSettings = value; }
        }

        private bool _DesignerIsSelected = false;
        public bool DesignerIsSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DesignerIsSelected; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DesignerIsSelected = value; }
        }

        private bool _DesignerEditCaptions = true;
        public bool DesignerEditCaptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DesignerEditCaptions; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DesignerEditCaptions = value; }
        }

        public UIElement OwnerElement
        {
            // The designer works with the panel itself as its element.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }

        /// <summary>
        /// Has an empty body that meets the IControl contract.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateLanguage()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSettings()
        {
            // Only Visibility is taken from the settings; the panel reads nothing else from them
            // here.
            Visibility = UserSettings.Visibility;
        }
        #endregion IControl members
    }
}
