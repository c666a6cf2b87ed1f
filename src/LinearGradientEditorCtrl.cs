/*
 * A WPF canvas for editing a linear gradient. It shows two draggable end handles joined by a drawn
 * line, plus smaller draggable stop handles kept on that line. Each handle's Tag holds a
 * GradientStop with its colour and offset. Settings supplies the start and end points and colours
 * when it is assigned or the canvas first gets a size, and edits flow back into it. Every drag,
 * colour change or delete rebuilds Settings.GradientColors, StartPoint and EndPoint through
 * UpdateBrush and repaints the background.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;


#pragma warning disable 1591

namespace LorroTra
{
    /*!
     * \ingroup CustomControl
     * Linear gradient editor
     */
     [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class LinearGradientEditorCtrl : Canvas
    {
        #region Constructor

        static LinearGradientEditorCtrl()
        {
            // Runs once per type, before any instance exists, so licence validation happens ahead
            // of the first construction.
            LicenseManager.Validate(typeof(LinearGradientEditorCtrl));
        }

        public LinearGradientEditorCtrl()
        {
            Protection.Runtime.Initialize();
            SnapsToDevicePixels = true;
            // Initialize
            this.normalBrush = Brushes.White;
            this.selectedBrush = Brushes.Red;

            // Pen for the line OnRender draws between the two end handles.
            this.linePen = new Pen(Brushes.Red, 1.0);
            this.startEllipse = new Ellipse();
            this.startEllipse.Fill = this.normalBrush;
            this.startEllipse.Stroke = Brushes.Black;
            this.startEllipse.Width = this.endPointSize;
            this.startEllipse.Height = this.endPointSize;
            this.startEllipse.PreviewMouseDown += this.Element_PreviewMouseDown;
            this.startEllipse.PreviewMouseMove += this.Element_PreviewMouseMove;
            this.startEllipse.PreviewMouseUp += this.Element_PreviewMouseUp;
            // The end handles carry a GradientStop only for their colour; UpdateBrush always
            // writes them at offsets 0 and 1.
            this.startEllipse.Tag = new GradientStop();
            // Shifting by half the size centres the ellipse on its Canvas.Left/Top point, so
            // handle positions and the drawn line share the same coordinates.
            this.startEllipse.RenderTransform = new TranslateTransform(-this.endPointSize / 2.0, -this.endPointSize / 2.0);

            this.endEllipse = new Ellipse();
            this.endEllipse.Fill = this.normalBrush;
            this.endEllipse.Stroke = Brushes.Black;
            this.endEllipse.Width = this.endPointSize;
            this.endEllipse.Height = this.endPointSize;
            this.endEllipse.PreviewMouseDown += this.Element_PreviewMouseDown;
            this.endEllipse.PreviewMouseMove += this.Element_PreviewMouseMove;
            this.endEllipse.PreviewMouseUp += this.Element_PreviewMouseUp;
            this.endEllipse.Tag = new GradientStop();
            this.endEllipse.RenderTransform = new TranslateTransform(-this.endPointSize / 2.0, -this.endPointSize / 2.0);

            this.Children.Add(startEllipse);
            this.Children.Add(endEllipse);

            // Settings are applied only once the canvas has a real size, so layout triggers the
            // first placement.
            this.SizeChanged += this.LinearGradientEditorCtrl_SizeChanged;
        }

        #endregion

        #region Event

        /// <summary>
        /// Raised while dragging the start handle, with its position as a fraction of the canvas
        /// size.
        /// </summary>
        public event GEC_ElementChangedLocationDelegate StartPointChangedEvent;
        public event GEC_ElementChangedLocationDelegate EndPointChangedEvent;
        public event GEC_SelectElementDelegate SelectElementEvent;

        #endregion

        #region Public Function

        public LinearGradientSettings Settings
        {
            // Creates an empty settings object on first read, so callers never get null.
            get
            {
                if (settings == null)
                    settings = new LinearGradientSettings();
                return settings;
            }
            set
            {
                this.settings = value;
                // Dropping all children discards every stop handle. Only the two end handles are
                // added back, and the new settings recreate the stops.
                this.Children.Clear();
                this.Children.Add(endEllipse);
                this.Children.Add(startEllipse);
                // Clearing the flag lets InitializeFromSettings run again; if the canvas has no
                // size yet, it runs later from SizeChanged.
                isInitialized = false;
                InitializeFromSettings();
            }
        }

        public void SetNewColor(Color color)
        {
            // With nothing selected there is no stop to recolour.
            if (this.selectedEllipse == null)
                return;

            (this.selectedEllipse.Tag as GradientStop).Color = color;
            UpdateBrush();
        }

        /// <summary>
        /// Takes a position as fractions of the canvas size, clamps it in pixels, and writes the
        /// clamped fractions back. For example, on a 200-wide canvas a left of 1.2 gives 240 px,
        /// which is clamped to 210, so left returns as 1.05.
        /// </summary>
        public void MoveStartPoint(ref double left, ref double top)
        {
            double newLeft = left * this.ActualWidth;
            double newTop = top * this.ActualHeight;
            UpdateStartEndPoint(ref newLeft, ref newTop);

            left = newLeft / this.ActualWidth;
            top = newTop / this.ActualHeight;

            Canvas.SetLeft(startEllipse, newLeft);
            Canvas.SetTop(startEllipse, newTop);

            // Stops are placed by offset along the line, so they must follow the moved end point
            // before the brush is rebuilt.
            UpdateElementLocations();
            UpdateBrush();
        }

        /// <summary>
        /// Same steps as MoveStartPoint, applied to the end handle.
        /// </summary>
        public void MoveEndPoint(ref double left, ref double top)
        {
            double newLeft = left * this.ActualWidth;
            double newTop = top * this.ActualHeight;
            UpdateStartEndPoint(ref newLeft, ref newTop);

            left = newLeft / this.ActualWidth;
            top = newTop / this.ActualHeight;

            Canvas.SetLeft(endEllipse, newLeft);
            Canvas.SetTop(endEllipse, newTop);

            UpdateElementLocations();
            UpdateBrush();
        }

        /// <summary>
        /// Adds a stop handle. Passing updateBrush false lets InitializeFromSettings add stops
        /// without UpdateBrush clearing the collection it is iterating.
        /// </summary>
        public void AddElement(GradientStop gradientStop = null, bool updateBrush = false)
        {
            Ellipse ellipse = new Ellipse();
            ellipse.Fill = this.normalBrush;
            ellipse.Stroke = Brushes.Black;
            ellipse.Width = this.stopPointSize;
            ellipse.Height = this.stopPointSize;

            ellipse.PreviewMouseDown += this.Element_PreviewMouseDown;
            ellipse.PreviewMouseMove += this.Element_PreviewMouseMove;
            ellipse.PreviewMouseUp += this.Element_PreviewMouseUp;
            // Stop handles are smaller than end handles but are centred on their point the same
            // way.
            ellipse.RenderTransform = new TranslateTransform(-this.stopPointSize / 2.0, -this.stopPointSize / 2.0);
            ellipse.ToolTipOpening += this.Element_ToolTipOpening;
            ellipse.ToolTip = new ToolTip() { Content = Protection.StringTable.Get(152128) };

            if (gradientStop == null)
                ellipse.Tag = new GradientStop(Colors.Black, 0.5);
            else
                ellipse.Tag = new GradientStop(gradientStop.Color, gradientStop.Offset);

            // Position comes from the stop's offset and the current end points.
            PlaceElement(ellipse);

            this.Children.Add(ellipse);

            if (updateBrush)
                UpdateBrush();
        }
        private void Element_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // Refreshes the tooltip text with the current offset each time it opens.
            Ellipse ellipse = sender as Ellipse;
            (ellipse.ToolTip as ToolTip).Content = (ellipse.Tag as GradientStop).Offset.ToString(Protection.StringTable.Get(152144));
        }
        public void DeleteSelectedElement()
        {
            // The two end handles define the line and cannot be removed.
            if (selectedEllipse == null || selectedEllipse == endEllipse || selectedEllipse == startEllipse)
                return;
            this.Children.Remove(this.selectedEllipse);
            // Clearing the selection stops SetNewColor from writing to a removed handle.
            this.selectedEllipse = null;
            UpdateBrush();
        }
        /// <summary>
        /// Returns the fraction of the line length from the start point to (x, y), or -1 if the
        /// point lies outside the box spanned by the end points or the line has zero length. For
        /// example, with start (0,0) and end (100,0), the point (25,0) gives 0.25. Callers pass
        /// points already projected onto the line.
        /// </summary>
        public double GetOffset(double x, double y)
        {
            Point startLocation = startEllipse.GetCanvasLocation();
            Point endLocation = endEllipse.GetCanvasLocation();

            if (x < Math.Min(startLocation.X, endLocation.X) || x > Math.Max(startLocation.X, endLocation.X) || y < Math.Min(startLocation.Y, endLocation.Y) || y > Math.Max(startLocation.Y, endLocation.Y))
                return -1;

            double lineLength = GetLineLength();
            double distance = Math.Sqrt(Math.Pow(x - startLocation.X, 2) + Math.Pow(y - startLocation.Y, 2));

            if (lineLength > 0)
                return distance / lineLength;

            return -1;
        }
        private double GetLineLength()
        {
            Point startLocation = startEllipse.GetCanvasLocation();
            Point endLocation = endEllipse.GetCanvasLocation();

            return Math.Sqrt(Math.Pow(endLocation.X - startLocation.X, 2) + Math.Pow(endLocation.Y - startLocation.Y, 2));
        }

        #endregion

        #region Function

        /// <summary>
        /// Sets a handle's position to start + offset × (end − start). For example, offset 0.25
        /// between (0,0) and (200,100) gives (50,25).
        /// </summary>
        private void PlaceElement(Ellipse ellipse)
        {
            if (ellipse == null)
                return;

            GradientStop gradientStop = ellipse.Tag as GradientStop;
            if (gradientStop == null)
                return;

            double lineLength = GetLineLength();
            Point startLocation = startEllipse.GetCanvasLocation();
            Point endLocation = endEllipse.GetCanvasLocation();

            double left = startLocation.X + gradientStop.Offset * (endLocation.X - startLocation.X);
            double top = startLocation.Y + gradientStop.Offset * (endLocation.Y - startLocation.Y);

            Canvas.SetLeft(ellipse, left);
            Canvas.SetTop(ellipse, top);
        }
        /// <summary>
        /// Moves (x, y) to the nearest point on the start–end line. Horizontal and vertical lines
        /// are handled apart, because the general formula divides by the slope.
        /// </summary>
        private void ProjectOnLine(ref double x, ref double y)
        {
            Point startLocation = startEllipse.GetCanvasLocation();
            Point endLocation = endEllipse.GetCanvasLocation();

            double slope = (endLocation.Y - startLocation.Y) / (endLocation.X - startLocation.X);

            if (slope == 0)
            {
                y = startLocation.Y;
            }
            else if (Double.IsInfinity(slope))
            {
                x = startLocation.X;
            }
            else
            {
                double lineIntercept = startLocation.Y - slope * startLocation.X;
                double normalIntercept = y + x / slope;
                // Intersects the line with its perpendicular through the point. With start (0,0),
                // end (100,100) and point (60,40), the slope is 1, the line intercept is 0 and the
                // normal intercept is 100, so x = 100/2 = 50 and y = 50.
                x = (normalIntercept - lineIntercept) / (slope + 1 / slope);
                y = slope * x + lineIntercept;
            }
        }
        private void UpdateElementLocations()
        {
            // Repositions every stop handle after an end point moves, leaving the end handles
            // where they are.
            foreach (Ellipse ellipse in this.Children)
            {
                if (ellipse == startEllipse || ellipse == endEllipse)
                    continue;
                PlaceElement(ellipse);
            }
        }
        /// <summary>
        /// Clamps a pixel position to at most 10 pixels beyond each canvas edge. For example, on a
        /// 300-wide canvas a left of 320 becomes 310.
        /// </summary>
        public void UpdateStartEndPoint(ref double left, ref double top)
        {
            if (left < -10)
                left = -10;

            if (left > this.ActualWidth + 10)
                left = this.ActualWidth + 10;

            if (top < -10)
                top = -10;

            if (top > this.ActualHeight + 10)
                top = this.ActualHeight + 10;
        }
        #endregion

        #region Render

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // The canvas coordinates are the handle centres because of the render offset, so the
            // line runs centre to centre.
            Point startLocation = new Point(Canvas.GetLeft(startEllipse), Canvas.GetTop(startEllipse));
            Point endLocation = new Point(Canvas.GetLeft(endEllipse), Canvas.GetTop(endEllipse));
            dc.DrawLine(linePen, startLocation, endLocation);
        }

        #endregion

        #region Location function
        private void InitializeFromSettings()
        {
            // Returns without setting the flag when there is no size yet, so a later SizeChanged
            // can try again.
            if (this.ActualHeight == 0 || this.ActualWidth == 0)
                return;

            if (isInitialized)
                return;
            isInitialized = true;

            // Settings points are fractions of the canvas size and are scaled here to pixels.
            startEllipse.SetValue(Canvas.LeftProperty, this.ActualWidth * this.Settings.StartPoint.X);
            startEllipse.SetValue(Canvas.TopProperty, this.ActualHeight * this.Settings.StartPoint.Y);

            endEllipse.SetValue(Canvas.LeftProperty, this.ActualWidth * this.Settings.EndPoint.X);
            endEllipse.SetValue(Canvas.TopProperty, this.ActualHeight * this.Settings.EndPoint.Y);

            foreach (double d in Settings.GradientColors.Keys)
            {
                // Keys exactly 0 and 1 colour the end handles; every other key becomes a new stop
                // handle at that offset.
                if (d == 0)
                    (this.startEllipse.Tag as GradientStop).Color = Settings.GradientColors[d];
                else if (d == 1)
                    (this.endEllipse.Tag as GradientStop).Color = Settings.GradientColors[d];
                else
                    this.AddElement(new GradientStop(this.Settings.GradientColors[d], d), false);
            }

            this.Background = Settings.Brush;
        }

        private void UpdateBrush()
        {
            // The colour map is rebuilt from scratch from the handles, so it always matches what
            // is shown.
            Settings.GradientColors.Clear();

            // Add color for the first stop
            Color color = (this.startEllipse.Tag as GradientStop).Color;
            Settings.GradientColors.Add(0, color);
            // End points are stored as fractions of the canvas size, the same form
            // InitializeFromSettings reads.
            Settings.StartPoint = new Point(Canvas.GetLeft(startEllipse) / this.ActualWidth, Canvas.GetTop(startEllipse) / this.ActualHeight);

            // Add color for the last stop
            color = (this.endEllipse.Tag as GradientStop).Color;
            Settings.GradientColors.Add(1, color);
            Settings.EndPoint = new Point(Canvas.GetLeft(endEllipse) / this.ActualWidth, Canvas.GetTop(endEllipse) / this.ActualHeight);

            foreach (Ellipse ellipse in this.Children)
            {
                if (ellipse.Tag != null)
                    color = (ellipse.Tag as GradientStop).Color;
                if (ellipse == startEllipse || ellipse == endEllipse)
                    continue;

                Point startLocation = startEllipse.GetCanvasLocation();
                Point endLocation = endEllipse.GetCanvasLocation();
                Point p = ellipse.GetCanvasLocation();

                // A stop's offset is its distance from the start divided by the line length.
                double lineLength = Math.Sqrt(Math.Pow(endLocation.X - startLocation.X, 2) + Math.Pow(endLocation.Y - startLocation.Y, 2));
                double distance = Math.Sqrt(Math.Pow(p.X - startLocation.X, 2) + Math.Pow(p.Y - startLocation.Y, 2));

                if (lineLength > 0)
                {
                    double offset = distance / lineLength;
                    // Stops at 0 or 1 or beyond are left out, so they do not overwrite the end
                    // colours. Two stops with the same offset share one key, and the later child
                    // wins.
                    if (offset > 0 && offset < 1)
                        Settings.GradientColors[offset] = color;
                }
            }

            // Assigns the brush from the updated settings as the canvas background.
            this.Background = Settings.Brush;
        }

        private void SelectElement(Ellipse ellipse)
        {
            if (ellipse == null)
                return;

            if (this.selectedEllipse == ellipse)
                return;

            // Restores the normal fill on the previous selection, so only one handle is ever
            // highlighted.
            if (this.selectedEllipse != null)
                this.selectedEllipse.Fill = this.normalBrush;
            this.selectedEllipse = ellipse;
            this.selectedEllipse.Fill = this.selectedBrush;

            if (this.SelectElementEvent != null)
                this.SelectElementEvent(selectedEllipse, (selectedEllipse.Tag as GradientStop).Color);
        }

        #endregion

        #region Event Handler

        private void LinearGradientEditorCtrl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            InitializeFromSettings();
        }
        private void Element_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.isDragging = true;
            (sender as UIElement).CaptureMouse();
            // Drags are tracked as deltas from this position, measured in canvas coordinates.
            this.lastMousePosition = Mouse.GetPosition(this);
            this.SelectElement(sender as Ellipse);
        }

        private void Element_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            isDragging = false;
            (sender as UIElement).ReleaseMouseCapture();
            Ellipse ellipse = sender as Ellipse;
            // Closes the offset tooltip that dragging a stop may have opened.
            if (ellipse.ToolTip is ToolTip)
            {
                (ellipse.ToolTip as ToolTip).IsOpen = false;
            }
        }

        private void Element_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragging)
                return;

            Point mousePosition = Mouse.GetPosition(this);
            // The new position is the handle's current position plus the mouse movement since the
            // last event.
            double left = Canvas.GetLeft(sender as UIElement) + (mousePosition.X - lastMousePosition.X);
            double top = Canvas.GetTop(sender as UIElement) + (mousePosition.Y - lastMousePosition.Y);
            // Stored after each step, so the next delta is measured from here.
            lastMousePosition = mousePosition;

            Ellipse ellipse = sender as Ellipse;
            if (sender == this.startEllipse)
            {
                // End handles move freely within the clamped area, and the stops are repositioned
                // to follow them.
                this.UpdateStartEndPoint(ref left, ref top);

                ellipse.SetValue(Canvas.LeftProperty, left);
                ellipse.SetValue(Canvas.TopProperty, top);
                UpdateElementLocations();

                if (this.StartPointChangedEvent != null)
                    this.StartPointChangedEvent(this.startEllipse, new Point(left / this.ActualWidth, top / this.ActualHeight));
            }
            else if (sender == this.endEllipse)
            {
                this.UpdateStartEndPoint(ref left, ref top);

                ellipse.SetValue(Canvas.LeftProperty, left);
                ellipse.SetValue(Canvas.TopProperty, top);
                UpdateElementLocations();

                if (this.EndPointChangedEvent != null)
                    this.EndPointChangedEvent(this.endEllipse, new Point(left / this.ActualWidth, top / this.ActualHeight));
            }
            else
            {
                // Stop handles are snapped onto the line and accepted only strictly between the
                // ends; otherwise they stay where they were.
                ProjectOnLine(ref left, ref top);
                double offset = GetOffset(left, top);
                if (offset > 0 && offset < 1)
                {
                    ellipse.SetValue(Canvas.LeftProperty, left);
                    ellipse.SetValue(Canvas.TopProperty, top);
                    (ellipse.Tag as GradientStop).Offset = offset;
                    (ellipse.ToolTip as ToolTip).Content = (ellipse.Tag as GradientStop).Offset.ToString(Protection.StringTable.Get(152144));
                    (ellipse.ToolTip as ToolTip).IsOpen = true;
                }
            }

            // Runs after every drag step, for end handles and stops alike, so Settings and the
            // background track the drag live.
            UpdateBrush();
        }

        #endregion

        #region Field

        /// <summary>
        /// End handles are drawn larger than stop handles so they stand out.
        /// </summary>
        private double endPointSize = 12;
        private double stopPointSize = 10;

        private Ellipse startEllipse = null;
        private Ellipse endEllipse = null;

        private bool isDragging = false;
        /// <summary>
        /// Last mouse position during a drag, in canvas coordinates.
        /// </summary>
        private Point lastMousePosition;

        private Ellipse selectedEllipse = null;

        private Brush normalBrush = null;

        private Brush selectedBrush = null;

        private Pen linePen = null;

        /// <summary>
        /// Guards InitializeFromSettings so that later size changes do not add stop handles a
        /// second time.
        /// </summary>
        private bool isInitialized = false;

        private LinearGradientSettings settings = null;

        #endregion
    }
}
#pragma warning restore 1591
