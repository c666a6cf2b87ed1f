/*
 * Looks up a configured text and shows it in place of a bound value, using the converter parameter
 * as the lookup key. The static constructor validates the license once, before the type is first
 * used.
 */
using System;
using System.Windows.Data;
using System.ComponentModel;
using System.Globalization;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class ConfigTextDictionaryValueConverter : IValueConverter {
		static ConfigTextDictionaryValueConverter() => LicenseManager.Validate(typeof(ConfigTextDictionaryValueConverter));
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			string key = parameter as string;
			// A null value or a non-string parameter passes the value through unchanged; otherwise
			// the value's contents are ignored, and only the key decides the text.
			if (value==null || key==null) return value;
			return App.ConfigText(key);
		}
		/// <summary>
		/// One-way only: any write-back from the target throws.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException("ConfigTextOreDinaryValueConverter!");
		}
		#endregion
	}
}
