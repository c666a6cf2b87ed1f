using System;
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
            TouchApp();
        }

        /// <summary>
        /// Mono has no WPF, so App (whose fields are WPF types) cannot load. The first method Mono
        /// compiles that names App fails for that once, even where App stands only in a catch
        /// block; later ones compile. This takes that one failure here, before any test.
        /// </summary>
        private static void TouchApp()
        {
            try
            {
                X.IO.FileExists(string.Empty);
            }
            catch (TypeLoadException)
            {
            }
        }
    }
}
