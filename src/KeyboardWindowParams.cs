using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LorroTra
{
    /// <summary>
    /// Position and look of the on-screen keyboard's window (KeyboardSettings.WindowParams and
    /// DropBoxWindowParams).
    /// </summary>
    public class KeyboardWindowParams
    {
        private WindowOpacity _Opacity;

        public KeyboardWindowParams()
        {
            LocationType = KeyboardWindowLocationType.Center;
            Location = new Point(0, 0);
            MoveEnabled = true;
        }

        /// <summary>
        /// Where the window opens; Location is used when it is Fixed.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public KeyboardWindowLocationType LocationType { get; set; }

        /// <summary>
        /// Offset from the main window's top-left corner.
        /// </summary>
        public Point Location { get; set; }

        /// <summary>
        /// The user may drag the window.
        /// </summary>
        public bool MoveEnabled { get; set; }

        public WindowOpacity Opacity
        {
            get
            {
                if (_Opacity == null)
                    _Opacity = new WindowOpacity();
                return _Opacity;
            }
            set
            {
                _Opacity = value;
            }
        }
    }
}
