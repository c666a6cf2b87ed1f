/*
 * Extension methods on WPF Window that measure, position and style it, partly through its Win32
 * handle. Sizes from Win32 and Screen come in device pixels and are scaled by the window's
 * PresentationSource transform into device-independent units. The centering methods chain:
 * ScaleAndCenterOverOwner sizes from the owner and calls SetSizeAndCenterOverOwner, which calls
 * CenterOverOwner. WindowInteropHelper gives a zero handle until the window's source exists, so
 * the handle-based methods are meant for a window that has been initialized.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace LorroTra
{
    /// <summary>
    /// http://stackoverflow.com/questions/2500345/how-to-get-size-of-the-area-of-a-wpf-window-excluding-the-title-bar-title-bar-bo
    /// http://stackoverflow.com/questions/10728826/get-desktop-rect-when-window-is-maximized-on-multiple-screens
    /// https://msdn.microsoft.com/en-us/library/windows/desktop/ms724283%28v=vs.85%29.aspx
    /// http://stackoverflow.com/questions/4364014/how-to-prevent-a-wpf-window-from-activating-and-bringing-the-owner-window-to-the
    /// http://stackoverflow.com/questions/3220934/how-to-get-wpf-window-main-handle
    /// http://stackoverflow.com/questions/6931946/how-to-center-a-wpf-popup-or-new-window-over-the-application-window
    /// http://stackoverflow.com/questions/805963/how-can-i-get-a-wpf-window-object-from-a-fe-control-on-it
    /// http://stackoverflow.com/questions/1386192/resizing-window-with-wpf-based-on-owner-window
    /// http://stackoverflow.com/questions/34591151/wpf-usercontrol-as-child-window (win == Window.GetWindow(uc))
    /// http://stackoverflow.com/questions/1352073/finding-the-window-handle-of-a-wpf-window
    /// http://stackoverflow.com/questions/2833793/getting-the-actual-size-of-a-wpf-window
    /// </summary>
    public static class WindowExtensions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Rect GetClientRect(this Window window)
        {
            // Win32 GetClientRect reports the client area in device pixels with Left and Top at
            // zero, so the differences below give its size.
            var windowHandle = new WindowInteropHelper(window).Handle;
            Win32Api.RECT winRect;
            Win32Api.GetClientRect(windowHandle, out winRect);

            PresentationSource presentationSource = PresentationSource.FromVisual(window);
            // At 144 DPI both factors are 96/144, so a client area of 1500 by 900 pixels becomes
            // 1000 by 600 units.
            double dpiScaleX = presentationSource.CompositionTarget.TransformFromDevice.M11;
            double dpiScaleY = presentationSource.CompositionTarget.TransformFromDevice.M22;

            double width = (winRect.Right - winRect.Left)*dpiScaleX;
            double height = (winRect.Bottom - winRect.Top)*dpiScaleY;

            // The rect sits at the origin because it describes the client area's size, not where
            // it lies on screen.
            return new Rect(0, 0, width, height);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Rect GetActualBounds(this Window window)
        {
            // When maximized, the result is the bounds of the screen that contains the center of
            // Left, Top, Width and Height, converted to device-independent units.
            if (window.WindowState == WindowState.Maximized)
            {
                // The center is converted with X.Screens.PointsToPixels so it can be compared with
                // Screen.Bounds, and the int cast drops the fraction.
                var windowCenterX = (int) X.Screens.PointsToPixels(window.Left + window.Width/2, X.LengthDirection.Horizontal);
                var windowCenterY = (int) X.Screens.PointsToPixels(window.Top + window.Height/2, X.LengthDirection.Vertical);

                System.Windows.Forms.Screen windowScreen = null;
                // With a single monitor the search is skipped; when no screen contains the center,
                // the first entry of AllScreens is used instead.
                if (System.Windows.Forms.SystemInformation.MonitorCount != 1)
                {
                    windowScreen =
                        System.Windows.Forms.Screen.AllScreens.Where(s => s.Bounds.Contains(windowCenterX, windowCenterY))
                            .FirstOrDefault();
                }

                if (windowScreen == null)
                {
                    windowScreen = System.Windows.Forms.Screen.AllScreens[0];
                }

                // Screen bounds are in device pixels and are converted to device-independent units.
                PresentationSource presentationSource = PresentationSource.FromVisual(window);
                // Without a PresentationSource the factor falls back to 1, leaving pixel values
                // unscaled.
                double dpiScaleX = presentationSource != null ? presentationSource.CompositionTarget.TransformFromDevice.M11 : 1.0;
                double dpiScaleY = presentationSource != null ? presentationSource.CompositionTarget.TransformFromDevice.M22 : 1.0;

                return new Rect(windowScreen.Bounds.Left*dpiScaleX, windowScreen.Bounds.Top*dpiScaleY,
                    windowScreen.Bounds.Width*dpiScaleX,
                    windowScreen.Bounds.Height*dpiScaleY);
            }

            // A minimized window gets an empty Rect at 0,0 with zero width and height.
            if (window.WindowState == WindowState.Minimized)
            {
                return new Rect();
            }

            // In normal state the rendered ActualWidth and ActualHeight are used rather than the
            // requested Width and Height.
            return new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.IntPtr Handle(this Window window)
        {
            return new WindowInteropHelper(window).Handle;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CenterOverOwner(this Window window)
        {
            // With no owner the position is left as it is.
            if (window.Owner == null) return;
            // Uses the owner's rendered size and the window's requested size: for an owner at Left
            // 100 with ActualWidth 800 and a window Width of 400, Left becomes 100 + (800 - 400) /
            // 2 = 300. A window wider than its owner ends up left of the owner's Left.
            window.Left = window.Owner.Left + (window.Owner.ActualWidth - window.Width)/2;
            window.Top = window.Owner.Top + (window.Owner.ActualHeight - window.Height)/2;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetSizeAndCenterOverOwner(this Window window, double width, double height)
        {
            // The size is set first because CenterOverOwner reads Width and Height.
            window.Width = width;
            window.Height = height;
            CenterOverOwner(window);
        }

        /// <summary>
        /// https://docs.microsoft.com/en-us/dotnet/desktop-wpf/fundamentals/sizing-positioning-wpf-dialogs
        /// </summary>
        /// <param name="window"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ScaleAndCenterOverOwner(this Window window, double xScale, double yScale)
        {
            // With no owner nothing changes, not even the size.
            if (window.Owner != null)
            {
                // The maximum equals the new size, so with xScale 0.5 and an owner 1000 wide,
                // Width and MaxWidth both become 500 and the window can't be enlarged past that.
                window.MaxHeight = window.Owner.ActualHeight*yScale;
                window.MaxWidth = window.Owner.ActualWidth*xScale;
                SetSizeAndCenterOverOwner(window, window.Owner.ActualWidth*xScale, window.Owner.ActualHeight*yScale);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateScreenCapture(this Window window, string filePath)
        {
            X.Imaging.CreateWindowScreenCapture(window, filePath);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetNoActiavteStyle(this Window window)
        {
            // The style is applied in SourceInitialized because the Win32 handle exists only from
            // then on; if that event has already fired, the handler never runs.
            window.SourceInitialized += (a, b) =>
            {
                IntPtr handle = new WindowInteropHelper(window).Handle;
                int extendedStyle = Win32Api.GetWindowLong(handle, Win32Api.GWL_EXSTYLE);
                // OR-ing keeps the existing extended styles and adds WS_EX_NOACTIVATE, so clicking
                // the window doesn't activate it.
                Win32Api.SetWindowLong(handle, Win32Api.GWL_EXSTYLE, extendedStyle | Win32Api.WS_EX_NOACTIVATE);
            };
        }
    }
}
