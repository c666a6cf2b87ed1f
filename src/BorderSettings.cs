/*
 * Holds the look of a WPF Border as plain settings that a property grid can edit, and copies them
 * onto a real Border through Set. The attributes give each property its localized label, its
 * position in the grid and a custom editor, and the drop shadow shows as an expandable nested
 * object. The nested settings objects are created lazily by their getters, so Set and the grid can
 * read them without null checks.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace LorroTra {
    [LocalizedDisplayName("Attribute.BorderSettings.DisplayName")]
    public class BorderSettings {
        private ControlBackground background;
        private ControlBackground strokeBrush;
        private DropShadowSettings dropShadow;

        [Browsable(false)]
        public bool Enabled { get; set; }
        [PropertyOrder(1)]
        [LocalizedDisplayName("Attribute.BorderSettings.CornerRadiusDisplayName")]
        [Editor(typeof(CornerRadiusEditor), typeof(CornerRadiusEditor))]
        public CornerRadius CornerRadius { get; set; }
        [PropertyOrder(2)]
        [LocalizedDisplayName("Attribute.Common.BackgroundDisplayName")]
        [Editor(typeof(ControlBackgroundEditor), typeof(ControlBackgroundEditor))]
        public ControlBackground Background {
            get {
                if (background == null) background = new ControlBackground();
                return background;
            }
            set { background = value; }
        }
        [PropertyOrder(3)]
        [LocalizedDisplayName("Attribute.BorderSettings.StrokeBrushDisplayName")]
        [Editor(typeof(ControlBackgroundEditor), typeof(ControlBackgroundEditor))]
        public ControlBackground StrokeBrush {
            get {
                if (strokeBrush == null) strokeBrush = new ControlBackground();
                return strokeBrush;
            }
            set { strokeBrush = value; }
        }
        [PropertyOrder(4)]
        [LocalizedDisplayName("Attribute.BorderSettings.StrokeWidthDisplayName")]
        [Editor(typeof(DoubleEditor), typeof(DoubleEditor))]
        public double StrokeWidth { get; set; }
        [PropertyOrder(5)]
        [LocalizedDisplayName("Attribute.Common.DropShadowDisplayName")]
        [ExpandableObject]
        public DropShadowSettings DropShadow {
            get {
                if (dropShadow == null) dropShadow = new DropShadowSettings();
                return dropShadow;
            }
            set { dropShadow = value; }
        }
        [PropertyOrder(6)]
        [LocalizedDisplayName("Attribute.BorderSettings.MarginesDisplayName")]
        [Editor(typeof(ThicknessEditor), typeof(ThicknessEditor))]
        public Thickness Margins { get; set; }

        public override string ToString() {
            return string.Format("{0}", App.ConfigText("|Attribute.BorderSettings.DisplayName|?Border"));
        }

        /// <summary>
        /// Overwrites every border property it maps, so values left by an earlier call do not
        /// survive; a null border is ignored.
        /// </summary>
        public void Set(Border border) {
            if (border == null) return;
            border.CornerRadius = CornerRadius;
            border.Background = Background.GetBrush();
            border.BorderBrush = StrokeBrush.GetBrush();
            // One width is used for all four sides, e.g. StrokeWidth 1 gives Thickness(1,1,1,1).
            border.BorderThickness = new Thickness(StrokeWidth);
            border.Margin = this.Margins;
            // A fresh effect is built on each call, and a disabled shadow clears any effect set
            // before.
            if (DropShadow.Enabled) {
                var dse = new DropShadowEffect();
                DropShadowEffectExtensions.Set(dse, DropShadow);
                border.Effect = dse;
            } else border.Effect = null;
        }

        public BorderSettings() {
            Enabled = false;
            // Assigning null leaves the backing field empty, so the lazy getter builds a default
            // instance on first read; StrokeBrush starts empty the same way.
            Background = null;
            StrokeWidth = 1;
            DropShadow = null;
        }
    }
}
