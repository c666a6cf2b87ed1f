/*
 * Holds a daily time window whose Start and End setters raise PropertyChanged. Contains compares
 * times of day only, ignoring dates, and treats a Start later than End as a window that wraps past
 * midnight. Both ends default to midnight, so a new period contains only 00:00:00.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class TimePeriod : INotifyPropertyChanged
    {

        #region "Fields"

        private PropertyChangedEventHandler _PropertyChanged;
        private DateTime timeStart;
        private DateTime timeEnd;

        #endregion "Fields"

        #region "Events"

        /// <summary>
        /// Subscriptions retry a compare-and-swap until the field is unchanged between reading it
        /// and storing the combined delegate, so concurrent adds and removes are not lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = this._PropertyChanged;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._PropertyChanged, handler3, handler2);
                }
                while (!object.ReferenceEquals(handler, handler2));
            }
            remove
            {
                PropertyChangedEventHandler handler = this._PropertyChanged;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._PropertyChanged, handler3, handler2);
                }
                while (!object.ReferenceEquals(handler, handler2));
            }
        }

        #endregion "Events"

        #region "Properties"

        public DateTime Start
        {
            get { return timeStart; }
            set 
            { 
                timeStart = value; 
                // Raised on every assignment, even when the value is unchanged.
                this.NotifyPropertyChanged("Start");
            }
        }

        public DateTime End
        {
            get { return timeEnd; }
            set 
            { 
                timeEnd = value; 
                this.NotifyPropertyChanged("End");
            }
        }

        #endregion "Properties"

        #region "Events"

        /// <summary>
        /// Under INotifyPropertyChanged an empty name, the default here, means all properties
        /// changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this._PropertyChanged != null)
            {
                this._PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion "Events"

        #region "Methods"

        public bool Contains(DateTime dt)
        {
            // A plain window includes both ends: 08:00 to 17:00 contains 17:00 but not 17:00:01.
            if (this.End.TimeOfDay > this.Start.TimeOfDay)
                return dt.TimeOfDay >= this.Start.TimeOfDay && dt.TimeOfDay <= this.End.TimeOfDay;

            // A wrapping window holds times at or before End or at or after Start; with 22:00 to
            // 06:00, both 23:00 and 05:00 are inside and 12:00 is not.
            if (this.Start.TimeOfDay > this.End.TimeOfDay)
                return !(dt.TimeOfDay > this.End.TimeOfDay) || !(dt.TimeOfDay < this.Start.TimeOfDay);

            // Equal ends contain only that exact time of day.
            return this.Start.TimeOfDay == dt.TimeOfDay;
        }

        #endregion "Methods"

        public TimePeriod()
        {
            // The date part has no effect on Contains.
            timeStart = new DateTime(2000, 1, 1, 0, 0, 0);
            timeEnd = new DateTime(2000, 1, 1, 0, 0, 0);
        }

        static TimePeriod()
        {
            // LicenseManager.Validate throws when no license is granted, so the first use of the
            // type fails without one.
            LicenseManager.Validate(typeof(TimePeriod));
        }
    }
}
