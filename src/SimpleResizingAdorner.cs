using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// UIElement 调整器
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class SimpleResizingAdorner : Adorner
    {
        #region 声明

        private Thumb cornerThumb;
        private Thumb centerThumb;
        private Border border;
        private VisualCollection visualChildren;

        private double thumbWidth = 24;
        private double thumbHeight = 24;
        private bool canMove = true;
        #endregion

        #region 事件

        /// <summary>
        /// 动作发生
        /// </summary>
        public static readonly RoutedEvent AdornerActionEventEvent = EventManager.RegisterRoutedEvent(
           "AdornerActionEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SimpleResizingAdorner));



        /// <summary>
        /// 动作发生
        /// </summary>
        public event RoutedEventHandler AdornerActionEvent
        {
            add { AddHandler(AdornerActionEventEvent, value); }
            remove { RemoveHandler(AdornerActionEventEvent, value); }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static SimpleResizingAdorner()
        {
            LicenseManager.Validate(typeof(SimpleResizingAdorner));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="adornedElement"></param>
        public SimpleResizingAdorner(UIElement adornedElement, bool canMove = true)
            : base(adornedElement)
        {
            // Snapping and layout rounding keep the 1-pixel border and the handles crisp at
            // fractional positions.
            SnapsToDevicePixels = true;
            UseLayoutRounding = true;
            this.canMove = canMove;
            visualChildren = new VisualCollection(this);

            // Add handles to the corners
            BuildAdornerCorner(ref cornerThumb, Cursors.SizeNWSE, Protection.StringTable.Get(33892) /*TB.AdornerCorner*/);
            cornerThumb.DragDelta += new DragDeltaEventHandler(Corner_DragDelta);

            // Add handles to the center
            if (canMove)
            {
                BuildAdornerCorner(ref centerThumb, Cursors.SizeAll, Protection.StringTable.Get(33942) /*TB.AdornerCenter*/);
                centerThumb.DragDelta += new DragDeltaEventHandler(Center_DragDelta);
            }

            border = new Border();
            border.BorderThickness = new Thickness(1);
            border.CornerRadius = new CornerRadius(2);
            border.BorderBrush = new SolidColorBrush(Color.FromArgb(155, 255, 0, 0));

            visualChildren.Add(border);
        }
        #endregion

        #region 事件回调
        /// <summary>
        /// 角落设计器触发拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void Corner_DragDelta(object sender, DragDeltaEventArgs args)
        {
            FrameworkElement fElement = this.AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            // Only FrameworkElements have Width and Height to edit, so other adorned elements
            // ignore the drag.
            if (fElement == null || hitThumb == null) return;

            // Ensure that the Width and Height are properly initialized after the resize.
            EnforceValidSize(fElement);
            // Change the size by the amount the user drags the mouse, as long as it's larger 
            // than the width or height of an adorner, respectively.
            fElement.Width = Math.Max(fElement.Width + args.HorizontalChange, hitThumb.DesiredSize.Width);
            // The lower bound is the handle's own desired size, so the element can never shrink
            // below the grip used to resize it.
            fElement.Height = Math.Max(args.VerticalChange + fElement.Height, hitThumb.DesiredSize.Height);
            // The saved size and location are refreshed on every drag step, so the settings always
            // match what is on screen.
            if (fElement is IControl)
            {
                (fElement as IControl).UserSettings.MenuButton.Size = new Size(fElement.Width, fElement.Height);
                (fElement as IControl).UserSettings.Location = new Point(Canvas.GetLeft(fElement), Canvas.GetTop(fElement));
            }
            RaiseCustomResizeEvents();
        }

        /// <summary>
        /// 移动拖动触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Center_DragDelta(object sender, DragDeltaEventArgs args)
        {
            if (!canMove) return;
            FrameworkElement fElement = this.AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            if (fElement == null || hitThumb == null) return;
            double left = Canvas.GetLeft(fElement);
            // Canvas.Left/Top are NaN when never set. Treating them as 0 avoids NaN positions, so
            // the first move starts from the canvas origin.
            if (double.IsNaN(left)) left = 0;
            double top = Canvas.GetTop(fElement);
            if (double.IsNaN(top)) top = 0;
            Canvas.SetLeft(fElement, left + args.HorizontalChange);
            Canvas.SetTop(fElement, top + args.VerticalChange);
            if (fElement is IControl)
            {
                (fElement as IControl).UserSettings.MenuButton.Size = new Size(fElement.Width, fElement.Height);
                (fElement as IControl).UserSettings.Location = new Point(Canvas.GetLeft(fElement), Canvas.GetTop(fElement));
            }
            RaiseCustomResizeEvents();
        }

        #endregion

        #region 重写方法
        /// <summary>
        /// Arrange the Adorners.
        /// </summary>
        /// <param name="finalSize"></param>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // desiredWidth and desiredHeight are the width and height of the element that's being adorned.  
            // These will be used to place the ResizingAdorner at the corners of the adorned element.
            double desiredWidth = AdornedElement.DesiredSize.Width;
            double desiredHeight = AdornedElement.DesiredSize.Height;

            // The handle sits 20 px in from the bottom-right but is 24 px wide, so it overhangs
            // the element by 4 px. For example, a 200 by 100 element puts it at (180, 80).
            cornerThumb.Arrange(new Rect(desiredWidth - 20, desiredHeight - 20, thumbWidth, thumbHeight));
            // Centres a 24 by 24 handle. For example, a 200 by 100 element puts it at (88, 38).
            if (canMove) centerThumb.Arrange(new Rect((desiredWidth - 24) / 2, (desiredHeight - 24) / 2, 24, 24));

            // The border is inflated by 2 px on each side so it is drawn just outside the element
            // instead of over its edge.
            border.Arrange(new Rect(-2, -2, desiredWidth + 4, desiredHeight + 4));
            return finalSize; ;
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// Helper to build the resizing adorner thumbs.
        /// </summary>
        /// <param name="cornerThumb"></param>
        /// <param name="cursor"></param>
        private void BuildAdornerCorner(ref Thumb cornerThumb, Cursor cursor, string style)
        {
            // An existing thumb is kept, so a repeat call adds no second visual child.
            if (cornerThumb != null) return;

            cornerThumb = new Thumb();

            // Set some arbitrary visual characteristics.
            if (!X.String.IsEmpty(style)) cornerThumb.Style = (Style)FindResource(style);
            cornerThumb.Cursor = cursor;

            visualChildren.Add(cornerThumb);
        }

        /// <summary>
        /// Ensures that the Width and Height are properly initialized after the resize.
        /// </summary>
        /// <param name="element"></param>
        private void EnforceValidSize(FrameworkElement element)
        {
            if (element.Width.Equals(Double.NaN)) element.Width = element.DesiredSize.Width;

            if (element.Height.Equals(Double.NaN)) element.Height = element.DesiredSize.Height;

            FrameworkElement parent = element.Parent as FrameworkElement;
            if (parent != null)
            {
                // Caps the element to the parent's current size, so a resize cannot grow past the
                // visible container.
                element.MaxHeight = parent.ActualHeight;
                element.MaxWidth = parent.ActualWidth;
            }
        }

        /// <summary>
        /// 引发事件
        /// </summary>
        private void RaiseCustomResizeEvents()
        {
            RoutedEventArgs newevent = new RoutedEventArgs(SimpleResizingAdorner.AdornerActionEventEvent, this);
            this.RaiseEvent(newevent);
        }
        #endregion

        #region 重写
        /// <summary>
        /// Override.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                // The border and thumbs live in visualChildren. Without these overrides WPF would
                // neither render them nor hit-test them.
                return visualChildren.Count;
            }
        }

        /// <summary>
        /// Override.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            return visualChildren[index];
        }

        #endregion
    }
}
