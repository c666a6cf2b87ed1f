/*
 * One-way WPF converter that loads a bitmap from the file that App.GetUrl resolves the bound
 * string to. A null or non-string value, or a resolved path where no file exists, yields null, so
 * the target shows no image. ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;


namespace LorroTra
{
    public class FileNameToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            if (!(value is string)) return null;

            string url = App.GetUrl((string)value);
            if (!X.IO.FileExists(url)) return null;

            return X.Imaging.LoadBitmapImageFromFile(url, false);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
