/*
 * Holds an on/off flag and horizontal and vertical scale factors, defaulting to disabled at scale
 * 1.
 */
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace LorroTra {
    public class ScaleSettings {
        public bool Enabled { get; set; }
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }

        public ScaleSettings() {
            Enabled = false;
            ScaleX = 1;
            ScaleY = 1;
        }
    }
}
