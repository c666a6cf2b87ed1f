using LorroTra;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class UIElementExtension
    {
        private static Action EmptyDelegate = delegate() { };

        static UIElementExtension()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(UIElementExtension));
        }

        public static void Refresh(this UIElement uiElement)
        {
            if (uiElement == null)
                return;

            try
            {
                // An empty delegate at Render priority blocks until work queued at higher
                // priority, including layout and render, has run. Any dispatcher failure is
                // ignored.
                uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
            }
            catch { }
        }

        /// <summary>
        /// Adds half of elementWidth to both axes, giving the centre of a square element. Example:
        /// Left 10, Top 20, width 40 gives (30, 40). If Left or Top is unset, the result is NaN.
        /// </summary>
        public static Point GetCanvasLocation(this UIElement uiElement, double elementWidth = 0)
        {
            return new Point(Canvas.GetLeft(uiElement) + elementWidth / 2, Canvas.GetTop(uiElement) + elementWidth / 2);
        }
    }
}
