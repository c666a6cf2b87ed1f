/*
 * Maps a string to Collapsed when it is null, empty or whitespace and to Visible otherwise;
 * ConvertBack throws, so bindings must be one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LorroTra
{
	public class StringIsEmptyToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null) return Visibility.Collapsed;
			return string.IsNullOrWhiteSpace((string)value) ? Visibility.Collapsed : Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
