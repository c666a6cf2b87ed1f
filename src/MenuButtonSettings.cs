/*
 * Property-grid-editable settings for one menu button: an enabled flag, nested icon, border,
 * caption and sub-caption settings, a size and an opacity. The four nested objects are created
 * lazily in their getters. Assigning null to them, as the constructor does, only resets them to
 * fresh defaults on the next read, so those getters never return null. Attributes fix each
 * property's row order and localized label key, and give Size and Opacity a custom editor.
 */
using System;
using System.Windows.Xps;
using System.Windows.Controls;
using System.Windows;
using System.Printing;
using System.ComponentModel;
using System.Runtime;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace LorroTra
{
    public class MenuButtonSettings
    {
        private bool _enabled;
        /// <summary>
        /// PropertyOrder fixes the row order in the property grid, and LocalizedDisplayName supplies the
        /// localized display name key.
        /// </summary>
        [PropertyOrder(1)]
        [LocalizedDisplayName("Attribute.MenuButtonSettings.EnabledDisplayName")]
        public bool Enabled
        {
            get
            {
                return this._enabled;
            }

            set
            {
                this._enabled = value;
            }
        }

        private ImageSettings _icon;
        /// <summary>
        /// ExpandableObject lets the grid open the nested ImageSettings and edit its own properties
        /// in place.
        /// </summary>
        [PropertyOrder(2)]
        [LocalizedDisplayName("Attribute.MenuButtonSettings.IconDisplayName")]
        [ExpandableObject]
        public ImageSettings Icon
        {
            get
            {
                // A null backing field, whether it comes from the constructor or from a setter, is
                // replaced here with a new ImageSettings. Border, Caption and SubCaption follow
                // the same pattern.
                if (this._icon == null) this._icon = new ImageSettings();
                return this._icon;
            }

            set
            {
                this._icon = value;
            }
        }

        private MenuButtonBorderSettings _border;
        [PropertyOrder(3)]
        [LocalizedDisplayName("Attribute.MenuButtonSettings.BorderDisplayName")]
        [ExpandableObject]
        public MenuButtonBorderSettings Border
        {
            get
            {
                if (this._border == null) this._border = new MenuButtonBorderSettings();
                return this._border;
            }

            set
            {
                this._border = value;
            }
        }

        private MenuButtonCaptionSettings _caption;
        [PropertyOrder(4)]
        [LocalizedDisplayName("Attribute.MenuButtonSettings.CaptionDisplayName")]
        [ExpandableObject]
        public MenuButtonCaptionSettings Caption
        {
            get
            {
                if (this._caption == null) this._caption = new MenuButtonCaptionSettings();
                return this._caption;
            }

            set
            {
                this._caption = value;
            }
        }

        /// <summary>
        /// Same type as Caption but with its own backing field, and each getter creates its own
        /// instance, so the main caption and the sub caption are edited independently.
        /// </summary>
        private MenuButtonCaptionSettings _subCaption;
        [PropertyOrder(5)]
        [LocalizedDisplayName("Attribute.MenuButtonSettings.SubCaptionDisplayName")]
        [ExpandableObject]
        public MenuButtonCaptionSettings SubCaption
        {
            get
            {
                if (this._subCaption == null) this._subCaption = new MenuButtonCaptionSettings();
                return this._subCaption;
            }

            set
            {
                this._subCaption = value;
            }
        }

        /// <summary>
        /// No lazy default applies here. Size is a struct and starts as (0,0) from the constructor,
        /// and SizeEditor supplies its grid editor.
        /// </summary>
        private Size _size;
		[PropertyOrder(6)]
        [LocalizedDisplayName("Attribute.MenuButtonSettings.SizeDisplayName")]
        [System.ComponentModel.Editor(typeof(SizeEditor), typeof(SizeEditor))]
        public Size Size
		{
			get
			{
                return this._size;
			}

			set
			{
							
                this._size = value;
			}
		}

        /// <summary>
        /// Edited through Norm0to1Editor (0 to 1). The constructor default of 1 means fully opaque.
        /// </summary>
        private double _opacity;
        [PropertyOrder(7)]
        [LocalizedDisplayName("Attribute.MenuButtonSettings.OpacityDisplayName")]
        [System.ComponentModel.Editor(typeof(LorroTra.PropertyGridEditors.Norm0to1Editor), typeof(LorroTra.PropertyGridEditors.Norm0to1Editor))]
        public double Opacity
        {
            get
            {
                return this._opacity;
            }

            set
            {
                this._opacity = value;
            }
        }

        /// <summary>
        /// Defaults are disabled, zero size and fully opaque. The four null assignments go through
        /// the setters, which leaves the nested settings to be built on first access.
        /// </summary>
        public MenuButtonSettings()
        {
            this.Enabled = false;
            this.Icon = null;
            this.Border = null;
            this.Caption = null;
            this.SubCaption = null;
            this.Size = new Size(0, 0);
            this.Opacity = 1;
        }
    }
}
