/*
 * Polls the Windows last-input time on a dispatcher timer and raises InputInfoChangedEvent when
 * that value differs from the one seen on the previous tick. Start arms the timer and makes the
 * next tick only record a baseline. Stop pauses the timer, and Free stops it and detaches the tick
 * handler.
 */
namespace LorroTra
{
	using LorroTra;
	using LorroTra.X;

	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Windows.Threading;

	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class InputInfoWatcher
	{
		DispatcherTimer timer;

		uint lastInputTime;
		bool first;

		public event InputInfoChangedDelegate InputInfoChangedEvent;

		public InputInfoWatcher()
		{
			timer = null;
			lastInputTime = 0;
			first = true;
			InputInfoChangedEvent = null;

			timer = new DispatcherTimer();
			timer.Interval = new TimeSpan(0, 0, 1);
			timer.Tick += new EventHandler(timer_Tick);
		}

		public InputInfoWatcher(double seconds)
		{
			timer = null;
			lastInputTime = 0;
			first = true;
			InputInfoChangedEvent = null;

			timer = new DispatcherTimer();
			// The interval is in whole milliseconds and the fraction is truncated: 0.5 gives 500
			// ms and 1.2345 gives 1234 ms.
			timer.Interval = new TimeSpan(0, 0, 0, 0, (int)(seconds * 1000));
			timer.Tick += new EventHandler(timer_Tick);
		}

		static InputInfoWatcher()
		{
			LicenseManager.Validate(typeof(InputInfoWatcher));
		}

		public void Free()
		{
			timer.Stop();
			timer.Tick -= timer_Tick;
		}

		public void Start()
		{
			// Resetting first makes the first tick after a restart only record the current time,
			// so input that happened while stopped raises no event.
			first = true;
			timer.Start();
		}

		public void Stop()
		{
			timer.Stop();
		}

		void timer_Tick(object sender, EventArgs e)
		{
			Win32Api.LASTINPUTINFO lastInPutInfo = new Win32Api.LASTINPUTINFO();
			// cbSize must hold the structure size before the call, as the Windows API requires.
			lastInPutInfo.cbSize = (uint)Marshal.SizeOf(lastInPutInfo);

			Win32Api.GetLastInputInfo(ref lastInPutInfo);

			if (first)
			{
				first = false;
				lastInputTime = lastInPutInfo.dwTime;
			}
			else
			{
				if (lastInputTime != lastInPutInfo.dwTime)
				{
					lastInputTime = lastInPutInfo.dwTime;

					if (InputInfoChangedEvent != null) InputInfoChangedEvent(this, lastInputTime);
				}
			}
		}
	}
}
