/*
 * Holds font choices for editing in an Xceed WPF property grid and turns them into WPF font
 * values. Family, Size, Style, Stretch and Weight each carry a PropertyOrder from 1 to 5, a
 * DisplayName text and an editor type, which the grid uses to order and edit them. The WPF_
 * properties are hidden from the grid by Browsable(false). They map the stored Style, Weight and
 * Stretch cases onto System.Windows values and fall back to Normal for any case they do not list.
 * ToString gives a configured text rather than the field values.
 */
using System;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;


namespace LorroTra
{
    [DisplayName("Attribute.FontSettings.DisplayName")]
    public class FontSettings
    {
        /// <summary>
        /// Has no initial value, so Family is null until it is set.
        /// </summary>
        string fontFamily;

        [PropertyOrderAttribute(1)]
        [DisplayName("Attribute.FontSettings.FamilyDisplayName")]
        [Editor(typeof(FontFamilyEditor),typeof(FontFamilyEditor))]
        public string Family
        {
            get { return fontFamily; }
            set { fontFamily = value; }
        }

        /// <summary>
        /// Size is 10 until another value is chosen.
        /// </summary>
        double m_size = 10;

        [PropertyOrderAttribute(2)]
        [DisplayName("Attribute.FontSettings.SizeDisplayName")]
        [Editor(typeof(FontSizeEditor),typeof(FontSizeEditor))]
        public double Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        /// <summary>
        /// Style, Stretch and Weight start at their Normal cases, which the WPF_ properties map to
        /// the WPF Normal values.
        /// </summary>
        FontStyles fontStyle = FontStyles.Normal;
        [PropertyOrderAttribute(3)]
        [DisplayName("Attribute.FontSettings.StyleDisplayName")]
        [Editor(typeof(FontStylesEditor), typeof(FontStylesEditor))]
        public FontStyles Style
        {
            get { return fontStyle; }
            set { fontStyle = value; }
        }

        FontStretches fontStretch = FontStretches.Normal;
        [PropertyOrderAttribute(4)]
        [DisplayName("Attribute.FontSettings.StretchDisplayName")]
        [Editor(typeof(FontStretchesEditor), typeof(FontStretchesEditor))]
        public FontStretches Stretch
        {
            get { return fontStretch; }
            set { fontStretch = value; }
        }

        FontWeights fontWeight = FontWeights.Normal;
        [PropertyOrderAttribute(5)]
        [DisplayName("Attribute.FontSettings.WeightDisplayName")]
        [Editor(typeof(FontWeightsEditor),typeof(FontWeightsEditor))]
        public FontWeights Weight
        {
            get { return fontWeight; }
            set { fontWeight = value; }
        }


        /// <summary>
        /// Maps each listed Style case to the System.Windows value of the same name; any other
        /// value returns Normal.
        /// </summary>
        [Browsable(false)]
        public System.Windows.FontStyle WPF_FontStyle
        {
            get {
               switch (this.Style)
                {
                    case  FontStyles.Italic:
                        return System.Windows.FontStyles.Italic;
                    case FontStyles.Normal:
                        return System.Windows.FontStyles.Normal;
                    case  FontStyles.Oblique:
                        return System.Windows.FontStyles.Oblique;
                    default:
                        return System.Windows.FontStyles.Normal;
                }
            }
        }

        /// <summary>
        /// Maps each Weight case to the like-named System.Windows weight with a switch. Because
        /// weight starts at Normal, a value outside the listed cases returns Normal.
        /// </summary>
        [Browsable(false)]
        public System.Windows.FontWeight WPF_FontWeight
        {
            get
            {
                System.Windows.FontWeight weight = System.Windows.FontWeights.Normal;
                switch (Weight)
                {
                    case  FontWeights.Black:
                        weight = System.Windows.FontWeights.Black;
                        break;
                    case  FontWeights.Bold:
                        weight = System.Windows.FontWeights.Bold;
                        break;
                    case FontWeights.DemiBold:
                        weight = System.Windows.FontWeights.DemiBold;
                        break;
                    case FontWeights.ExtraBlack:
                        weight = System.Windows.FontWeights.ExtraBlack;
                        break;
                    case  FontWeights.ExtraBold:
                        weight = System.Windows.FontWeights.ExtraBold;
                        break;
                    case FontWeights.ExtraLight:
                        weight = System.Windows.FontWeights.ExtraLight;
                        break;
                    case  FontWeights.Heavy:
                        weight = System.Windows.FontWeights.Heavy;
                        break;
                    case  FontWeights.Light:
                        weight = System.Windows.FontWeights.Light;
                        break;
                    case  FontWeights.Medium:
                        weight = System.Windows.FontWeights.Medium;
                        break;
                    case FontWeights.Normal:
                        weight = System.Windows.FontWeights.Normal;
                        break;
                    case  FontWeights.Regular:
                        weight = System.Windows.FontWeights.Regular;
                        break;
                    case  FontWeights.SemiBold:
                        weight = System.Windows.FontWeights.SemiBold;
                        break;
                    case  FontWeights.Thin:
                        weight = System.Windows.FontWeights.Thin;
                        break;
                    case FontWeights.UltraBlack:
                        weight = System.Windows.FontWeights.UltraBlack;
                        break;
                    case FontWeights.UltraBold:
                        weight = System.Windows.FontWeights.UltraBold;
                        break;
                    case FontWeights.UltraLight:
                        weight = System.Windows.FontWeights.UltraLight;
                        break;
                }
                return weight;
            }
        }

        /// <summary>
        /// Works like WPF_FontWeight: fontStretch starts at Normal and is replaced only for a
        /// listed Stretch case.
        /// </summary>
        [Browsable(false)]
        public System.Windows.FontStretch WPF_FontStretch
        {
            get
            {
                System.Windows.FontStretch fontStretch = System.Windows.FontStretches.Normal;
                switch (this.Stretch)
                {
                    case  FontStretches.Condensed:
                        fontStretch = System.Windows.FontStretches.Condensed;
                        break;
                    case  FontStretches.Expanded:
                        fontStretch = System.Windows.FontStretches.Expanded;
                        break;
                    case FontStretches.ExtraCondensed:
                        fontStretch = System.Windows.FontStretches.ExtraCondensed;
                        break;
                    case FontStretches.ExtraExpanded:
                        fontStretch = System.Windows.FontStretches.ExtraExpanded;
                        break;
                    case  FontStretches.Medium:
                        fontStretch = System.Windows.FontStretches.Medium;
                        break;
                    case FontStretches.Normal:
                        fontStretch = System.Windows.FontStretches.Normal;
                        break;
                    case FontStretches.SemiCondensed:
                        fontStretch = System.Windows.FontStretches.SemiCondensed;
                        break;
                    case FontStretches.SemiExpanded:
                        fontStretch = System.Windows.FontStretches.SemiExpanded;
                        break;
                    case FontStretches.UltraCondensed:
                        fontStretch = System.Windows.FontStretches.UltraCondensed;
                        break;
                    case FontStretches.UltraExpanded:
                        fontStretch = System.Windows.FontStretches.UltraExpanded;
                        break;
                }
                return fontStretch;
            }
        }


        /// <summary>
        /// Uses the configured String_Object text as a format string and inserts the
        /// Class_FontSettings text as its first argument, so the object displays as that configured
        /// text rather than as its type name.
        /// </summary>
        public override string ToString()
        {
            return String.Format(App.ConfigText("String_Object"),App.ConfigText("Class_FontSettings"));
        }

    }
}
