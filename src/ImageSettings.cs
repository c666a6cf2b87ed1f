using System;

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using LorroTra.Attributes;

namespace LorroTra
{
    /// <summary>
    /// This class contains the properties for an image
    /// </summary>
    [LocalizedDisplayName("Attribute.ImageSettings.DisplayName")]
    public class ImageSettings
    {
        /// <summary>
        /// Defaults to false, so a new image stays collapsed on the page until it is switched on in
        /// the property grid.
        /// </summary>
        private bool enabled = false;
        /// <summary>
        /// Gets or sets a value indicating whether this image element will be used on the page.
        /// </summary>
        [LocalizedDisplayName("Attribute.ImageSettings.EnabledDisplayName")]
        [PropertyOrder(1)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// A zero size means a new image, once enabled, gets zero width and height until a size is
        /// set.
        /// </summary>
        private Size size = new Size(0, 0);
        /// <summary>
        /// Gets or sets the width and height of the image.
        /// </summary>
        [LocalizedDisplayName("Attribute.Common.SizeDisplayName")]
        [Editor(typeof(SizeEditor), typeof(SizeEditor))]
        
        [PropertyOrder(2)]
        public Size Size
        {
            get { return size; }
            set { size = value; }
        }

        private Thickness margin = new Thickness(0);
        /// <summary>
        /// Gets or sets the distance between the image border and its child object.
        /// </summary>
        [LocalizedDisplayName("Attribute.Common.MarginDisplayName")]
        [Editor(typeof(ThicknessEditor), typeof(ThicknessEditor))]
        [PropertyOrder(3)]
        public Thickness Margin
        {
            get { return margin; }
            set { margin = value; }
        }

        /// <summary>
        /// Centred both ways by default, so an image with no alignment chosen sits in the middle of
        /// its parent.
        /// </summary>
        private Alignment alignment = new Alignment(VerticalAlignment.Center, HorizontalAlignment.Center);
        /// <summary>
        /// Gets or sets the vertical and horizontal alignment characteristics applied to the image when it is composed within a parent element, such as a panel or items control.
        /// </summary>
        [LocalizedDisplayName("Attribute.Common.AlignmentDisplayName")]
        [Editor(typeof(AlignmentEditor), typeof(AlignmentEditor))]
        [PropertyOrder(4)]
        public Alignment Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        /// <summary>
        /// Updates an image control with the image settings.
        /// </summary>
        public void UpdateImageControl(Image image_ctrl)
        {
            // A null control is ignored rather than treated as an error.
            if (image_ctrl == null)
                return;

            // When disabled, only Visibility is changed and the control keeps its earlier size,
            // margin and alignment.
            if (!this.Enabled)
            {
                // Collapsed rather than Hidden, so the image takes no layout space.
                image_ctrl.Visibility = Visibility.Collapsed;
                return;
            }

            // Visibility is set back to Visible here because a previous call may have collapsed
            // the control.
            image_ctrl.Visibility = Visibility.Visible;
            image_ctrl.Width = this.Size.Width;
            image_ctrl.Height = this.Size.Height;
            image_ctrl.Margin = this.Margin;
            image_ctrl.VerticalAlignment = this.Alignment.Vertical;
            image_ctrl.HorizontalAlignment = this.Alignment.Horizontal;
        }

        /// <summary>
        /// Updates a general framework element with the image settings.
        /// </summary>
        public void UpdateControl(FrameworkElement element)
        {
            // This applies the same rules as UpdateImageControl to any FrameworkElement, so the
            // two methods should change together.
            if (element == null)
                return;

            if (!this.Enabled)
            {
                element.Visibility = Visibility.Collapsed;
                return;
            }

            element.Visibility = Visibility.Visible;
            element.Width = this.Size.Width;
            element.Height = this.Size.Height;
            element.Margin = this.Margin;
            element.VerticalAlignment = this.Alignment.Vertical;
            element.HorizontalAlignment = this.Alignment.Horizontal;
        }

        public override string ToString()
        {
            // The text shown comes from the configured name for an image widget, not from any
            // property of these settings.
            return String.Format("{0}", App.ConfigText("Widget.Image.Name"));
        }
    }
}
