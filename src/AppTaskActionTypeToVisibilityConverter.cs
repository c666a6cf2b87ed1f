/*
 * Turns an AppTaskActionType binding value into a Visibility, showing the target only for
 * SendNotifyMail and collapsing it otherwise.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace LorroTra
{
    public class AppTaskActionTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value cannot be unboxed to the enum, so it is handled first and hides the
            // element.
            if (value == null)
                return Visibility.Collapsed;
            AppTaskActionType a = (AppTaskActionType)value;
            return a == AppTaskActionType.SendNotifyMail ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Converting back is not supported, so this converter only works for one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
