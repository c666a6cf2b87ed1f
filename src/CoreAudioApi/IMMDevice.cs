using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// The Core Audio device interface (mmdeviceapi.h); only its first method, Activate, is used.
    /// </summary>
    [ComImport, Guid("D666063F-1587-4E43-81F1-B948E807363F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IMMDevice
    {
        [PreserveSig]
        int Activate(ref Guid iid, uint dwClsCtx, IntPtr pActivationParams, [MarshalAs(UnmanagedType.IUnknown)] out object ppInterface);
    }
}
