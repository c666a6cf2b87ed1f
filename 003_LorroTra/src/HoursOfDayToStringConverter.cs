using LorroTra.M.Windows;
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
			// Null yields an empty string, the same as a value with no hour bits set.
			if (value == null) return "";

			HoursOfDay item = (HoursOfDay)value;

			List<string> list = new List<string>();

			// Each hour is tested as a whole flag, so the list comes out in ascending order
			// whatever order the bits were set in. Example: a value with hours 8, 9 and 17 set
			// gives "8, 9, 17".
			if ((((int)HoursOfDay.H0) & (int)item) == (int)HoursOfDay.H0)
				list.Add("0");
			if ((((int)HoursOfDay.H1) & (int)item) == (int)HoursOfDay.H1)
				list.Add("1");
			if ((((int)HoursOfDay.H2) & (int)item) == (int)HoursOfDay.H2)
				list.Add("2");
			if ((((int)HoursOfDay.H3) & (int)item) == (int)HoursOfDay.H3)
				list.Add("3");
			if ((((int)HoursOfDay.H4) & (int)item) == (int)HoursOfDay.H4)
				list.Add("4");
			if ((((int)HoursOfDay.H5) & (int)item) == (int)HoursOfDay.H5)
				list.Add("5");
			if ((((int)HoursOfDay.H6) & (int)item) == (int)HoursOfDay.H6)
				list.Add("6");
			if ((((int)HoursOfDay.H7) & (int)item) == (int)HoursOfDay.H7)
				list.Add("7");
			if ((((int)HoursOfDay.H8) & (int)item) == (int)HoursOfDay.H8)
				list.Add("8");
			if ((((int)HoursOfDay.H9) & (int)item) == (int)HoursOfDay.H9)
				list.Add("9");
			if ((((int)HoursOfDay.H10) & (int)item) == (int)HoursOfDay.H10)
				list.Add("10");
			if ((((int)HoursOfDay.H11) & (int)item) == (int)HoursOfDay.H11)
				list.Add("11");
			if ((((int)HoursOfDay.H12) & (int)item) == (int)HoursOfDay.H12)
				list.Add("12");
			if ((((int)HoursOfDay.H13) & (int)item) == (int)HoursOfDay.H13)
				list.Add("13");
			if ((((int)HoursOfDay.H14) & (int)item) == (int)HoursOfDay.H14)
				list.Add("14");
			if ((((int)HoursOfDay.H15) & (int)item) == (int)HoursOfDay.H15)
				list.Add("15");
			if ((((int)HoursOfDay.H16) & (int)item) == (int)HoursOfDay.H16)
				list.Add("16");
			if ((((int)HoursOfDay.H17) & (int)item) == (int)HoursOfDay.H17)
				list.Add("17");
			if ((((int)HoursOfDay.H18) & (int)item) == (int)HoursOfDay.H18)
				list.Add("18");
			if ((((int)HoursOfDay.H19) & (int)item) == (int)HoursOfDay.H19)
				list.Add("19");
			if ((((int)HoursOfDay.H20) & (int)item) == (int)HoursOfDay.H20)
				list.Add("20");
			if ((((int)HoursOfDay.H21) & (int)item) == (int)HoursOfDay.H21)
				list.Add("21");
			if ((((int)HoursOfDay.H22) & (int)item) == (int)HoursOfDay.H22)
				list.Add("22");
			if ((((int)HoursOfDay.H23) & (int)item) == (int)HoursOfDay.H23)
				list.Add("23");

			// With no hours selected the result is an empty string, so an empty-text check on the
			// result can hide it.
			if (list.Count == 0) return "";

			return string.Join(", ", list.ToArray());
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
