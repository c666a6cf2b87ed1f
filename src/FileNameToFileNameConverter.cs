/*
 * Maps a file name to the string App.GetUrl returns for it. Null, non-string and empty input all
 * become an empty string instead.
 */
using System.Windows.Data;
using System.ComponentModel;
using System;
using System.Globalization;
using LorroTra.X;
namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class FileNameToFileNameConverter : IValueConverter {
		static FileNameToFileNameConverter() => LicenseManager.Validate(typeof(FileNameToFileNameConverter));
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value == null) return "";
			if (!(value is string)) return "";
			string text = (string)value;
			if (text.IsEmpty()) return "";
			return App.GetUrl(text);
		}
		/// <summary>
		/// Conversion is one-way; ConvertBack always throws NotImplementedException.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}
		#endregion
	}
}
