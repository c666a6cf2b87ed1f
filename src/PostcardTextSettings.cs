/*
 * Describes one text box placed on a postcard: its position, size and stacking order, its font,
 * the border drawn around it with an optional shadow, and how the text sits inside that border.
 * Every property carries a localized display name and category for an Xceed property grid, and
 * PropertyOrder ranks properties inside their category, not across the whole class. The two shadow
 * settings are built lazily, so reading them never yields null. The constructor sets usable
 * defaults, and the Text itself is left out of JSON output.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace LorroTra {
    [LocalizedDisplayName("Attribute.PostcardTextSettings.DisplayName")]
    public class PostcardTextSettings {
        private DropShadowSettings borderDropShadow;
        private DropShadowSettings textDropShadow;

        /// <summary>
        /// Orders 1 to 5 here rank position and size only within the size and location category;
        /// the font category restarts at 1.
        /// </summary>
        [PropertyOrder(1)]
        [LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.ZIndexDisplayName")]
        public int ZIndex { get; set; }
        [PropertyOrder(2)]
        [LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.LeftDisplayName")]
        public double Left { get; set; }
        [PropertyOrder(3)]
        [LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.TopDisplayName")]
        public double Top { get; set; }
        [PropertyOrder(4)]
        [LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.WidthDisplayName")]
        public double Width { get; set; }
        [PropertyOrder(5)]
        [LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.HeightDisplayName")]
        public double Height { get; set; }
        [PropertyOrder(1)]
        [LocalizedCategory("Attribute.PostcardTextSettings.FontCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.FontFamilyDisplayName")]
        public FontFamily FontFamily { get; set; }
        [PropertyOrder(2)]
        [LocalizedCategory("Attribute.PostcardTextSettings.FontCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.FontSizeDisplayName")]
        public double FontSize { get; set; }
        [PropertyOrder(3)]
        [LocalizedCategory("Attribute.PostcardTextSettings.FontCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.FontWeightDisplayName")]
        public FontWeight FontWeight { get; set; }
        /// <summary>
        /// None of the border properties set PropertyOrder, unlike those in the other three
        /// categories.
        /// </summary>
        [LocalizedCategory("Attribute.PostcardTextSettings.BorderCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.BorderBackgroundColorDisplayName")]
        public Color BorderBackgroundColor { get; set; }
        [LocalizedCategory("Attribute.PostcardTextSettings.BorderCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.BorderColorDisplayName")]
        public Color BorderColor { get; set; }
        [LocalizedCategory("Attribute.PostcardTextSettings.BorderCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.BorderThicknessDisplayName")]
        [Editor(typeof(ThicknessEditor), typeof(ThicknessEditor))]
        public Thickness BorderThickness { get; set; }
        [LocalizedCategory("Attribute.PostcardTextSettings.BorderCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.BorderCornerRadiusDisplayName")]
        [Editor(typeof(CornerRadiusEditor), typeof(CornerRadiusEditor))]
        public CornerRadius BorderCornerRadius { get; set; }
        [LocalizedCategory("Attribute.PostcardTextSettings.BorderCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.BorderDropShadowDisplayName")]
        [ExpandableObject]
        public DropShadowSettings BorderDropShadow {
            get {
                // Never returns null: a null field, as left by the constructor or a null set, is
                // replaced by a new default DropShadowSettings on read.
                if (borderDropShadow == null) borderDropShadow = new DropShadowSettings();
                return borderDropShadow;
            }
            set { borderDropShadow = value; }
        }
        /// <summary>
        /// By these PropertyOrder numbers the text category runs color, shadow, margins, horizontal
        /// then vertical alignment, not the order of declaration.
        /// </summary>
        [PropertyOrder(5)]
        [LocalizedCategory("Attribute.PostcardTextSettings.TextCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.TextVerticalAlignmentDisplayName")]
        public VerticalAlignment TextVerticalAlignment { get; set; }
        [PropertyOrder(4)]
        [LocalizedCategory("Attribute.PostcardTextSettings.TextCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.TextHorizontalAlignmentDisplayName")]
        public HorizontalAlignment TextHorizontalAlignment { get; set; }
        [PropertyOrder(1)]
        [LocalizedCategory("Attribute.PostcardTextSettings.TextCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.TextColorDisplayName")]
        public Color TextColor { get; set; }
        [PropertyOrder(3)]
        [LocalizedCategory("Attribute.PostcardTextSettings.TextCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.TextMarginsDisplayName")]
        [Editor(typeof(ThicknessEditor), typeof(ThicknessEditor))]
        public Thickness TextMargins { get; set; }
        [PropertyOrder(2)]
        [LocalizedCategory("Attribute.PostcardTextSettings.TextCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.TextDropShadowDisplayName")]
        [ExpandableObject]
        public DropShadowSettings TextDropShadow {
            get {
                if (textDropShadow == null) textDropShadow = new DropShadowSettings();
                return textDropShadow;
            }
            set { textDropShadow = value; }
        }
        /// <summary>
        /// JsonIgnore keeps Text out of Json.NET output and input, so saved settings carry layout
        /// and style but not the words, and a deserialized instance keeps the constructor's empty
        /// string.
        /// </summary>
        [JsonIgnore]
        [LocalizedCategory("Attribute.PostcardTextSettings.TextCategory")]
        [LocalizedDisplayName("Attribute.PostcardTextSettings.TextDisplayName")]
        public string Text { get; set; }

        /// <summary>
        /// Defaults give a 100 by 100 box at Left 0, Top 0, in the system message font, with a
        /// transparent zero-width border and square corners, and centered text in the system window
        /// text color.
        /// </summary>
        public PostcardTextSettings() {
            ZIndex = 0;
            Left = 0;
            Top = 0;
            Width = 100;
            Height = 100;
            // The SystemFonts values are read when the object is constructed, so each instance
            // keeps the font settings current at that moment.
            FontFamily = SystemFonts.MessageFontFamily;
            FontSize = SystemFonts.MessageFontSize;
            FontWeight = SystemFonts.MessageFontWeight;
            BorderBackgroundColor = Colors.Transparent;
            BorderColor = Colors.Transparent;
            BorderThickness = new Thickness();
            BorderCornerRadius = new CornerRadius();
            // Null shadows leave the fields empty so the lazy getters create defaults on first
            // read.
            BorderDropShadow = null;
            TextVerticalAlignment = VerticalAlignment.Center;
            TextHorizontalAlignment = HorizontalAlignment.Center;
            TextColor = SystemColors.WindowTextColor;
            TextMargins = new Thickness();
            TextDropShadow = null;
            // Starts as an empty string rather than null.
            Text = "";
        }
    }
}
