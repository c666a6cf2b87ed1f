using System;

namespace CoreAudioApi
{
    /// <summary>
    /// A property's key (PROPERTYKEY of wtypes.h): the property set's id and the property's id in
    /// it. Both fields are needed for the native layout of 20 bytes.
    /// </summary>
    public struct PropertyKey
    {
        public Guid fmtid;
        public int pid;
    }
}
