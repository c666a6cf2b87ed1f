/*
 * DocumentViewer subclass with its own default style key, so a theme style keyed on XpsViewerCtrl
 * applies. After the template loads, it restyles the "_viewer" ScrollViewer part.
 */
using System.Windows.Controls;
using System.Windows;

namespace LorroTra
{
    public class XpsViewerCtrl : DocumentViewer
    {
        static XpsViewerCtrl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(XpsViewerCtrl),
                new FrameworkPropertyMetadata(typeof(XpsViewerCtrl)));
        }

        #region Public Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ScrollViewer viewer = this.GetTemplateChild("_viewer") as ScrollViewer;
            if (viewer != null)
            {
                // SetResourceReference looks the style up dynamically, so a later change to
                // "_viewerStyle" is applied. If the part is missing, nothing is done.
                viewer.SetResourceReference(ScrollViewer.StyleProperty, "_viewerStyle");
            }
        }
        #endregion
    }
}
