namespace CoreAudioApi
{
    /// <summary>
    /// One audio session of a SessionCollection.
    /// </summary>
    public class AudioSessionControl
    {
        private IAudioSessionControl audioSessionControl;

        internal AudioSessionControl(IAudioSessionControl audioSessionControl)
        {
            this.audioSessionControl = audioSessionControl;
        }
    }
}
