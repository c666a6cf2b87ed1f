using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace LorroTra
{
	/// <summary>
	/// Raised by KeyBlockingManager for each key press it swallows.
	/// </summary>
	public delegate void BlockKeyDelegate(object sender, KeyCombination keyCombination);

	/// <summary>
	/// Watch dog part that swallows the listed key combinations (e.g. Alt+Tab) through a
	/// low-level keyboard hook while it runs, beeping if Beep is set.
	/// </summary>
	public class KeyBlockingManager : IDisposable
	{
		delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

		const int WH_KEYBOARD_LL = 13;
		const int WM_KEYDOWN = 0x0100;
		const int WM_SYSKEYDOWN = 0x0104;
		const int VK_SHIFT = 0x10;
		const int VK_CONTROL = 0x11;
		const int VK_MENU = 0x12;

		[DllImport("user32.dll", SetLastError = true)]
		static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

		[DllImport("user32.dll", SetLastError = true)]
		static extern bool UnhookWindowsHookEx(IntPtr hhk);

		[DllImport("user32.dll")]
		static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		static extern short GetAsyncKeyState(int vKey);

		[DllImport("kernel32.dll")]
		static extern IntPtr GetModuleHandle(string lpModuleName);

		LowLevelKeyboardProc proc;
		IntPtr hook = IntPtr.Zero;

		public event BlockKeyDelegate BlockKeyEvent;

		public bool Enabled { get; set; }

		public bool Beep { get; set; }

		List<KeyCombination> keyCombinations;
		public List<KeyCombination> KeyCombinations
		{
			get { if (keyCombinations == null) keyCombinations = new List<KeyCombination>(); return keyCombinations; }
			set { keyCombinations = value; }
		}

		public void Start()
		{
			if (!Enabled || hook != IntPtr.Zero) return;
			proc = HookCallback;
			using (Process process = Process.GetCurrentProcess())
			using (ProcessModule module = process.MainModule)
				hook = SetWindowsHookEx(WH_KEYBOARD_LL, proc, GetModuleHandle(module.ModuleName), 0);
		}

		public void Stop()
		{
			if (hook == IntPtr.Zero) return;
			UnhookWindowsHookEx(hook);
			hook = IntPtr.Zero;
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// The first enabled combination that matches the key and the Alt, Shift and Ctrl states,
		/// or null.
		/// </summary>
		public KeyCombination Find(VirtualKeys keyCode, bool alt, bool shift, bool ctrl)
		{
			foreach (KeyCombination kc in KeyCombinations)
				if (kc != null && kc.Match(keyCode, alt, shift, ctrl)) return kc;
			return null;
		}

		IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
		{
			if (nCode >= 0 && (wParam == (IntPtr)WM_KEYDOWN || wParam == (IntPtr)WM_SYSKEYDOWN))
			{
				VirtualKeys key = (VirtualKeys)Marshal.ReadInt32(lParam);
				KeyCombination kc = Find(key, IsDown(VK_MENU), IsDown(VK_SHIFT), IsDown(VK_CONTROL));
				if (kc != null)
				{
					if (Beep) Console.Beep();
					if (BlockKeyEvent != null) BlockKeyEvent(this, kc);
					return (IntPtr)1;
				}
			}
			return CallNextHookEx(hook, nCode, wParam, lParam);
		}

		static bool IsDown(int vKey)
		{
			return (GetAsyncKeyState(vKey) & 0x8000) != 0;
		}
	}
}
