/*
 * Shows HotKeyType values as text from "HotKeyType.Member" config keys.
 */
using System.ComponentModel;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class HotKeyTypeToStringConverter : EnumToStringConverter<HotKeyType> {
		/// <summary>
		/// Runs once before first use, and a failed license check throws.
		/// </summary>
		static HotKeyTypeToStringConverter() => LicenseManager.Validate(typeof(HotKeyTypeToStringConverter));
	}
}
