using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace LorroTra.Tests
{
    internal static class OpenLicence
    {
        /// <summary>
        /// The licence stand-in refuses every class of the program; the test assembly alone opens
        /// it, once, as it loads, before any test touches a class of the program.
        /// </summary>
        [ModuleInitializer]
        internal static void Open()
        {
            Protection.LicenseProvider.OpenForTests = true;
        }
    }
}
