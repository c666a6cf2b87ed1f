/*
 * Turns a bound string of Base64 image data into an image through
 * Imaging.LoadBitmapImageFromBase64String for WPF bindings; null or non-string values give null,
 * and converting back is not supported and always returns null.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using LorroTra.X;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class Base64StringToImageSourceConverter : IValueConverter
    {
        static Base64StringToImageSourceConverter()
        {
            LicenseManager.Validate(typeof(Base64StringToImageSourceConverter));
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            if (!(value is string)) return null;
            return Imaging.LoadBitmapImageFromBase64String((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
