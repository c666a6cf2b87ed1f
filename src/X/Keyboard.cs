using System;

namespace LorroTra.X
{
    /// <summary>
    /// The lock and modifier states are read live on every access; none are cached.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class Keyboard
    {
        private static Microsoft.VisualBasic.Devices.Keyboard kb = new Microsoft.VisualBasic.Devices.Keyboard();

        static Keyboard()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(Keyboard));
        }

        public static bool IsCapsLock
        {
            get { return kb.CapsLock; }
        }

        public static bool IsNumLock
        {
            get { return kb.NumLock; }
        }

        public static bool IsScrollLock
        {
            get { return kb.ScrollLock; }
        }

        public static bool IsAltKeyDown
        {
            get { return kb.AltKeyDown; }
        }

        public static bool IsShiftKeyDown
        {
            get { return kb.ShiftKeyDown; }
        }

        public static bool IsCtrlKeyDown
        {
            get { return kb.CtrlKeyDown; }
        }

        /// <summary>
        /// A thread id of 0 gives the input layout of the calling thread, not of the foreground
        /// window.
        /// </summary>
        public static IntPtr GetCurrentHKL()
        {
            return Win32Api.GetKeyboardLayout(0);
        }
    }
}
