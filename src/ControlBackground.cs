using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    /// <summary>
    /// The brush of a control part (background, foreground, stroke), kept in the settings file and
    /// edited with ControlBackgroundEditor: none, a colour, a gradient or an image file.
    /// </summary>
    public class ControlBackground
    {
        private LinearGradientSettings linearGradient;
        private RadialGradientSettings radialGradient;

        public ControlBackground()
        {
            this.BackgroundType = ControlBackgroundType.None;
            this.Color = new Color();
        }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ControlBackgroundType BackgroundType { get; set; }

        public Color Color { get; set; }

        public string FilePath { get; set; }

        /// <summary>
        /// Created on first read, so callers never receive null.
        /// </summary>
        public LinearGradientSettings LinearGradient
        {
            get
            {
                if (this.linearGradient == null) this.linearGradient = new LinearGradientSettings();
                return this.linearGradient;
            }
            set { this.linearGradient = value; }
        }

        public RadialGradientSettings RadialGradient
        {
            get
            {
                if (this.radialGradient == null) this.radialGradient = new RadialGradientSettings();
                return this.radialGradient;
            }
            set { this.radialGradient = value; }
        }

        /// <summary>
        /// Builds a new brush for the current type, as Background.GetBrush does. Returns null for
        /// None, a missing or unreadable image file, or a failure while building the brush.
        /// </summary>
        public Brush GetBrush()
        {
            switch (this.BackgroundType)
            {
                case ControlBackgroundType.Color:
                    return new SolidColorBrush(this.Color);
                case ControlBackgroundType.LinearGradient:
                    return this.LinearGradient.Brush;
                case ControlBackgroundType.RadialGradient:
                    return this.RadialGradient.Brush;
                case ControlBackgroundType.Image:
                    string path = App.GetUrl(this.FilePath);
                    if (!X.IO.FileExists(path)) return null;
                    if (!X.Imaging.IsImageFile_String(path)) return null;
                    try
                    {
                        return new ImageBrush() { ImageSource = new BitmapImage(new Uri(path, UriKind.Relative)) };
                    }
                    catch (Exception e)
                    {
                        App.ReportException(e);
                        return null;
                    }
                default:
                    return null;
            }
        }

        public override string ToString()
        {
            string name = String.Format(Protection.StringTable.Get(20094), typeof(ControlBackgroundType).Name, this.BackgroundType);
            return App.ConfigText(name);
        }
    }
}
