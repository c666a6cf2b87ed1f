/*
 * Converts a bound value to double for display, turning null into 0.0.
 */
using System.Windows.Data;
using System.ComponentModel;
using System;
using System.Globalization;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class ObjectToDoubleConverter : IValueConverter {
		static ObjectToDoubleConverter() => LicenseManager.Validate(typeof(ObjectToDoubleConverter));
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value == null) return 0.0;
			// Uses System.Convert with the current culture, so unconvertible types throw
			// InvalidCastException and unparsable strings throw FormatException.
			return System.Convert.ToDouble(value);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}
		#endregion
	}
}
