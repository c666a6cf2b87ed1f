namespace CoreAudioApi
{
    /// <summary>
    /// Direction of an audio endpoint's data (EDataFlow of mmdeviceapi.h); eRender is playback.
    /// </summary>
    public enum EDataFlow
    {
        eRender = 0
    }
}
