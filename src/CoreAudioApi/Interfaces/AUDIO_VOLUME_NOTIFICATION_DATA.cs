using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi.Interfaces
{
    /// <summary>
    /// The header of a volume change notification (AUDIO_VOLUME_NOTIFICATION_DATA of
    /// endpointvolume.h), which AudioEndpointVolumeCallback reads; the channel volumes
    /// start at the last field and run on past the struct, one float per channel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct AUDIO_VOLUME_NOTIFICATION_DATA
    {
        public Guid guidEventContext;
        public bool bMuted;
        public float fMasterVolume;
        public uint nChannels;
        public float afChannelVolumes;
    }
}
