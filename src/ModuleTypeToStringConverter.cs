/*
 * Shows ModuleType values as configured "ModuleType.Member" text, or the member name when none
 * exists.
 */
using System.ComponentModel;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class ModuleTypeToStringConverter : EnumToStringConverter<ModuleType> {
		static ModuleTypeToStringConverter() => LicenseManager.Validate(typeof(ModuleTypeToStringConverter));
	}
}
