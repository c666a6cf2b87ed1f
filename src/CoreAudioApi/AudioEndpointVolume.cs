using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// The volume of an audio endpoint (MMDevice.AudioEndpointVolume); a failing HRESULT becomes an
    /// exception.
    /// </summary>
    public class AudioEndpointVolume
    {
        private IAudioEndpointVolume audioEndpointVolume;

        /// <summary>
        /// Raised with each change AudioEndpointVolumeCallback reports for this endpoint.
        /// </summary>
        public event Action<AudioVolumeNotificationData> OnVolumeNotification;

        internal AudioEndpointVolume(IAudioEndpointVolume realEndpointVolume)
        {
            audioEndpointVolume = realEndpointVolume;
        }

        /// <summary>
        /// The master volume from 0.0 to 1.0, not in decibels.
        /// </summary>
        public float MasterVolumeLevelScalar
        {
            get
            {
                float result;
                Marshal.ThrowExceptionForHR(audioEndpointVolume.GetMasterVolumeLevelScalar(out result));
                return result;
            }
            set
            {
                Marshal.ThrowExceptionForHR(audioEndpointVolume.SetMasterVolumeLevelScalar(value, Guid.Empty));
            }
        }

        internal void FireNotification(AudioVolumeNotificationData data)
        {
            if (OnVolumeNotification != null)
                OnVolumeNotification(data);
        }
    }
}
