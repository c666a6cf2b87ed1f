/*
 * Binding converter that turns a string into a bitmap image. The string goes through App.GetUrl,
 * and the image is loaded only if the FileExists check on the resulting path passes; otherwise the
 * converter returns null.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class FileNameToBitmapImageConverter : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null input, non-string input and a missing file each give null rather than an
            // exception.
            if (value == null)
                return null;
            if (!(value is string))
                return null;

            string fName = App.GetUrl((string)value);

            if (!LorroTra.X.IO.FileExists(fName))
                return null;

            return LorroTra.X.Imaging.LoadBitmapImageFromFile(fName, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported, so the converter fits only one-way bindings.
            throw new NotImplementedException();
        }
    }
}
