/*
 * A one-way binding converter that turns a DaysOfWeek flag set into a comma-separated list of
 * localized day names from App.ConfigText. Each flag is tested separately, so any combination
 * works, and names always come out Monday to Sunday whatever order the flags were set in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace LorroTra
{
    public class DaysOfWeekToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // A null value and a value with no day flags both give an empty string.
            if (value == null) return "";

            DaysOfWeek days = (DaysOfWeek)value;

            List<string> sList = new List<string>();
            // Each test masks one flag, so combined values match every day they contain; for
            // example Monday|Friday gives the Monday text, a comma, then the Friday text.
            if((days & DaysOfWeek.Monday) == DaysOfWeek.Monday)
                sList.Add(App.ConfigText("monday"));
            if((days & DaysOfWeek.Tuesday) == DaysOfWeek.Tuesday)
                sList.Add(App.ConfigText("tuesday"));
            if((days & DaysOfWeek.Wednesday) == DaysOfWeek.Wednesday)
                sList.Add(App.ConfigText("wednesday"));
            if((days & DaysOfWeek.Thursday)== DaysOfWeek.Thursday) 
                sList.Add(App.ConfigText("thursday"));
            if((days & DaysOfWeek.Friday) == DaysOfWeek.Friday) 
                sList.Add(App.ConfigText("friday"));
            if((days & DaysOfWeek.Saturday) == DaysOfWeek.Saturday) 
                sList.Add(App.ConfigText("saturday"));
            if((days & DaysOfWeek.Sunday) == DaysOfWeek.Sunday) 
                sList.Add(App.ConfigText("sunday"));

            if (sList.Count == 0) return "";

            return string.Join(",", sList.ToArray());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws, so bindings using this converter must stay one-way.
            throw new NotSupportedException();
        }

        #endregion

    }

}
