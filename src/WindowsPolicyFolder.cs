/*
 * Defines a two-value choice between the Explorer and System policy folders, plus an internal
 * class whose static method and constructor do nothing and are never inlined.
 */
using System.Runtime.CompilerServices;

namespace LorroTra
{
    /// <summary>
    /// Options for selecting the Windows policy folder.
    /// </summary>
    public enum WindowsPolicyFolder
    {
        /// <summary>
        /// With no explicit values, Explorer is 0 and System is 1.
        /// </summary>
        Explorer,
        System
    }
}

namespace Placeholders
{
    internal class NoOpHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal void WarmUp()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NoOpHelper()
        {
        }
    }
}
