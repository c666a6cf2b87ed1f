/*
 * Serializable description of a linear gradient: two end points plus a map from stop offset to
 * colour. A fresh WPF LinearGradientBrush is built from these on demand. A null colour map is
 * replaced on first read by a white-to-black default, so readers never see null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Xps;
using System.IO.Packaging;
using System.Windows.Controls;
using System.Windows.Media;
using System.Printing;
using Newtonsoft.Json;

namespace LorroTra
{
    public class LinearGradientSettings
    {
        Point _startPoint;
        public Point StartPoint
        {
            get { return _startPoint; }
            set { _startPoint = value; }
        }


        private Point _endPoint;
        public Point EndPoint
        {
            get { return _endPoint; }
            set { _endPoint = value; }
        }


        /// <summary>
        /// Keyed by stop offset, so the map can never hold two stops at the same offset.
        /// </summary>
        private Dictionary<double, Color> _gradientColors;
        public Dictionary<double, Color> GradientColors
        { 
            get 
            {
                if (_gradientColors == null)
                {
                    this._gradientColors = new Dictionary<double, Color>();

                    this._gradientColors.Add(0, Colors.White);
                    this._gradientColors.Add(1, Colors.Black);
                }
                return _gradientColors; 
            }
            set { _gradientColors = value; }
        }

        /// <summary>
        /// 画刷
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public LinearGradientBrush Brush
        {
            // Builds a new brush on every read, so changes to these settings appear only in
            // brushes fetched afterwards. Stops are added in the dictionary's enumeration order,
            // each colour placed at its key's offset.
            get
            {
                LinearGradientBrush ret = new LinearGradientBrush();
                ret.StartPoint = this._startPoint;
                ret.EndPoint = this._endPoint;

                foreach (var key in this.GradientColors.Keys)
                {
                    Double gradientOffset = (Double)key;

                    ret.GradientStops.Add(new GradientStop(this.GradientColors[gradientOffset], gradientOffset));

                }
                return ret;
            }
        }

        public override string ToString()
        {
            return "";
        }

        public LinearGradientSettings()
        {
            // Going from (0,0) to (1,1) runs diagonally from top-left to bottom-right under the
            // brush's default relative mapping. Assigning null to GradientColors defers to the
            // lazy white-to-black default.
            this.StartPoint = new Point(0, 0);
            this.EndPoint = new Point(1, 1);
            this.GradientColors = null;
        }
    }
}
