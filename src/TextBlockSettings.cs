/*
 * Describes how a TextBlock's text is drawn, covering foreground brush, font, drop shadow,
 * alignment, margin and trimming, and applies it to a control with Set. The attributes shape how a
 * property grid presents it: DisplayName strings, custom editors, PropertyOrder for display order
 * and ExpandableObject for the font and shadow sub-settings. Foreground, Font and DropShadow are
 * created on first read, so Set and the grid get an instance even when none was assigned. The
 * static constructor validates the license before first use.
 */
#region Namespaces
using System;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Controls;

using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using System.ComponentModel;
#endregion

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    [DisplayName("Attribute.TextBlockSettings.DisplayName")]
    public class TextBlockSettings
    {
        static TextBlockSettings()
        {
            LicenseManager.Validate(typeof(TextBlockSettings));
        }

        #region Properties
        [DisplayName("Attribute.TextBlockSettings.ForegroundDisplayName")]
        [Editor(typeof(ControlBackgroundEditor), typeof(ControlBackgroundEditor)), PropertyOrder(1)]
        public ControlBackground Foreground
        {
            // Assigning null is allowed, and the next read creates a new default instance. Font
            // and DropShadow follow the same rule.
            get { if (_foreground == null) _foreground = new ControlBackground(); return _foreground; }
            set { _foreground = value; }
        }

        [DisplayName("Attribute.TextBlockSettings.FontDisplayName"), PropertyOrder(2)]
        [ExpandableObject]
        public FontSettings Font
        {
            get { if (_font == null) _font = new FontSettings(); return _font; }
            set { _font = value; }
        }

        [DisplayName("Attribute.TextBlockSettings.DropShadowDisplayName"), PropertyOrder(3)]
        [ExpandableObject]
        public DropShadowSettings DropShadow
        {
            get { if (_dropShadow == null) _dropShadow = new DropShadowSettings(); return _dropShadow; }
            set { _dropShadow = value; }
        }

        [DisplayName("Attribute.TextBlockSettings.AlignmentDisplayName"), PropertyOrder(4)]
        [Editor(typeof(AlignmentEditor), typeof(AlignmentEditor))]
        public Alignment Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        [DisplayName("Attribute.TextBlockSettings.MarginDisplayName"), PropertyOrder(5)]
        [Editor(typeof(ThicknessEditor), typeof(ThicknessEditor))]
        public Thickness Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }

        [Editor(typeof(TextTrimmingEditor), typeof(TextTrimmingEditor))]
        [DisplayName("Attribute.TextBlockSettings.TrimmingDisplayName"), PropertyOrder(6)]
        public TextTrimming Trimming
        {
            get { return _trimming; }
            set { _trimming = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the localized Btn_ChangeSettings text wrapped in parentheses with a leading
        /// space, for example " (X)" when that text is X.
        /// </summary>
        public override string ToString()
        {
            return string.Format(" ({0})", App.ConfigText(StringResources.Btn_ChangeSettings));
        }

        /// <summary>
        /// Copies every setting onto the given TextBlock and does nothing for null. Each call
        /// overwrites the control's foreground, font, margin, trimming, alignment and effect.
        /// </summary>
        public void Set(TextBlock textBlock)
        {
            if (textBlock == null) return;

            textBlock.Foreground = Foreground.GetBrush();

            // A new FontFamily is built from the stored family name. Stretch, style and weight
            // come from the WPF_ conversions on FontSettings.
            textBlock.FontFamily = new System.Windows.Media.FontFamily(Font.Family);
            textBlock.FontSize = Font.Size;
            textBlock.FontStretch = Font.WPF_FontStretch;
            textBlock.FontStyle = Font.WPF_FontStyle;
            textBlock.FontWeight = Font.WPF_FontWeight;

            textBlock.Margin = Margin;

            textBlock.TextTrimming = Trimming;

            textBlock.HorizontalAlignment = this.Alignment.Horizontal;
            textBlock.VerticalAlignment = this.Alignment.Vertical;

            DropShadowEffect fx;
            // When the shadow is enabled, a new DropShadowEffect is filled from DropShadow and
            // attached.
            if (DropShadow.Enabled)
            {
                fx = new DropShadowEffect();
                fx.Set(DropShadow);

                textBlock.Effect = fx;
            }
            else
            {
                // Cleared when the shadow is disabled, so a shadow applied by an earlier Set call
                // is removed.
                textBlock.Effect = null;
            }

        }

        #endregion

        #region Private Members
        private ControlBackground _foreground = null;
        private FontSettings _font = null;
        private DropShadowSettings _dropShadow = null;
        private Alignment alignment;
        /// <summary>
        /// When nothing is assigned, Margin is a zero Thickness and Trimming is None.
        /// </summary>
        private Thickness _margin;
        private TextTrimming _trimming = TextTrimming.None;
        #endregion
    }
}
