/*
 * One-way WPF binding converter that passes a bound file name to the imaging helper and returns
 * its result; converting back throws.
 */
using System;
using System.Windows.Data;

namespace LorroTra
{
   public class FileNameToSystemIconBitmapImabeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null yields null with no lookup; a non-string value throws at the cast.
            if (value == null)
                return null;

            string fileName = (string)value;
            return LorroTra.X.Imaging.GetFileSystemIconAsImageSource(fileName, true);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
