/*
 * Wraps an IAudioSessionManager and, once at construction, asks it for a session enumerator, which
 * it wraps in a SessionCollection exposed through Sessions.
 */
using System.Runtime.InteropServices;
using CoreAudioApi.Interfaces;

namespace CoreAudioApi
{
    /// <summary>
    /// See <see href="http://msdn.microsoft.com/en-us/library/dd370804%28VS.85%29.aspx">IAudioSessionManager interface (MSDN)</see>
    /// </summary>
    public class AudioSessionManager
    {
        private IAudioSessionManager realAudioSessionManager;

        /// <summary>
        /// Set once in the constructor and returned as is; nothing here asks the manager for a
        /// fresh enumerator.
        /// </summary>
        private SessionCollection sessions;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal AudioSessionManager(IAudioSessionManager realAudioSessionManager)
        {
            this.realAudioSessionManager = realAudioSessionManager;

            IAudioSessionEnumerator pSessionEnumerator;
            // A failed HRESULT throws here, so no instance exists without its session collection.
            Marshal.ThrowExceptionForHR(realAudioSessionManager.GetSessionEnumerator(out pSessionEnumerator));

            sessions = new SessionCollection(pSessionEnumerator);
        }

        public SessionCollection Sessions
        {
            get
            {
                return sessions;
            }
        }
    }
}
