using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi.Interfaces
{
    /// <summary>
    /// The header of a volume change notification (AUDIO_VOLUME_NOTIFICATION_DATA of
    /// endpointvolume.h), under the name AudioEndpointVolumeCallback reads; the channel volumes
    /// start at the last field and run on past the struct, one float per channel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct B97yGMg4FkD5nhsf1E
    {
        public Guid VaJEPxgCy2;
        public bool DmJEWk6u68;
        public float Kk9Ev3q9Ou;
        public uint XwHEJbtymy;
        public float afChannelVolumes;
    }
}
