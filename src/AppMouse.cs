/*
 * Holds a single flag, DisableRightButton, which starts false and is only read and written through
 * its property; nothing here acts on the mouse itself.
 */
using System.Windows;

namespace LorroTra
{
    public class AppMouse
    {
        #region Pola klasowe
        private bool _disableRightButton;
        #endregion
        #region Konstruktor
        public AppMouse()
        {
            // The field would already default to false, so this assignment only makes the starting
            // value explicit.
            DisableRightButton = false;
        }
        #endregion
        #region Wlasciwosci
        public bool DisableRightButton
        {
            get
            {
                return _disableRightButton;
            }
            set
            {
                _disableRightButton = value;
            }
        }
        #endregion
    }
}
