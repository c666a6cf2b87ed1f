using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LorroTra.Licensing
{
    [LicenseProvider(typeof(MBD1rr4ic3a53BThx0d.G0N6Wf4PBMWOwnh3qtb))]
    internal static class LicenseCheck
    {
        /// <summary>
        /// Running the licence check in the static constructor makes it happen once, the first time
        /// the type is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LicenseCheck() => System.ComponentModel.LicenseManager.Validate(typeof(LicenseCheck));
    }
}
