using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi.Interfaces
{
    /// <summary>
    /// The endpoint volume change callback (IAudioEndpointVolumeCallback of endpointvolume.h),
    /// under the name AudioEndpointVolumeCallback implements; U8HaUKve8Fr is its OnNotify.
    /// </summary>
    [ComImport, Guid("657804FA-D6AD-4496-8A60-352752AF4F89"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface z1RXMHs4R5DlFynLrv
    {
        [PreserveSig]
        int U8HaUKve8Fr(IntPtr notifyData);
    }
}
