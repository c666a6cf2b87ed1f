/*
 * Wraps the Windows Core Audio device enumerator COM object. The constructor creates it, and each
 * query method passes the call through, turns a failing HRESULT into an exception with
 * Marshal.ThrowExceptionForHR, and wraps the returned COM interface in an MMDeviceCollection or
 * MMDevice.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;

namespace CoreAudioApi
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class MMDeviceEnumerator
    {
        private IMMDeviceEnumerator realEnumerator = null;

        /// <summary>
        /// Runs once, before the class is first used. If license validation throws, the type
        /// initializer fails and every later use of the class throws TypeInitializationException.
        /// </summary>
        static MMDeviceEnumerator()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(MMDeviceEnumerator));
        }

        public MMDeviceEnumerator()
        {
            realEnumerator = new _MMDeviceEnumerator() as IMMDeviceEnumerator;
            // A major version of 6 or above passes; any lower version throws NotSupportedException
            // after the COM object has been created.
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                throw new NotSupportedException("This functionality is only supported on Windows Vista or newer.");
            }
        }

        public MMDeviceCollection EnumerateAudioEndPoints(EDataFlow dataFlow, EDeviceState dwStateMask)
        {
            IMMDeviceCollection devices;
            Marshal.ThrowExceptionForHR(realEnumerator.EnumAudioEndpoints(dataFlow, dwStateMask, out devices));
            return new MMDeviceCollection(devices);
        }

        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role)
        {
            IMMDevice device = null;
            Marshal.ThrowExceptionForHR(realEnumerator.GetDefaultAudioEndpoint(dataFlow, role, out device));
            return new MMDevice(device);
        }

        public MMDevice GetDevice(string ID)
        {
            IMMDevice realDevice = null;
            Marshal.ThrowExceptionForHR(realEnumerator.GetDevice(ID, out realDevice));
            return new MMDevice(realDevice);
        }
    }
}
