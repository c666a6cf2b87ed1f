using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// Represents collection of audio sessions.
    /// </summary>
    public class SessionCollection
    {
        /// <summary>
        /// Wrapped COM enumerator; every member queries it directly and nothing is cached.
        /// </summary>
        private IAudioSessionEnumerator sessionEnumerator;

        /// <summary>
        /// Initializes new instance of the SessionCollection class.
        /// </summary>
        /// <param name="realEnumerator">IAudioSessionEnumerator that represents underlying enumerator.</param>
        internal SessionCollection(IAudioSessionEnumerator realEnumerator)
        {
            this.sessionEnumerator = realEnumerator;
        }

        /// <summary>
        /// Gets audio session by its index.
        /// </summary>
        /// <param name="index">Index of an audio session.</param>
        /// <returns>Audio session specified by its index.</returns>
        public AudioSessionControl this[int index]
        {
            get
            {
                IAudioSessionControl audioSessionControlObject;
                // Any failing HRESULT throws here, so the out value is used only on success.
                Marshal.ThrowExceptionForHR(sessionEnumerator.GetSession(index, out audioSessionControlObject));

                // Each read creates a new wrapper, so two reads of the same index give distinct
                // objects.
                return new AudioSessionControl(audioSessionControlObject);
            }
        }

        /// <summary>
        /// Gets audio sessions count.
        /// </summary>
        public int Count
        {
            get
            {
                int count;
                // Count is asked of the enumerator on every read rather than stored.
                Marshal.ThrowExceptionForHR(sessionEnumerator.GetCount(out count));

                return count;
            }
        }
    }
}
