/*
 * Maps AppLoggerEventType values to configured text keyed "AppLoggerEventType.Member", falling
 * back to the member name.
 */
using System.ComponentModel;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class AppLoggerEventTypeToStringConverter : EnumToStringConverter<AppLoggerEventType> {
		static AppLoggerEventTypeToStringConverter() => LicenseManager.Validate(typeof(AppLoggerEventTypeToStringConverter));
	}
}
