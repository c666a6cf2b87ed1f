/*
 * Converts a bound selected index to a Visibility value for WPF bindings. Null and 0 collapse the
 * element, and any other integer shows it. Only one-way binding is supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace LorroTra
{
	[System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
	public class SelectedIndexToVisibilityConverter : IValueConverter
    {
        static SelectedIndexToVisibilityConverter()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(SelectedIndexToVisibilityConverter));
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return Visibility.Collapsed;

            // The unboxing cast requires a boxed int; any other value type throws
            // InvalidCastException.
            return ((int)value == 0 ? Visibility.Collapsed : Visibility.Visible);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported.
            throw new NotSupportedException();
        }
    }
}
