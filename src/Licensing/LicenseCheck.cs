/*
 * Validates the license once, on first use of this type, through the provider named in the
 * attribute.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LorroTra.Licensing
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    internal static class LicenseCheck
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LicenseCheck() => System.ComponentModel.LicenseManager.Validate(typeof(LicenseCheck));
    }
}
