using System;

namespace LorroTra.Drawing {
    /// <summary>
    /// An ARGB color that can be stored in settings and bound to WPF elements.
    /// </summary>
    public class Color  {

        private byte v_A;
        private byte v_R;
        private byte v_G;
        private byte v_B;

        /// <summary>
        /// The non serialized _ wpf color.
        /// </summary>
        [field: NonSerialized]
        [field: Newtonsoft.Json.JsonIgnore]
        System.Windows.Media.Color _WpfColor;

        /// <summary>
        /// The non serialized _ brush.
        /// </summary>
        [field: NonSerialized]
        [field: Newtonsoft.Json.JsonIgnore]
        public System.Windows.Media.SolidColorBrush _Brush;

        /// <summary>
        /// Gets or sets the aplha value, this is a 0 to 255 int.
        /// </summary>
        public byte A { get { return v_A; } set { v_A = value; } }

        /// <summary>
        /// Gets or sets the Red value, this is a 0 to 255 int.
        /// </summary>
        public byte R { get { return v_R; } set { v_R = value; } }

        /// <summary>
        /// Gets or sets the Green value, this is a 0 to 255 int.
        /// </summary>
        public byte G { get { return v_G; } set { v_G = value; } }

        /// <summary>
        /// Gets or sets the Blue value, this is a 0 to 255 int.
        /// </summary>
        public byte B { get { return v_B; } set { v_B = value; } }

        /// <summary>
        /// Gets the wpf color this matches the selected values.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Windows.Media.Color WpfColor { 
            // The channels are copied onto the stored struct on every read, so setting A, R, G or
            // B later is reflected the next time WpfColor is read.
            get {
                _WpfColor.A = A;
                _WpfColor.R = R;
                _WpfColor.G = G;
                _WpfColor.B = B;
                return _WpfColor;
            } 
        }

        /// <summary>
        /// Gets a solid color brush based on Wpf Color, used for binding to UI elements.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Windows.Media.SolidColorBrush Brush { 
            // The same brush instance is reused and recoloured on each read, so anything bound to
            // an earlier result sees the current channel values.
            get {
                // The brush can be null after deserialization, because the field is excluded from
                // both binary and Json serialization and no constructor runs to fill it.
                if (_Brush == null)
                    _Brush = new System.Windows.Media.SolidColorBrush();

                _Brush.Color = WpfColor;
                return _Brush;
            } 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> class.
        /// </summary>
        public Color()
        {
            // define
			v_A = 255;
			// Only the four channel bytes are meant to be persisted; the WPF struct and brush are
			// rebuilt from them when they are read.
			v_R = 0;
			v_G = 0;
			v_B = 0;
            _WpfColor = new System.Windows.Media.Color();
            _Brush = new System.Windows.Media.SolidColorBrush();

			// Assigning through the properties after the field defaults keeps every constructor on
			// the same path as later changes.
			A = 255;
			R = 0;
			G = 0;
			B = 0;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> class.
        /// </summary>
        /// <param name="color">The color.</param>
        public Color(Color color)
        {
            // define
			v_A = 255;
			v_R = 0;
			v_G = 0;
			v_B = 0;
            _WpfColor = new System.Windows.Media.Color();
            _Brush = new System.Windows.Media.SolidColorBrush();

			// Copies the channel values only; the new instance gets its own brush, so recolouring
			// one never changes the other.
			A = color.A;
			R = color.R;
			G = color.G;
			B = color.B;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> class.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="r">The r.</param>
        /// <param name="g">The g.</param>
        /// <param name="b">The b.</param>
        public Color(byte a, byte r, byte g, byte b)
        {
            // define
            v_A = 255;
            v_R = 0;
            v_G = 0;
            v_B = 0;
            _WpfColor = new System.Windows.Media.Color();
            _Brush = new System.Windows.Media.SolidColorBrush();

			A = a;
			R = r;
			G = g;
			B = b;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> class.
        /// </summary>
        /// <param name="r">The r.</param>
        /// <param name="g">The g.</param>
        /// <param name="b">The b.</param>
        public Color(byte r, byte g, byte b)
        {
            // define
            v_A = 255;
            v_R = 0;
            v_G = 0;
            v_B = 0;
            _WpfColor = new System.Windows.Media.Color();
            _Brush = new System.Windows.Media.SolidColorBrush();

			// Without an alpha argument the colour is fully opaque, e.g. (255, 0, 0) gives A=255,
			// R=255, G=0, B=0.
			A = 255;
			R = r;
			G = g;
			B = b;
		}

        #region Conversions

        /// <summary>
        /// From wpf color.
        /// </summary>
        /// <param name="color">The color.</param>
        public void FromWpfColor(System.Windows.Media.Color color) {
			// Alpha is copied as well, so a partly transparent WPF colour stays partly transparent
			// here.
			A = color.A;
			R = color.R;
			G = color.G;
			B = color.B;
		}

        #endregion
    }
}
