/*
 * Carries the data for a routed event reporting that a keyboard key's toggle state changed; the
 * key and its new toggled flag are fixed at construction and exposed read-only.
 */
using System.ComponentModel;
using System.Management;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using LorroTra.X;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
	public class IsKeyToggledChangedEventArgs : RoutedEventArgs
	{
		bool mIsToggled = false;
		public bool IsToggled { get { return mIsToggled; } }

		KeyboardKey mKey = null;
		public KeyboardKey Key { get { return mKey; } }

		/// <summary>
		/// Runs the license check once for the type, before first use; a failed check throws, so
		/// the type cannot be used.
		/// </summary>
		static IsKeyToggledChangedEventArgs()
		{
			LicenseManager.Validate(typeof(IsKeyToggledChangedEventArgs));
		}

		public IsKeyToggledChangedEventArgs(KeyboardKey key, bool isToggled)
			: base()
		{
            UnlockLibLic.InitLicense();
			mIsToggled = isToggled;
			mKey = key;
		}
	}
}
