using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// An audio device of the enumerator; AudioEndpointVolume gives its master volume.
    /// </summary>
    public class MMDevice
    {
        private const uint CLSCTX_ALL = 0x17;
        private static Guid IID_IAudioEndpointVolume = new Guid("5CDF2C82-841E-4546-9722-0CF74078229A");

        private IMMDevice realDevice;
        private AudioEndpointVolume audioEndpointVolume;

        internal MMDevice(IMMDevice realDevice)
        {
            this.realDevice = realDevice;
        }

        public AudioEndpointVolume AudioEndpointVolume
        {
            get
            {
                if (audioEndpointVolume == null)
                {
                    object result;
                    Marshal.ThrowExceptionForHR(realDevice.Activate(ref IID_IAudioEndpointVolume, CLSCTX_ALL, IntPtr.Zero, out result));
                    audioEndpointVolume = new AudioEndpointVolume(result as IAudioEndpointVolume);
                }
                return audioEndpointVolume;
            }
        }
    }
}
