/*
 * Turns values of the enum type T into display texts taken from configuration, keyed as
 * "TypeName.Member". A single value becomes its own text, and an array of T becomes the texts for
 * the whole enum.
 */
using System.Collections.Generic;
using System.Windows.Data;
using System.ComponentModel;
using System;
using System.Globalization;
using LorroTra.X;
namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class EnumToStringConverter<T> : IValueConverter {
		static EnumToStringConverter() => LicenseManager.Validate(typeof(EnumToStringConverter<>));
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value==null) return null;
			// For an array, the result lists every member of T in Enum.GetValues order, not just
			// the array's elements. T must be an enum, or GetValues throws ArgumentException.
			if (value is T[]) {
				List<string> ret = new List<string>();
				foreach (T enumValue in Enum.GetValues(typeof(T))) {
					string key = string.Format("{0}.{1}", typeof(T).Name, enumValue);
					ret.Add(App.ConfigText(key));
				}
				return ret;
			} else {
				// For example, value Red of an enum named Color gives the key "Color.Red".
				string key = string.Format("{0}.{1}", typeof(T).Name, value);
				string text = App.ConfigText(key);
				// A missing or empty configured text falls back to the raw member name.
				if (text.IsEmpty()) return value.ToString();
				return text;
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}
		#endregion
	}
}
