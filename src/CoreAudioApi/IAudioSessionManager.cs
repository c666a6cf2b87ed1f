using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// A device's audio session manager. GetSessionEnumerator belongs to IAudioSessionManager2 of
    /// audiopolicy.h, so this is that interface, its methods in vtable order up to the last one used.
    /// </summary>
    [ComImport, Guid("77AA99A0-1BD6-484F-8BC7-2C654C9A9B6F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAudioSessionManager
    {
        [PreserveSig]
        int GetAudioSessionControl(ref Guid AudioSessionGuid, uint StreamFlags, out IAudioSessionControl SessionControl);
        [PreserveSig]
        int GetSimpleAudioVolume(ref Guid AudioSessionGuid, uint StreamFlags, out ISimpleAudioVolume AudioVolume);
        [PreserveSig]
        int GetSessionEnumerator(out IAudioSessionEnumerator SessionEnum);
    }
}
