/*
 * WPF binding converter that turns a boxed double fraction into a whole-number percentage string;
 * converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LorroTra
{
    public class DoubleToPercentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return Protection.StringTable.Get(153448);

            // The value must be a boxed double, since the cast fails otherwise. Math.Round rounds
            // half to even, so 0.256 gives 26 and 0.125 gives 12.
            return string.Format(Protection.StringTable.Get(153456), (Math.Round((double)value * 100.0)).ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
