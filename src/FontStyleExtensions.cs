/*
 * Maps the application's own FontStyles values onto a WPF FontStyle, changing the caller's
 * variable in place; the license is checked once, before the class is first used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class FontStyleExtensions
    {
        static FontStyleExtensions()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(FontStyleExtensions));
        }

        /// <summary>
        /// Because fs is a ref extension receiver, it must be a writable variable or field, not a
        /// property value, and the assignment lands in that variable.
        /// </summary>
        public static void Set(ref this System.Windows.FontStyle fs, FontStyles fontStyle)
        {
            // Values not listed below leave fs unchanged.
            switch (fontStyle)
            {
                // Both enum names are fully qualified because LorroTra and System.Windows each
                // define a FontStyles type.
                case LorroTra.FontStyles.Italic:
                    fs = System.Windows.FontStyles.Italic;
                    break;
                case LorroTra.FontStyles.Normal:
                    fs = System.Windows.FontStyles.Normal;
                    break;
                case LorroTra.FontStyles.Oblique:
                    fs = System.Windows.FontStyles.Oblique;
                    break;
            }

        }
    }
}
