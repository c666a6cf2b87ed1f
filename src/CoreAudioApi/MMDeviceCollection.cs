/*
 * Wraps a COM device collection so callers can read its size and get entries by position, with
 * each entry returned as a new MMDevice.
 */
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    public class MMDeviceCollection
    {
        internal MMDeviceCollection(IMMDeviceCollection parent)
        {
            _parent = parent;
        }

        public int Count
        {
            get { uint count;
                  Marshal.ThrowExceptionForHR(_parent.GetCount(out count));
                // The unsigned count from COM is cast to int for the public property.
                return (int)count; }
        }

        public MMDevice this[int index]
        {
            get { IMMDevice device;
                _parent.Item((uint)index, out device);
                return new MMDevice(device); }
        }

        IMMDeviceCollection _parent;
    }
}
