using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// An audio session (IAudioSessionControl of audiopolicy.h); the code only hands it on, so no
    /// method is declared.
    /// </summary>
    [ComImport, Guid("F4B1A599-7266-4319-A8CA-E70ACB11E8CD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAudioSessionControl
    {
    }
}
