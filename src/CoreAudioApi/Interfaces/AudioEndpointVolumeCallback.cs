/*
 * Receives endpoint volume change notifications from Core Audio through the
 * IAudioEndpointVolumeCallback COM interface and forwards them to the owning AudioEndpointVolume.
 * OnNotify copies the native header and the per-channel volumes into a managed
 * AudioVolumeNotificationData, so the parent never handles the native pointer.
 */
using CoreAudioApi;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System;
using System.Runtime.CompilerServices;

namespace CoreAudioApi.Interfaces
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    internal class AudioEndpointVolumeCallback : IAudioEndpointVolumeCallback
    {
        private AudioEndpointVolume _parent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AudioEndpointVolumeCallback(AudioEndpointVolume parent)
        {
            Protection.Runtime.Initialize();
            _parent = parent;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.PreserveSig)]
        public int OnNotify(IntPtr notifyData)
        {
            AUDIO_VOLUME_NOTIFICATION_DATA data = (AUDIO_VOLUME_NOTIFICATION_DATA)Marshal.PtrToStructure(notifyData, typeof(AUDIO_VOLUME_NOTIFICATION_DATA));
            IntPtr offset = Marshal.OffsetOf(typeof(AUDIO_VOLUME_NOTIFICATION_DATA), Protection.StringTable.Get(153472));
            IntPtr firstVolumePtr = (IntPtr)((long)notifyData + (long)offset);
            float[] volumes = new float[(long)data.nChannels];
            for (int index = 0; (long)index < (long)(ulong)data.nChannels; index++)
            {
                // Channel values are consecutive floats four bytes apart: with nChannels 2, they
                // are read at the start offset and at that offset plus 4.
                IntPtr volumePtr = (IntPtr)((long)firstVolumePtr + (long)index * sizeof(float));
                volumes[index] = (float)Marshal.PtrToStructure(volumePtr, typeof(float));
            }
            AudioVolumeNotificationData notificationData = new AudioVolumeNotificationData(data.guidEventContext, data.bMuted, data.fMasterVolume, volumes);
            _parent.FireNotification(notificationData);
            // Returns 0, the COM success code S_OK.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AudioEndpointVolumeCallback()
        {
            LicenseManager.Validate(typeof(AudioEndpointVolumeCallback));
        }
    }
}
