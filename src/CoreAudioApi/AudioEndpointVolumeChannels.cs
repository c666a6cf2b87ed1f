using System.Runtime.InteropServices;
using CoreAudioApi.Interfaces;

namespace CoreAudioApi
{
    /// <summary>
    /// Liste des channels d'un AudioEndpointVolume
    /// </summary>
    public class AudioEndpointVolumeChannels
    {
        IAudioEndpointVolume _ctrlApi;
        AudioEndpointVolumeChannel[] _channels;

        /// <summary>
        /// Retourne le nombre de channels contenu dans la liste
        /// </summary>
        public int Count
        {
            // Asks the COM interface on every read, and a failing HRESULT is turned into an
            // exception. The value can therefore differ from the length of the cached array.
            get
            {
                int Count = 0;
                Marshal.ThrowExceptionForHR(_ctrlApi.GetChannelCount(out Count));
                return Count;
            }
        }
        /// <summary>
        /// Accède à un des channels par son index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public AudioEndpointVolumeChannel this[int index]
        {
            // Reads the array built in the constructor; an index outside 0..length-1 throws
            // IndexOutOfRangeException.
            get
            {
                return _channels[index];
            }
        }
        /// <summary>
        /// Initialise une nouvelle instance de la classe
        /// </summary>
        /// <param name="parent"></param>
        internal AudioEndpointVolumeChannels(IAudioEndpointVolume parent)
        {
            _ctrlApi = parent;
            // The channel count is read once here, and one wrapper is created per channel index,
            // from 0 to count-1.
            int v = Count;
            _channels = new AudioEndpointVolumeChannel[v];
            for (int i = 0; i < v; i++)
            {
                _channels[i] = new AudioEndpointVolumeChannel(_ctrlApi, i);
            }
        }
    }
}
