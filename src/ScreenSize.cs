/*
 * Supplies a fixed catalogue of screen resolutions as width and height pairs, each shown as text
 * such as "1920x1080 " by ToString. The static constructor validates the license once for the
 * type, so a failed check makes every use of ScreenSize, GetScreenSizes included, throw.
 * GetScreenSizes builds fresh instances on each call, so callers share no state through this
 * class.
 */
#region Namespaces
using System.Collections.Generic;
using System.ComponentModel;
#endregion

namespace LorroTra
{
    /// <summary>
    /// Plain width and height pair used as a selectable screen resolution.
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ScreenSize
    {
        static ScreenSize()
        {
            // If the license is refused, the exception from Validate escapes the static
            // constructor, so the runtime wraps it in a TypeInitializationException and the type
            // stays unusable for the rest of the application domain.
            LicenseManager.Validate(typeof(ScreenSize));
        }

        #region Properties

        /// <summary>
        /// No range check is made; zero or negative values are stored and printed as given.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// ToString writes Width first, so Width 1080 with Height 1920 reads as the portrait form
        /// "1080x1920 ".
        /// </summary>
        public int Height { get; set; }

        #endregion

        /// <summary>
        /// For example, Width 1366 and Height 768 give "1366x768 ". Equals is not overridden, so
        /// two instances with the same size are different objects; matching one from this list
        /// against a stored size needs a comparison of Width and Height or of this text.
        /// </summary>
        public override string ToString()
        {
            // The trailing space is part of the displayed text.
            return string.Format("{0}x{1} ", Width, Height);
        }

        /// <summary>
        /// Returns a new list on each call, so callers can modify it without affecting others.
        /// Entries are grouped by width ascending, and portrait and landscape forms of the same
        /// resolution are separate entries, for example 1080x1920 and 1920x1080.
        /// </summary>
        public static List<ScreenSize> GetScreenSizes()
        {
            // The 50 entries form 25 pairs in which each resolution also appears with width and
            // height swapped, for example 1366x768 and 768x1366. Within one width the heights are
            // not sorted: 320x480 comes before 320x240, so list position says nothing about
            // orientation.
            return new List<ScreenSize>() 
            {
                new ScreenSize() { Width = 240, Height = 320 },
                new ScreenSize() { Width = 320, Height = 480 },
                new ScreenSize() { Width = 320, Height = 240 },
                new ScreenSize() { Width = 480, Height = 320 },
                new ScreenSize() { Width = 480, Height = 640 },
                new ScreenSize() { Width = 480, Height = 800 },
                new ScreenSize() { Width = 600, Height = 800 },
                new ScreenSize() { Width = 600, Height = 1024 },
                new ScreenSize() { Width = 640, Height = 480 },
                new ScreenSize() { Width = 720, Height = 1280 },
                new ScreenSize() { Width = 768, Height = 1024 },
                new ScreenSize() { Width = 768, Height = 1366 },
                new ScreenSize() { Width = 800, Height = 480 },
                new ScreenSize() { Width = 800, Height = 600 },
                new ScreenSize() { Width = 800, Height = 1280 },
                new ScreenSize() { Width = 900, Height = 1440 },
                new ScreenSize() { Width = 900, Height = 1600 },
                new ScreenSize() { Width = 1024, Height = 600 },
                new ScreenSize() { Width = 1024, Height = 768 },
                new ScreenSize() { Width = 1024, Height = 1280 },
                new ScreenSize() { Width = 1024, Height = 1600 },
                new ScreenSize() { Width = 1050, Height = 1400 },
                new ScreenSize() { Width = 1050, Height = 1680 },
                new ScreenSize() { Width = 1080, Height = 1920 },
                new ScreenSize() { Width = 1080, Height = 2560 },
                new ScreenSize() { Width = 1152, Height = 2048 },
                new ScreenSize() { Width = 1200, Height = 1600 },
                new ScreenSize() { Width = 1200, Height = 1920 },
                new ScreenSize() { Width = 1280, Height = 720 },
                new ScreenSize() { Width = 1280, Height = 800 },
                new ScreenSize() { Width = 1280, Height = 1024 },
                new ScreenSize() { Width = 1366, Height = 768 },
                new ScreenSize() { Width = 1400, Height = 1050 },
                new ScreenSize() { Width = 1440, Height = 900 },
                new ScreenSize() { Width = 1440, Height = 2560 },
                new ScreenSize() { Width = 1536, Height = 2048 },
                new ScreenSize() { Width = 1600, Height = 900 },
                new ScreenSize() { Width = 1600, Height = 1024 },
                new ScreenSize() { Width = 1600, Height = 1200 },
                new ScreenSize() { Width = 1600, Height = 2560 },
                new ScreenSize() { Width = 1680, Height = 1050 },
                new ScreenSize() { Width = 1920, Height = 1080 },
                new ScreenSize() { Width = 1920, Height = 1200 },
                new ScreenSize() { Width = 2048, Height = 1152 },
                new ScreenSize() { Width = 2048, Height = 1536 },
                new ScreenSize() { Width = 2048, Height = 2560 },
                new ScreenSize() { Width = 2560, Height = 1080 },
                new ScreenSize() { Width = 2560, Height = 1440 },
                new ScreenSize() { Width = 2560, Height = 1600 },
                new ScreenSize() { Width = 2560, Height = 2048 },
            };
        }

    }
}
