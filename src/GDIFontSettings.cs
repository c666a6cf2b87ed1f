using System.Runtime.CompilerServices;

namespace LorroTra
{
    /// <summary>
    /// Représente les propriétés de la police
    /// </summary>
    public struct GDIFontSettings
    {
        /// <summary>
        /// Value type, so copies are independent; a default instance has a null Name and a Size of
        /// 0.
        /// </summary>
        public string Name { get; set; }
        public double Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
    }
}
