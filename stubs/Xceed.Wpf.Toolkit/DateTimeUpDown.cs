// Stands in for DateTimeUpDown, DateTimePicker and DateTimeFormat of the Extended WPF Toolkit: a
// nullable date and time typed or stepped in a text box; the picker adds a calendar drop-down.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.Toolkit.Primitives;

namespace Xceed.Wpf.Toolkit
{
	public enum DateTimeFormat
	{
		FullDateTime,
		ShortDate
	}

	public class DateTimeUpDown : UpDownBase<DateTime?>
	{
		public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(DateTimeFormat), typeof(DateTimeUpDown),
			new FrameworkPropertyMetadata(DateTimeFormat.FullDateTime, (d, e) => ((DateTimeUpDown)d).SyncText()));

		static DateTimeUpDown()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DateTimeUpDown), new FrameworkPropertyMetadata(typeof(DateTimeUpDown)));
		}

		public DateTimeFormat Format
		{
			get { return (DateTimeFormat)GetValue(FormatProperty); }
			set { SetValue(FormatProperty, value); }
		}

		private string Pattern
		{
			get { return Format == DateTimeFormat.ShortDate ? "d" : "G"; }
		}

		/// <summary>A short date steps by days, a full date and time by hours.</summary>
		private TimeSpan Step
		{
			get { return Format == DateTimeFormat.ShortDate ? TimeSpan.FromDays(1) : TimeSpan.FromHours(1); }
		}

		protected override DateTime? IncrementValue(DateTime? value)
		{
			return value.HasValue ? value.Value + Step : DateTime.Now;
		}

		protected override DateTime? DecrementValue(DateTime? value)
		{
			return value.HasValue ? value.Value - Step : DateTime.Now;
		}

		protected override bool TryParse(string text, out DateTime? value)
		{
			value = null;
			if (string.IsNullOrWhiteSpace(text))
				return true;
			DateTime v;
			if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out v))
				return false;
			// A short date keeps the time of the current value.
			if (Format == DateTimeFormat.ShortDate && Value.HasValue)
				v = v.Date + Value.Value.TimeOfDay;
			value = v;
			return true;
		}

		protected override string FormatValue(DateTime? value)
		{
			return value.HasValue ? value.Value.ToString(Pattern, CultureInfo.CurrentCulture) : string.Empty;
		}
	}

	public class DateTimePicker : DateTimeUpDown
	{
		private System.Windows.Controls.Calendar _calendar;
		private Popup _popup;

		static DateTimePicker()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DateTimePicker), new FrameworkPropertyMetadata(typeof(DateTimePicker)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_popup = GetTemplateChild("PART_Popup") as Popup;
			_calendar = GetTemplateChild("PART_Calendar") as System.Windows.Controls.Calendar;
			if (_popup != null)
				_popup.Opened += (s, e) =>
				{
					if (_calendar == null)
						return;
					_calendar.SelectedDate = Value.HasValue ? Value.Value.Date : (DateTime?)null;
					_calendar.DisplayDate = Value.HasValue ? Value.Value.Date : DateTime.Today;
				};
			if (_calendar != null)
				_calendar.SelectedDatesChanged += (s, e) =>
				{
					if (_popup == null || !_popup.IsOpen || !_calendar.SelectedDate.HasValue)
						return;
					// The calendar sets the day; the time of the current value stays.
					Value = _calendar.SelectedDate.Value.Date + (Value.HasValue ? Value.Value.TimeOfDay : TimeSpan.Zero);
					_popup.IsOpen = false;
				};
		}
	}
}
