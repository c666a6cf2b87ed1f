using System;
using System.Collections.ObjectModel;

namespace LorroTra
{
	/// <summary>
	/// The hours of the day an info bar item shows in: a list of TimePeriod windows.
	/// </summary>
	public class TimePeriods : ObservableCollection<TimePeriod>
	{
		/// <summary>
		/// An empty list puts no limit on the time of day; otherwise dt must fall in one window.
		/// </summary>
		public bool Contains(DateTime dt)
		{
			if (this.Count == 0) return true;
			foreach (TimePeriod period in this)
				if (period != null && period.Contains(dt)) return true;
			return false;
		}
	}
}
