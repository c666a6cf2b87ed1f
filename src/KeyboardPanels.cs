using System;

namespace LorroTra
{
    /// <summary>
    /// The panels the on-screen keyboard shows beside its main key block, combined as flags.
    /// All is the main block alone, which is always shown: the config panel starts from it and
    /// adds each checked panel.
    /// </summary>
    [Flags]
    public enum KeyboardPanels
    {
        All = 0,
        Row0 = 1,
        Row1 = 2,
        Col0 = 4,
        Col1 = 8,
        Col2 = 16
    }
}
