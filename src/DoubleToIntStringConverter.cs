/*
 * Formats a double-valued binding source as whole-number text, and a null source becomes an empty
 * string.
 */
using System;

using System.Windows;
using System.Windows.Data;

namespace LorroTra
{
    public class DoubleToIntStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "";

            // The cast truncates toward zero, so 3.7 gives "3" and -2.9 gives "-2"; the value must
            // be a boxed double.
            return String.Format("{0}", (int)((double)value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
