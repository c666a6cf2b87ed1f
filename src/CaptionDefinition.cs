/*
 * Holds the font and placement settings for a caption: family, size, weight, style, stretch,
 * color, horizontal and vertical alignment, and margins, with defaults set by the constructor.
 * Weight, style and stretch are stored as the program's own enums so they serialize to JSON by
 * name, and the read-only Wpf properties translate them into the WPF structures a text element can
 * use; those translations are left out of JSON. Each translation falls back to the normal value
 * for any enum value it does not list.
 */
using System.Windows;
using System.Windows.Media;

namespace LorroTra
{
    /// <summary>
    /// Plain settings holder without change notification, so nothing is told when a property is
    /// assigned.
    /// </summary>
    public class CaptionDefinition
    {
        #region Properties

        private string familyName;
        private double size;
        /// <summary>
        /// These enum types are not the WPF classes of the same name: WPF's FontWeights, FontStyles
        /// and FontStretches are static classes holding values, so these fields use the program's
        /// own enums, and the getters below write System.Windows in full to reach the WPF values.
        /// </summary>
        private FontWeights weight;
        private FontStyles style;
        private FontStretches stretch;
        private System.Windows.Media.Color color;
        private HorizontalAlignment horizontalAlignment;
        private VerticalAlignment verticalAlignment;
        private Thickness margins;

        public string FamilyName
        {
            get { return this.familyName; }
            set { this.familyName = value; }
        }
        public double Size
        {
            get { return this.size; }
            set { this.size = value; }
        }
        /// <summary>
        /// Stored in JSON as the member name, such as Bold, rather than a number; the same holds
        /// for the style, stretch and alignment properties.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public FontWeights Weight
        {
            get { return this.weight; }
            set { this.weight = value; }
        }
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public FontStyles Style
        {
            get { return this.style; }
            set { this.style = value; }
        }
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public FontStretches Stretch
        {
            get { return this.stretch; }
            set { this.stretch = value; }
        }
        public System.Windows.Media.Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return this.horizontalAlignment; }
            set { this.horizontalAlignment = value; }
        }
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public VerticalAlignment VerticalAlignment
        {
            get { return this.verticalAlignment; }
            set { this.verticalAlignment = value; }
        }
        public Thickness Margins
        {
            get { return this.margins; }
            set { this.margins = value; }
        }
        /// <summary>
        /// Computed on each read from the stored style and never serialized; setting Style is the
        /// only way to change it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Windows.FontStyle WpfFontStyle
        {
            get
            {
                switch (this.style)
                {
                    case FontStyles.Italic:
                        return System.Windows.FontStyles.Italic;
                    case FontStyles.Normal:
                        return System.Windows.FontStyles.Normal;
                    case FontStyles.Oblique:
                        return System.Windows.FontStyles.Oblique;
                    // Any value outside the listed members, such as a number cast to the enum,
                    // falls back to Normal.
                    default:
                        return System.Windows.FontStyles.Normal;
                }
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        public System.Windows.FontStretch WpfFontStretch
        {
            get
            {
                switch (this.stretch)
                {
                    case FontStretches.Condensed:
                        return System.Windows.FontStretches.Condensed;
                    case FontStretches.Expanded:
                        return System.Windows.FontStretches.Expanded;
                    case FontStretches.ExtraCondensed:
                        return System.Windows.FontStretches.ExtraCondensed;
                    case FontStretches.ExtraExpanded:
                        return System.Windows.FontStretches.ExtraExpanded;
                    case FontStretches.Medium:
                        // WPF's Medium and Normal stretches are the same width, so these two
                        // stored values render alike.
                        return System.Windows.FontStretches.Medium;
                    case FontStretches.Normal:
                        return System.Windows.FontStretches.Normal;
                    case FontStretches.SemiCondensed:
                        return System.Windows.FontStretches.SemiCondensed;
                    case FontStretches.SemiExpanded:
                        return System.Windows.FontStretches.SemiExpanded;
                    case FontStretches.UltraCondensed:
                        return System.Windows.FontStretches.UltraCondensed;
                    case FontStretches.UltraExpanded:
                        return System.Windows.FontStretches.UltraExpanded;
                    default:
                        return System.Windows.FontStretches.Normal;
                }
            }
        }
        /// <summary>
        /// Several WPF weights share a numeric weight, for example Black and Heavy at 900, DemiBold
        /// and SemiBold at 600, and Normal and Regular at 400, so different stored names can draw
        /// the same text.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Windows.FontWeight WpfFontWeight
        {
            get
            {
                switch (this.weight)
                {
                    case FontWeights.Black:
                        return System.Windows.FontWeights.Black;
                    case FontWeights.Bold:
                        return System.Windows.FontWeights.Bold;
                    case FontWeights.DemiBold:
                        return System.Windows.FontWeights.DemiBold;
                    case FontWeights.ExtraBlack:
                        return System.Windows.FontWeights.ExtraBlack;
                    case FontWeights.ExtraBold:
                        return System.Windows.FontWeights.ExtraBold;
                    case FontWeights.ExtraLight:
                        return System.Windows.FontWeights.ExtraLight;
                    case FontWeights.Heavy:
                        return System.Windows.FontWeights.Heavy;
                    case FontWeights.Light:
                        return System.Windows.FontWeights.Light;
                    case FontWeights.Medium:
                        return System.Windows.FontWeights.Medium;
                    case FontWeights.Normal:
                        return System.Windows.FontWeights.Normal;
                    case FontWeights.Regular:
                        return System.Windows.FontWeights.Regular;
                    case FontWeights.SemiBold:
                        return System.Windows.FontWeights.SemiBold;
                    case FontWeights.Thin:
                        return System.Windows.FontWeights.Thin;
                    case FontWeights.UltraBlack:
                        return System.Windows.FontWeights.UltraBlack;
                    case FontWeights.UltraBold:
                        return System.Windows.FontWeights.UltraBold;
                    case FontWeights.UltraLight:
                        return System.Windows.FontWeights.UltraLight;
                    default:
                        return System.Windows.FontWeights.Normal;
                }
            }
        }
        #endregion
        #region Constructor
        public CaptionDefinition()
        {
            // The default family name comes from the string table by its index; the remaining
            // defaults are a size of 12, normal weight, style and stretch, and centered alignment
            // both ways.
            this.familyName = Protection.StringTable.Get(4490);
            this.size = 12;
            this.weight = FontWeights.Normal;
            this.style = FontStyles.Normal;
            this.stretch = FontStretches.Normal;
            // A default Color has every channel zero, so captions start fully transparent until a
            // color is assigned.
            this.color = new System.Windows.Media.Color();
            this.horizontalAlignment = HorizontalAlignment.Center;
            this.verticalAlignment = VerticalAlignment.Center;
            // A uniform zero thickness leaves no space on any side.
            this.margins = new Thickness(0);
        }
        #endregion
    }
}
