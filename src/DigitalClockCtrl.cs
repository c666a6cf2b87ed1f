/*
 * Declares a WPF control with no logic of its own, whose look comes entirely from its default
 * style.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    public class DigitalClockCtrl : Control
    {
        static DigitalClockCtrl()
        {
            // Points the default style key at this type so WPF looks up a theme style keyed by
            // DigitalClockCtrl.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DigitalClockCtrl), new FrameworkPropertyMetadata(typeof(DigitalClockCtrl)));
        }

        public DigitalClockCtrl()
        {

        }
    }
}
