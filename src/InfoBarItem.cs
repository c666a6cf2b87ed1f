/*
 * Holds one info-bar entry: its text, HTML and centering flags, a weekday mask, an optional start
 * and end date, and hour periods. Most setters raise PropertyChanged. Text and Hours are created
 * on first read, so their getters never return null. IsEnabled combines the weekday, date and hour
 * filters to decide whether the entry applies at a given moment.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel;
using LorroTra.X;
using Newtonsoft.Json.Converters;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
    public class InfoBarItem : INotifyPropertyChanged
    {
		static InfoBarItem()
		{
			LicenseManager.Validate(typeof(InfoBarItem));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		TextDictionary _textValue;
		public TextDictionary Text
		{
			get
			{
				if (_textValue == null) _textValue = new TextDictionary();
				return _textValue;
			}
			set
			{
				_textValue = value;
				// The change is announced under the name "Value", not "Text".
				onPropertyChanged("Value");
			}
		}



		// -----------------------------
		bool _bIsHtml;
		public bool IsHtml
		{
			get
			{
				return _bIsHtml;
			}
			set
			{
				_bIsHtml = value;
				onPropertyChanged("IsHtml");
			}
		}
		//-------------------------------

		// -----------------------------
		bool _bIsCenter;
		public bool IsCenter
		{
			get
			{
				return _bIsCenter;
			}
			set
			{
				_bIsCenter = value;
				onPropertyChanged("IsCenter");
			}
		}
		//-------------------------------

		DaysOfWeek _daysOfWeek = DaysOfWeek.None;
		/// <summary>
		/// Serialized to JSON as the enum's names rather than as a number.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public DaysOfWeek DaysOfWeek
		{
			get
			{
				return _daysOfWeek;
			}
			set
			{
				_daysOfWeek = value;
				onPropertyChanged("DaysOfWeek");
			}
		}

		// ---------------------------------
		bool _bStartDateEnabled;
		public bool StartDateEnabled
		{
			get { return _bStartDateEnabled; }
			set { _bStartDateEnabled = value; onPropertyChanged("StartDateEnabled"); }
		}

		// --------------------------------
		bool _bEndDateEnabled;
		public bool EndDateEnabled
		{
			get { return _bEndDateEnabled; }
			set { _bEndDateEnabled = value; onPropertyChanged("EndDateEnabled"); }
		}
		// --------------------------------
		// --------------------------------
		DateTime _dtStartDate = DateTime.Now;
		/// <summary>
		/// Both dates default to the moment the item was created, and each is checked only when its
		/// matching Enabled flag is set.
		/// </summary>
		public DateTime StartDate
		{
			get { return _dtStartDate; }
			set { _dtStartDate = value; onPropertyChanged("StartDate"); }
		}
		// --------------------------------
		// --------------------------------
		DateTime _dtEndDate = DateTime.Now;
		public DateTime EndDate
		{
			get { return _dtEndDate; }
			set { _dtEndDate = value; onPropertyChanged("EndDate"); }
		}
		// --------------------------------

		[JsonIgnore]
		public string Title
		{
			get
			{
				// Falls back to the configured "TITLE" text when the entry has no text; it is
				// JsonIgnore, so it is never stored.
				if (X.String.IsEmpty(Text.Value)) return App.ConfigText("TITLE");
				else return Text.Value;
			}
		}

		// --------------------------------
		// BEGIN ID
		int _iId;
		/// <summary>
		/// Not serialized, and its setter raises no change notification.
		/// </summary>
		[JsonIgnore]
		public int Id
		{
			get { return _iId; }
			set { _iId = value; }
		}
		// END ID
		// --------------------------------

		TimePeriods hours;
		public TimePeriods Hours
		{
			get
			{
				if (hours == null) hours = new TimePeriods();
				return hours;
			}
			set
			{
				hours = value;
				onPropertyChanged("Hours");
			}
		}

		// --------------------------------
		void onPropertyChanged(string name = "")
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		// --------------------------------
		public bool IsEnabled(DateTime dt)
		{
			// A mask of None means no weekday limit. Otherwise the day's flag must lie inside the
			// mask: with the mask set to Monday|Wednesday and a Tuesday dt, the AND gives None,
			// which is not Tuesday, so the result is false. The date bounds are inclusive, so a dt
			// equal to StartDate passes. The hour check comes last.
			DaysOfWeek dayOfWeek = dt.GetDaysOfWeek();
			if (this.DaysOfWeek != DaysOfWeek.None)
				if ((dayOfWeek & this.DaysOfWeek) != dayOfWeek) return false;
			if (StartDateEnabled && dt < StartDate) return false;
			if (EndDateEnabled && dt > EndDate) return false;
			if (!Hours.Contains(dt)) return false;
			return true;
		}
		// --------------------------------

	}
}
