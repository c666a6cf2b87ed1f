using System.Windows.Media;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace LorroTra
{
    /// <summary>
    /// The drop shadow of a control part, kept in the settings file and copied onto a
    /// DropShadowEffect by DropShadowEffectExtensions.Set when Enabled. The defaults are those of
    /// a new DropShadowEffect.
    /// </summary>
    public class DropShadowSettings
    {
        public DropShadowSettings()
        {
            Enabled = false;
            BlurRadius = 5;
            Color = Colors.Black;
            Direction = 315;
            Opacity = 1;
            ShadowDepth = 5;
        }

        [PropertyOrder(1)]
        public bool Enabled { get; set; }
        [PropertyOrder(2)]
        public Color Color { get; set; }
        [PropertyOrder(3)]
        public double BlurRadius { get; set; }
        [PropertyOrder(4)]
        public double Direction { get; set; }
        [PropertyOrder(5)]
        public double Opacity { get; set; }
        [PropertyOrder(6)]
        public double ShadowDepth { get; set; }
    }
}
