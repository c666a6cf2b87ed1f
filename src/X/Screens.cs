/*
 * Reads monitor bounds from Windows Forms screen information, converts between WPF units and
 * screen pixels, and sets the display gamma ramp. Every bounds result is a WPF Rect holding pixel
 * values. The unit conversion takes its ratio from the primary screen's working area in pixels
 * against the WPF work area.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace LorroTra.X
{
    public enum LengthDirection 
    {
        Horizontal,
        Vertical
    }

    public static class Screens
    {
        public static Rect VirtualScreenBounds
        {
            get
            {
                return new Rect(System.Windows.Forms.SystemInformation.VirtualScreen.Left,
                    System.Windows.Forms.SystemInformation.VirtualScreen.Top,
                    System.Windows.Forms.SystemInformation.VirtualScreen.Width,
                    System.Windows.Forms.SystemInformation.VirtualScreen.Height);
            }
        }

        /// <summary>
        /// An index below 0 or past the last screen falls back to screen 0; for example, index 5
        /// with three screens gives the first screen's bounds.
        /// </summary>
        public static Rect GetMonitorBounds(int index)
        {
            if (index < 0)
                index = 0;
            if (index >= Screen.AllScreens.Length)
                index = 0;
            Rectangle rect = Screen.AllScreens[index].Bounds;
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        public static Rect GetPrimaryMonitorBounds()
        {
            Rectangle rect = Screen.PrimaryScreen.Bounds;
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }
        public static Rect GetMonitorBounds(Window window)
        {
            // A null window, or one not yet laid out, yields an empty Rect.
            if (window == null || window.ActualHeight <= 0 || window.ActualWidth <= 0)
                return new Rect();
            // The window's centre is converted to pixels, and the first screen containing it
            // supplies the bounds; if no screen contains it, the result is an empty Rect.
            double num = PointsToPixels(window.Left + window.ActualWidth / 2, LengthDirection.Horizontal);
            double num1 = PointsToPixels(window.Top + window.ActualHeight / 2, LengthDirection.Vertical);
            foreach (var screen in Screen.AllScreens)
            {
                if (screen.Bounds.Contains(((int)num),((int)num1)))
                {
                    return new Rect(screen.Bounds.Left, screen.Bounds.Top,screen.Bounds.Width,screen.Bounds.Height);
                }
            }     
            return new Rect();
        }

        public static double PointsToPixels(double wpfPoints, LengthDirection direction)
        {
            // WPF pretvara u DPI 96 
            if (direction == LengthDirection.Horizontal)
            {
                // The ratio comes from the primary screen; for example, a working area 2880 pixels
                // wide against 1920 WPF units gives 1.5, so 100 points become 150 pixels.
                return wpfPoints * Screen.PrimaryScreen.WorkingArea.Width / SystemParameters.WorkArea.Width;
            }
            else 
            {
                return wpfPoints * Screen.PrimaryScreen.WorkingArea.Height / SystemParameters.WorkArea.Height;
            }
        }

        public static double PixelsToPoints(int pixels, LengthDirection direction)
        {
            if (direction == LengthDirection.Horizontal)
            {
                // Inverse of PointsToPixels, using the same primary-screen ratio.
                return pixels * SystemParameters.WorkArea.Width / Screen.PrimaryScreen.WorkingArea.Width;
            }
            else
            {
                return pixels * SystemParameters.WorkArea.Height / Screen.PrimaryScreen.WorkingArea.Height;
            }
        }

        public static void SetScreenBrightness(int brightness)
        {
            if (brightness < 0)
                brightness = 0;
            if (brightness > 100)
                brightness = 100;
            // Brightness, clamped to 0..100, sets the exponent dratio * 0.1, which runs from 0.3
            // at 0 to 4.4 at 100. At 0, entry 127 gets (128/256)^0.3 * 65535 + 0.5, truncated to
            // 53231, and red, green and blue receive the same value.
            double dratio = 3 + .41 * brightness;
            Win32Api.RAMP ramp = new Win32Api.RAMP();
            ramp.Red = new ushort[256];
            ramp.Blue = new ushort[256];
            ramp.Green = new ushort[256];
            for (int i = 1; i < 256; i++)
            {
                ushort num;
                ramp.Blue[i] = num = (ushort)Math.Min(65535.0, Math.Max(0.0, (Math.Pow(((double)(i + 1)) / 256.0, dratio * 0.1) * 65535.0) + 0.5));
                ramp.Red[i] = num;
                ramp.Green[i] = num;
            }
            Win32Api.SetDeviceGammaRamp(Win32Api.GetDC(IntPtr.Zero), ref ramp);
        }

    }
}
