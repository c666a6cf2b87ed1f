namespace CoreAudioApi
{
    /// <summary>
    /// Role of a default audio endpoint (ERole of mmdeviceapi.h).
    /// </summary>
    public enum ERole
    {
        eMultimedia = 1
    }
}
