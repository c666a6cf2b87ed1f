using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;

namespace LorroTra
{
    /// <summary>
    /// Adorner that draws four corner resize thumbs and, when moving is allowed, a centre move
    /// thumb over one element placed on a Canvas. Every drag writes the new size and position back
    /// to the element's UserSettings when it is an IControl, then raises AdornerActionEvent.
    /// </summary>
    public class ResizingAdorner : Adorner
    {
        // Resizing adorner uses Thumbs for visual elements.
        // The Thumbs have built-in mouse input handling.
        private Thumb topLeft, topRight, bottomLeft, bottomRight, middle;
        // To store and manage the adorner's visual children.
        private VisualCollection visualChildren;
        /// <summary>
        /// Thumb size used only for arranging; the resize floor comes from each thumb's DesiredSize
        /// instead.
        /// </summary>
        private double thumbWidth = 24;
        private double thumbHeight = 24;
        private bool canMoveElement = true;


        #region AdornerActionEvent
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent AdornerActionEventEvent = EventManager.RegisterRoutedEvent(
            "AdornerActionEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ResizingAdorner));

        public event RoutedEventHandler AdornerActionEvent
        {
            add { AddHandler(AdornerActionEventEvent, value); }
            remove { RemoveHandler(AdornerActionEventEvent, value); }
        }

        #endregion

        //----------------------------------------------------------------------
        //
        // Constructors
        //
        //----------------------------------------------------------------------

        public ResizingAdorner(UIElement adornedElement, bool canMove = true)
            : base(adornedElement)
        {
            // Thumb visibility is set only in ArrangeOverride, so a visibility change of the
            // element must force a new arrange pass.
            adornedElement.IsVisibleChanged += AdornedElement_IsVisibleChanged;
            SnapsToDevicePixels = true;
            UseLayoutRounding = true;
            canMoveElement = canMove;
            visualChildren = new VisualCollection(this);

            // Thumbs are added to visualChildren in this order, which is the index order
            // GetVisualChild serves.
            BuildAdornerCorner(ref topLeft, Cursors.SizeNWSE, "ResizeElementThumb");
            BuildAdornerCorner(ref topRight, Cursors.SizeNESW, "ResizeElementThumbRight");
            BuildAdornerCorner(ref bottomLeft, Cursors.SizeNESW, "ResizeElementThumbLeft");
            BuildAdornerCorner(ref bottomRight, Cursors.SizeNWSE, "ResizeElementThumbBotRight");
            // The move thumb exists only when moving is allowed; middle stays null otherwise, so
            // every later use of it is guarded.
            if (canMoveElement) BuildAdornerCorner(ref middle, Cursors.SizeAll, "ResizeElementThumbMove");
            // Add handlers for resizing.
            bottomLeft.DragDelta += new DragDeltaEventHandler(HandleBottomLeft);
            bottomRight.DragDelta += new DragDeltaEventHandler(HandleBottomRight);
            topLeft.DragDelta += new DragDeltaEventHandler(HandleTopLeft);
            topRight.DragDelta += new DragDeltaEventHandler(HandleTopRight);
            // The move thumb reuses the DragDelta path, so a drag moves the element rather than
            // reporting a click.
            if (canMoveElement) middle.DragDelta += new DragDeltaEventHandler(HandleClick);
        }

        #region Handlers
        private void HandleBottomRight(object sender, DragDeltaEventArgs args)
        {
            FrameworkElement element = AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            // A non-FrameworkElement has no Width or Height to set, so the drag is ignored.
            if (element == null || hitThumb == null) return;

            // Ensure that the Width and Height are properly initialized after the resize.
            EnforceSize(element);

            // Change the size by the amount the user drags the mouse, as long as it's larger 
            // than the width or height of an adorner, respectively.
            element.Width = Math.Max(element.Width + args.HorizontalChange, hitThumb.DesiredSize.Width);
            // Size is clamped to no smaller than the thumb, so dragging past the opposite edge
            // stops at that size instead of going negative.
            element.Height = Math.Max(args.VerticalChange + element.Height, hitThumb.DesiredSize.Height);
            // Keeps the stored size and location in step with the element so saved layouts match
            // what is shown.
            if (element is IControl)
            {
                (element as IControl).UserSettings.MenuButton.Size = new Size(element.Width, element.Height);
                (element as IControl).UserSettings.Location = new Point(Canvas.GetLeft(element), Canvas.GetTop(element));
            }
            raiseAdornerEvent();
        }

        private void HandleTopRight(object sender, DragDeltaEventArgs args)
        {
            FrameworkElement element = AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            if (element == null || hitThumb == null) return;

            // Ensure that the Width and Height are properly initialized after the resize.
            EnforceSize(element);

            // Change the size by the amount the user drags the mouse, as long as it's larger 
            // than the width or height of an adorner, respectively.
            element.Width = Math.Max(element.Width + args.HorizontalChange, hitThumb.DesiredSize.Width);

            // Dragging the top-right thumb with a positive VerticalChange makes the element
            // smaller here, the opposite of the bottom-right thumb.
            double old_height = element.Height;
            double new_height = Math.Max(element.Height - args.VerticalChange, hitThumb.DesiredSize.Height);
            double old_top = Canvas.GetTop(element);
            // An unset Canvas.Top reads as NaN; treating it as 0 keeps the arithmetic below from
            // turning the position into NaN.
            if (double.IsNaN(old_top)) old_top = 0;
            element.Height = new_height;
            // Top moves by the negative of the height change, so the bottom edge stays put.
            // Example: top 100, height 50 grown to 70 gives top 80, bottom still 150.
            Canvas.SetTop(element, old_top - (new_height - old_height));
            if (element is IControl)
            {
                (element as IControl).UserSettings.MenuButton.Size = new Size(element.Width, element.Height);
                (element as IControl).UserSettings.Location = new Point(Canvas.GetLeft(element), Canvas.GetTop(element));
            }
            raiseAdornerEvent();
        }

        private void HandleTopLeft(object sender, DragDeltaEventArgs args)
        {
            FrameworkElement element = AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            if (element == null || hitThumb == null) return;

            // Ensure that the Width and Height are properly initialized after the resize.
            EnforceSize(element);

            // Change the size by the amount the user drags the mouse, as long as it's larger 
            // than the width or height of an adorner, respectively.
            double old_width = element.Width;
            // Width is taken from the clamped value, so once the minimum is reached the left edge
            // stops moving as well.
            double new_width = Math.Max(element.Width - args.HorizontalChange, hitThumb.DesiredSize.Width);
            double old_left = Canvas.GetLeft(element);
            if (double.IsNaN(old_left)) old_left = 0;
            element.Width = new_width;
            // Shifting left by the width change keeps the right edge fixed. Example: left 40,
            // width 100 grown to 120 gives left 20.
            Canvas.SetLeft(element, old_left - (new_width - old_width));

            double old_height = element.Height;
            double new_height = Math.Max(element.Height - args.VerticalChange, hitThumb.DesiredSize.Height);
            double old_top = Canvas.GetTop(element);
            if (double.IsNaN(old_top)) old_top = 0;
            element.Height = new_height;
            Canvas.SetTop(element, old_top - (new_height - old_height));
            if (element is IControl)
            {
                (element as IControl).UserSettings.MenuButton.Size = new Size(element.Width, element.Height);
                (element as IControl).UserSettings.Location = new Point(Canvas.GetLeft(element), Canvas.GetTop(element));
            }
            raiseAdornerEvent();
        }

        private void HandleBottomLeft(object sender, DragDeltaEventArgs args)
        {
            FrameworkElement element = AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            if (element == null || hitThumb == null) return;

            // Ensure that the Width and Height are properly initialized after the resize.
            EnforceSize(element);

            // Change the size by the amount the user drags the mouse, as long as it's larger 
            // than the width or height of an adorner, respectively.
            element.Height = Math.Max(args.VerticalChange + element.Height, hitThumb.DesiredSize.Height);

            double old_width = element.Width;
            // The width shrinks with rightward motion and Left shifts to match, so this thumb
            // moves the left side like the top-left thumb.
            double new_width = Math.Max(element.Width - args.HorizontalChange, hitThumb.DesiredSize.Width);
            double old_left = Canvas.GetLeft(element);
            if (double.IsNaN(old_left)) old_left = 0;
            element.Width = new_width;
            Canvas.SetLeft(element, old_left - (new_width - old_width));
            if (element is IControl)
            {
                (element as IControl).UserSettings.MenuButton.Size = new Size(element.Width, element.Height);
                (element as IControl).UserSettings.Location = new Point(Canvas.GetLeft(element), Canvas.GetTop(element));
            }
            raiseAdornerEvent();
        }

        private void HandleClick(object sender, DragDeltaEventArgs args)
        {
            // The handler is only attached when moving is allowed; this check repeats that guard.
            if (!canMoveElement) return;
            FrameworkElement element = AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            if (element == null || hitThumb == null) return;

            double old_left = Canvas.GetLeft(element);
            if (double.IsNaN(old_left)) old_left = 0;
            double old_top = Canvas.GetTop(element);
            if (double.IsNaN(old_top)) old_top = 0;
            // Moving changes only position; size is written back too so both stored values stay
            // consistent.
            Canvas.SetLeft(element, old_left + args.HorizontalChange);
            Canvas.SetTop(element, old_top + args.VerticalChange);
            if (element is IControl)
            {
                (element as IControl).UserSettings.MenuButton.Size = new Size(element.Width, element.Height);
                (element as IControl).UserSettings.Location = new Point(Canvas.GetLeft(element), Canvas.GetTop(element));
            }
            raiseAdornerEvent();
        }
        #endregion

        #region Arrange
        private void AdornedElement_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            InvalidateArrange();
        }
        // Arrange the Adorners.
        protected override Size ArrangeOverride(Size finalSize)
        {
            // A hidden or collapsed element hides every thumb but leaves them where they were last
            // arranged.
            if (AdornedElement.Visibility != Visibility.Visible)
            {
                topLeft.Visibility = Visibility.Hidden;
                topRight.Visibility = Visibility.Hidden;
                bottomLeft.Visibility = Visibility.Hidden;
                bottomRight.Visibility = Visibility.Hidden;
                if (middle != null) middle.Visibility = Visibility.Hidden;
            }
            else
            {
                // Positions come from DesiredSize, not ActualSize, so thumbs follow the measured
                // size of the element.
                double desiredWidth = AdornedElement.DesiredSize.Width;
                double desiredHeight = AdornedElement.DesiredSize.Height;
                // Each corner thumb is centred on its corner by offsetting half its size. With 24
                // the offset is 12.
                topLeft.Arrange(new Rect(-thumbWidth / 2, -thumbHeight / 2, thumbWidth, thumbHeight));
                topRight.Arrange(new Rect(desiredWidth - thumbWidth / 2, -thumbHeight / 2, thumbWidth, thumbHeight));
                bottomLeft.Arrange(new Rect(-thumbWidth / 2, desiredHeight - thumbHeight / 2, thumbWidth, thumbHeight));
                bottomRight.Arrange(new Rect(desiredWidth - thumbWidth / 2, desiredHeight - thumbHeight / 2, thumbWidth, thumbHeight));
                topLeft.Visibility = Visibility.Visible;
                topRight.Visibility = Visibility.Visible;
                bottomLeft.Visibility = Visibility.Visible;
                bottomRight.Visibility = Visibility.Visible;
                if (canMoveElement)
                {
                    // Centre thumb: (width - 24) / 2 puts it in the middle; a 100-wide element
                    // places it at 38.
                    middle.Arrange(new Rect((desiredWidth - thumbWidth) / 2,
                        (desiredHeight - thumbHeight) / 2, thumbWidth, thumbHeight));
                    middle.Visibility = Visibility.Visible;
                }
            }
            return finalSize;
        }
        #endregion

