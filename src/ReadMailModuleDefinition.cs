/*
 * Holds no data; its only member is a static constructor that runs LicenseManager.Validate, so
 * using the type fails when no license is granted.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ReadMailModuleDefinition
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ReadMailModuleDefinition()
        {
            LicenseManager.Validate(typeof(ReadMailModuleDefinition));
        }
    }
}
