using System;

namespace LorroTra
{
    /// <summary>
    /// The callback Win32Api.EnumWindows calls for each top-level window; true goes on.
    /// </summary>
    public delegate bool CallBackPtr(IntPtr hWnd, IntPtr lParam);
}
