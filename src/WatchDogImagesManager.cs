using System;
using System.Collections.Generic;
using System.Drawing;

namespace LorroTra
{
	/// <summary>
	/// Watch dog image source (screen or camera at DeviceIndex): every Interval milliseconds it
	/// takes a picture for each of its senders whose own interval has run out, and sends it.
	/// </summary>
	public abstract class WatchDogImagesManager : IDisposable
	{
		System.Timers.Timer timer;

		public bool Enabled { get; set; }

		public int DeviceIndex { get; set; }

		public int Interval { get; set; } = C.Intervals.ScreenCaptureManager;

		List<FtpStorageImageSender> ftpSenders;
		public List<FtpStorageImageSender> FtpSenders
		{
			get { if (ftpSenders == null) ftpSenders = new List<FtpStorageImageSender>(); return ftpSenders; }
			set { ftpSenders = value; }
		}

		protected abstract Bitmap GetBitmap();

		public virtual void Start()
		{
			if (!Enabled || Interval <= 0) return;
			Stop();
			timer = new System.Timers.Timer(Interval);
			timer.AutoReset = false;
			timer.Elapsed += (s, e) => { Tick(); if (timer != null) timer.Start(); };
			timer.Start();
		}

		public virtual void Stop()
		{
			if (timer == null) return;
			timer.Stop();
			timer.Dispose();
			timer = null;
		}

		/// <summary>
		/// One pass: the picture is taken only when at least one sender is due.
		/// </summary>
		public void Tick()
		{
			List<WatchDogImageSender> due = new List<WatchDogImageSender>();
			foreach (FtpStorageImageSender sender in FtpSenders)
				if (sender.TestTimer(Interval)) due.Add(sender);
			if (due.Count == 0) return;
			try
			{
				using (Bitmap bitmap = GetBitmap())
				{
					foreach (WatchDogImageSender sender in due)
						sender.SendImage(bitmap);
				}
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
			}
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
