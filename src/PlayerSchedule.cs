/*
 * Holds when a player slide may be shown: optional start and end bounds plus day-of-week and
 * hour-of-day flag sets. Each setter raises PropertyChanged so bound views update, and VerifyDate
 * checks one moment against every enabled rule. The constructor leaves all rules off, so a new
 * schedule accepts any date.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LorroTra
{
    //Расписание показа слайдов плейера
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class PlayerSchedule : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _startDateEnabled;
        public bool StartDateEnabled 
        { 
            get { return _startDateEnabled; }
            set { _startDateEnabled = value; NotifyPropertyChanged("StartDateEnabled"); }
        }

        private DateTime _startDate; 
        public DateTime StartDate 
        { 
            get { return _startDate; }
            set { _startDate = value; NotifyPropertyChanged("StartDate"); }
        }

        private bool _endDateEnabled; 
        public bool EndDateEnabled 
        { 
            get { return _endDateEnabled; }
            set { _endDateEnabled = value; NotifyPropertyChanged("EndDateEnabled"); }
        }

        private DateTime _endDate; 
        public DateTime EndDate 
        { 
            get { return _endDate; }
            set { _endDate = value; NotifyPropertyChanged("EndDate"); }
        }

        private DaysOfWeek _daysOfWeek;
        /// <summary>
        /// Json.NET writes DaysOfWeek as the enum's name text; HoursOfDay has no converter and is
        /// written as a number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DaysOfWeek DaysOfWeek 
        { 
            get { return _daysOfWeek; }
            set { _daysOfWeek = value; NotifyPropertyChanged("DaysOfWeek"); }
        }

        private HoursOfDay _hoursOfDay;
        public HoursOfDay HoursOfDay 
        { 
            get { return _hoursOfDay; }
            set { _hoursOfDay = value; NotifyPropertyChanged("HoursOfDay"); }
        }

        //Вспомогательный метод для генерации события PropertyChanged
        private void NotifyPropertyChanged(string PropertyName = "")
        {
            // No event is raised when nothing has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }

        //Проверка верности даты, соответствует расписанию/не соответствует
        public bool VerifyDate(DateTime dt)
        {
            //Проверка границ даты
            if (this.StartDateEnabled)
            {
                // Both bounds are inclusive and compare the full date and time, so a dt equal to
                // StartDate or EndDate passes.
                if (dt < this.StartDate) return false;
            }
            if (this.EndDateEnabled)
            {
                if (dt > this.EndDate) return false;
            }
            //Проверка дней недели
            if (this.DaysOfWeek != LorroTra.DaysOfWeek.None)
            {
                var cur = dt.GetDaysOfWeek();
                // Passes only if every bit of the current day is in the allowed set: with cur =
                // 0b0001 and mask 0b0101 the AND gives 0b0001 = cur and it passes; with cur =
                // 0b0010 the AND gives 0 and it fails. None means no day restriction.
                if ((cur & (this.DaysOfWeek)) != cur) return false;
            }
            //Проверка часов дня
            if (this.HoursOfDay != LorroTra.HoursOfDay.None)
            {
                var cur = dt.GetHoursOfDay();
                // Same subset test for hours; None means any hour is allowed.
                if ((cur & (this.HoursOfDay)) != cur) return false;
            }
            //Дата полностью удовлетворяет расписанию слайда
            return true;
        }

        public PlayerSchedule()
        {
            _startDateEnabled = false;
            // Dates start at the current time but stay disabled, so they have no effect until the
            // matching Enabled flag is set.
            _startDate = DateTime.Now;

            _endDateEnabled = false;
            _endDate = DateTime.Now;

            _daysOfWeek = LorroTra.DaysOfWeek.None;
            _hoursOfDay = LorroTra.HoursOfDay.None;
        }

        static PlayerSchedule()
        {
            LicenseManager.Validate(typeof(PlayerSchedule));
        }
    }
}
