/*
 * Turns an AppTaskActionType value into display text by building a key from the enum's type name
 * and member name, then looking that key up with App.ConfigText.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LorroTra
{
    public class AppTaskActionTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "";

            // A value that is not a boxed AppTaskActionType makes this cast throw.
            AppTaskActionType v = (AppTaskActionType)value;

            // A member named M gives the key AppTaskActionType_M. An undefined numeric value has
            // no name, so the key ends in an underscore.
            string key = string.Format("{0}_{1}", typeof(AppTaskActionType).Name, Enum.GetName(typeof(AppTaskActionType), v));

            return App.ConfigText(key);
        }       

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
