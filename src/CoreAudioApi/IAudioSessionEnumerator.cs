using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// The audio sessions of a device (IAudioSessionEnumerator of audiopolicy.h).
    /// </summary>
    [ComImport, Guid("E2F5BB11-0570-40CA-ACDD-3AA01277DEE8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAudioSessionEnumerator
    {
        [PreserveSig]
        int GetCount(out int SessionCount);
        [PreserveSig]
        int GetSession(int SessionIndex, out IAudioSessionControl Session);
    }
}
