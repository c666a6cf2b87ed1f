using System;

namespace CoreAudioApi
{
    /// <summary>
    /// Mask of audio endpoint states (DEVICE_STATE_XXX of mmdeviceapi.h) for
    /// MMDeviceEnumerator.EnumerateAudioEndPoints; no state is named by the callers.
    /// </summary>
    [Flags]
    public enum EDeviceState
    {
    }
}
