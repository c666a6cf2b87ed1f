/*
 * WPF value converter that turns a zero-based day number into the configured day name, with 0
 * meaning Monday and 6 meaning Sunday. It converts one way only.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace LorroTra
{
    internal class IntToDayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return "";
            int intValue = -1;
            try
            {
                // System.Convert accepts boxed numbers and numeric strings, so both 3 and "3" give
                // Thursday. Anything it cannot convert is reported and continues as -1.
                intValue = System.Convert.ToInt32(value);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                intValue = -1;
            }
            switch (intValue)
            {
                case 0:
                    return App.ConfigText("MondayT");
                case 1:
                    return App.ConfigText("TuesdayT");
                case 2:
                    return App.ConfigText("WednesdayT");
                case 3:
                    return App.ConfigText("ThursdayT");
                case 4:
                    return App.ConfigText("FridayT");
                case 5:
                    return App.ConfigText("SaturdayT");
                case 6:
                    return App.ConfigText("SundayT");
                // Numbers outside 0 to 6, and failed conversions, show as an empty string instead
                // of raising an error.
                default:
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
