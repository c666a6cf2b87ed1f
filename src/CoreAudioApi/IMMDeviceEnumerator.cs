using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// The Core Audio device enumerator interface (IMMDeviceEnumerator of mmdeviceapi.h), its
    /// methods in vtable order up to the last one used.
    /// </summary>
    [ComImport, Guid("A95664D2-9614-4F35-A746-DE8DB63617E6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IMMDeviceEnumerator
    {
        [PreserveSig]
        int EnumAudioEndpoints(EDataFlow dataFlow, EDeviceState StateMask, out IMMDeviceCollection device);
        [PreserveSig]
        int GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role, out IMMDevice endpoint);
        [PreserveSig]
        int GetDevice([MarshalAs(UnmanagedType.LPWStr)] string pwstrId, out IMMDevice ppDevice);
    }

    /// <summary>
    /// The Windows class MMDeviceEnumerator; creating it gives the system's IMMDeviceEnumerator.
    /// </summary>
    [ComImport, Guid("BCDE0395-E52F-467C-8E3D-C4579291692E")]
    internal class _MMDeviceEnumerator
    {
    }
}
