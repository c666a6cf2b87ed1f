/*
 * A Canvas that also implements IControl, so a designer can name, select, show or hide it and push
 * user settings onto it. The static constructor validates the license once for the type, before
 * any instance is built. Most designer state sits in plain backing fields that the designer reads
 * and writes. The shared icon and the settings object are created the first time they are read.
 * Settings reach the canvas only when UpdateSettings is called, and that call copies their
 * Visibility onto the element.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;

using System.Windows.Media.Imaging;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class CanvasCtrl : Canvas, IControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static CanvasCtrl()
        {
            // Validate throws a LicenseException when the provider refuses. Thrown from a static
            // constructor, it surfaces as a TypeInitializationException, and the type then stays
            // unusable for the rest of the application domain.
            LicenseManager.Validate(typeof(CanvasCtrl));
        }

        #region IControl members

        private static BitmapImage _ControlDesignerIcon;
        public static BitmapImage ControlDesignerIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The image is built on first read and then kept in the static field, so all
                // instances and later reads share one BitmapImage. The relative pack URI names a
                // resource inside the LorroTra assembly.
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

        /// <summary>
        /// The canvas gives the designer an empty tooltip and no icon instance of its own, even
        /// though the static ControlDesignerIcon above exists.
        /// </summary>
        public string DesignerToolTip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "";}
        }
        public BitmapImage DesignerIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null;}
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
                // A null assigned through the setter is replaced here by fresh default settings,
                // so this getter never returns null.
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

        /// <summary>
        /// The designer is handed the canvas itself as the element to place and show.
        /// </summary>
        public UIElement OwnerElement
        {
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
            // The canvas takes only Visibility from the settings and nothing else from them.
            Visibility = UserSettings.Visibility;
        }
        #endregion IControl members
    }
}
