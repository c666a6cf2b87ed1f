/*
 * Turns a HoursOfDay flags value into a comma-separated list of the hour numbers 0 to 23 whose
 * flags are set, for one-way display in bindings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace LorroTra
{
	public class HoursOfDayToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null value shows as an empty string instead of failing on the cast.
			if (value == null) return "";

			HoursOfDay item = (HoursOfDay)value;

			List<string> list = new List<string>();

			// Each hour is tested by masking: it counts only if all of its flag bits are set in
			// item. Hours are checked in ascending order, so a value holding Hour15, Hour0 and
			// Hour3 becomes "0, 3, 15".
			if ((((int)HoursOfDay.Hour0) & (int)item) == (int)HoursOfDay.Hour0)
				list.Add("0");
			if ((((int)HoursOfDay.Hour1) & (int)item) == (int)HoursOfDay.Hour1)
				list.Add("1");
			if ((((int)HoursOfDay.Hour2) & (int)item) == (int)HoursOfDay.Hour2)
				list.Add("2");
			if ((((int)HoursOfDay.Hour3) & (int)item) == (int)HoursOfDay.Hour3)
				list.Add("3");
			if ((((int)HoursOfDay.Hour4) & (int)item) == (int)HoursOfDay.Hour4)
				list.Add("4");
			if ((((int)HoursOfDay.Hour5) & (int)item) == (int)HoursOfDay.Hour5)
				list.Add("5");
			if ((((int)HoursOfDay.Hour6) & (int)item) == (int)HoursOfDay.Hour6)
				list.Add("6");
			if ((((int)HoursOfDay.Hour7) & (int)item) == (int)HoursOfDay.Hour7)
				list.Add("7");
			if ((((int)HoursOfDay.Hour8) & (int)item) == (int)HoursOfDay.Hour8)
				list.Add("8");
			if ((((int)HoursOfDay.Hour9) & (int)item) == (int)HoursOfDay.Hour9)
				list.Add("9");
			if ((((int)HoursOfDay.Hour10) & (int)item) == (int)HoursOfDay.Hour10)
				list.Add("10");
			if ((((int)HoursOfDay.Hour11) & (int)item) == (int)HoursOfDay.Hour11)
				list.Add("11");
			if ((((int)HoursOfDay.Hour12) & (int)item) == (int)HoursOfDay.Hour12)
				list.Add("12");
			if ((((int)HoursOfDay.Hour13) & (int)item) == (int)HoursOfDay.Hour13)
				list.Add("13");
			if ((((int)HoursOfDay.Hour14) & (int)item) == (int)HoursOfDay.Hour14)
				list.Add("14");
			if ((((int)HoursOfDay.Hour15) & (int)item) == (int)HoursOfDay.Hour15)
				list.Add("15");
			if ((((int)HoursOfDay.Hour16) & (int)item) == (int)HoursOfDay.Hour16)
				list.Add("16");
			if ((((int)HoursOfDay.Hour17) & (int)item) == (int)HoursOfDay.Hour17)
				list.Add("17");
			if ((((int)HoursOfDay.Hour18) & (int)item) == (int)HoursOfDay.Hour18)
				list.Add("18");
			if ((((int)HoursOfDay.Hour19) & (int)item) == (int)HoursOfDay.Hour19)
				list.Add("19");
			if ((((int)HoursOfDay.Hour20) & (int)item) == (int)HoursOfDay.Hour20)
				list.Add("20");
			if ((((int)HoursOfDay.Hour21) & (int)item) == (int)HoursOfDay.Hour21)
				list.Add("21");
			if ((((int)HoursOfDay.Hour22) & (int)item) == (int)HoursOfDay.Hour22)
				list.Add("22");
			if ((((int)HoursOfDay.Hour23) & (int)item) == (int)HoursOfDay.Hour23)
				list.Add("23");

			// When no flag matched, for example for a zero value, the result is an empty string.
			if (list.Count == 0) return "";

			return string.Join(", ", list.ToArray());
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only the display direction exists; a two-way binding throws here when it writes
			// back.
			throw new NotSupportedException();
		}
	}
}
