/*
 * A window base class that, after its first content render, hooks the native window's messages and
 * raises a one-time bubbling routed event. The hook sets the background to the system window color
 * on message 20.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;


namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class BaseWindow : Window
	{
		private HwndSource hwnd_source;

		/// <summary>
		/// Starts true and is cleared after the first render, so each instance adds the hook and
		/// raises the event once.
		/// </summary>
		protected bool is_show_first_time;

		public static readonly RoutedEvent OnFirstTimeShowEvEvent = EventManager.RegisterRoutedEvent("OnFirstTimeShowEv", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WindowEx));

		public event RoutedEventHandler OnFirstTimeShowEv
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				AddHandler(OnFirstTimeShowEvEvent, value);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				RemoveHandler(OnFirstTimeShowEvEvent, value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseWindow()
		{
			hwnd_source = null;
			is_show_first_time = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);
			if (is_show_first_time)
			{
				WindowInteropHelper val = new WindowInteropHelper(this);
				// Hooking waits for OnContentRendered because the native handle only exists once
				// the window has been shown.
				hwnd_source = HwndSource.FromHwnd(val.Handle);
				hwnd_source.AddHook(HwndMsgProc);
				is_show_first_time = false;
				RaiseOnFirstTimeShowEv();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IntPtr HwndMsgProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// Returns zero without setting handled in every case, so messages still reach default
			// processing. Once App.IsClosed is true, it no longer touches the window.
			if (App.IsClosed)
			{
				return IntPtr.Zero;
			}
			if (msg == 20)
			{
				Background = new SolidColorBrush(SystemColors.WindowColor);
			}
			return IntPtr.Zero;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseOnFirstTimeShowEv()
		{
			RoutedEventArgs val = new RoutedEventArgs(OnFirstTimeShowEvEvent, this);
			RaiseEvent(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static BaseWindow()
		{
			// LicenseManager.Validate throws if the license provider refuses, so the type fails to
			// initialize.
			LicenseManager.Validate(typeof(BaseWindow));
		}
	}

}