        #region helper
        private void BuildAdornerCorner(ref Thumb cornerThumb, System.Windows.Input.Cursor customizedCursor, string thumbStyle)
        {
            // A thumb already built is kept, so repeated calls add no duplicate visual children.
            if (cornerThumb != null) return;

            cornerThumb = new Thumb();

            // FindResource throws when the named style cannot be found in reach of the adorner.
            if (!X.String.IsEmpty(thumbStyle)) cornerThumb.Style = (Style)FindResource(thumbStyle);
            cornerThumb.Cursor = customizedCursor;

            visualChildren.Add(cornerThumb);
        }
        // Helper method to ensure the Widths and Heights are initialized.  Sizing to content produces
        // Width and Height as Double.NaN.  Thumbs need these values in their rendering, so
        // this checks and converts them to the desired size.
        private void EnforceSize(FrameworkElement element)
        {
            // Equals is used because NaN == NaN is false; Equals returns true for two NaN values.
            if (element.Width.Equals(Double.NaN))
                element.Width = element.DesiredSize.Width;
            if (element.Height.Equals(Double.NaN))
                element.Height = element.DesiredSize.Height;

            // Limit the size to the parent region.
            FrameworkElement designerRegion = element.Parent as FrameworkElement;
            if (designerRegion != null)
            {
                element.MaxHeight = designerRegion.ActualHeight;
                element.MaxWidth = designerRegion.ActualWidth;
            }
        }

        private void raiseAdornerEvent()
        {
            // The adorner is the source, and the event bubbles up from the adorner layer.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(AdornerActionEventEvent, this);

            // Raise the routed event
            RaiseEvent(newEventArgs);
        }
        #endregion


        // Override the VisualChildrenCount and GetVisualChild properties to interface with 
        // the adorner's visual collection.

        protected override int VisualChildrenCount { get { return visualChildren.Count; } }
        protected override Visual GetVisualChild(int index) { return visualChildren[index]; }
    }
}
