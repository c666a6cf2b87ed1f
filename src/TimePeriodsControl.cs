using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
	/// <summary>
	/// Edits a TimePeriods list as text, e.g. "08:00-12:00, 14:00-18:00"; an empty text means no
	/// limit. The list is changed in place when the text is left, then TimePeriodsChangedEvent
	/// is raised. Text that does not read as periods is put back as it was.
	/// </summary>
	public class TimePeriodsControl : UserControl
	{
		public static readonly DependencyProperty TimePeriodsProperty =
			DependencyProperty.Register("TimePeriods", typeof(TimePeriods), typeof(TimePeriodsControl),
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTimePeriodsChanged)));

		public static readonly RoutedEvent TimePeriodsChangedRoutedEvent =
			EventManager.RegisterRoutedEvent("TimePeriodsChangedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TimePeriodsControl));

		public event RoutedEventHandler TimePeriodsChangedEvent
		{
			add { AddHandler(TimePeriodsChangedRoutedEvent, value); }
			remove { RemoveHandler(TimePeriodsChangedRoutedEvent, value); }
		}

		readonly TextBox textBox = new TextBox() { MinWidth = 80 };

		public TimePeriods TimePeriods
		{
			get { return (TimePeriods)GetValue(TimePeriodsProperty); }
			set { SetValue(TimePeriodsProperty, value); }
		}

		public TimePeriodsControl()
		{
			Content = textBox;
			textBox.LostFocus += (s, e) => ApplyText();
		}

		static void OnTimePeriodsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TimePeriodsControl ctrl = (TimePeriodsControl)d;
			ctrl.textBox.Text = Format(ctrl.TimePeriods);
		}

		void ApplyText()
		{
			if (TimePeriods == null) return;
			List<TimePeriod> periods = Parse(textBox.Text);
			if (periods == null)
			{
				textBox.Text = Format(TimePeriods);
				return;
			}
			if (Format(TimePeriods) == Format(periods)) return;
			TimePeriods.Clear();
			foreach (TimePeriod period in periods) TimePeriods.Add(period);
			textBox.Text = Format(TimePeriods);
			RaiseEvent(new RoutedEventArgs(TimePeriodsChangedRoutedEvent, this));
		}

		/// <summary>
		/// The periods written "HH:mm-HH:mm" and separated by commas or semicolons, or null when
		/// the text does not read so.
		/// </summary>
		public static List<TimePeriod> Parse(string text)
		{
			List<TimePeriod> periods = new List<TimePeriod>();
			if (text == null) return periods;
			foreach (string part in text.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (part.Trim().Length == 0) continue;
				string[] ends = part.Split('-');
				TimeSpan start, end;
				if (ends.Length != 2
					|| !TimeSpan.TryParseExact(ends[0].Trim(), @"h\:mm", CultureInfo.InvariantCulture, out start)
					|| !TimeSpan.TryParseExact(ends[1].Trim(), @"h\:mm", CultureInfo.InvariantCulture, out end)
					|| start.TotalHours >= 24 || end.TotalHours >= 24)
					return null;
				TimePeriod period = new TimePeriod();
				period.Start = new DateTime(2000, 1, 1).Add(start);
				period.End = new DateTime(2000, 1, 1).Add(end);
				periods.Add(period);
			}
			return periods;
		}

		public static string Format(IEnumerable<TimePeriod> periods)
		{
			if (periods == null) return "";
			List<string> parts = new List<string>();
			foreach (TimePeriod period in periods)
				parts.Add(string.Format("{0:HH:mm}-{1:HH:mm}", period.Start, period.End));
			return string.Join(", ", parts.ToArray());
		}
	}
}
