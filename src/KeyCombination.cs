/*
 * Describes one keyboard shortcut as a virtual key plus Alt, Shift and Ctrl flags, with an Enabled
 * switch, for binding and JSON storage. Each property setter raises PropertyChanged so bound views
 * stay current. Match tests a pressed key against the stored one. The copy constructor lets a
 * caller edit a copy without touching the original until it is kept.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel;

namespace LorroTra
{
    public class KeyCombination : INotifyPropertyChanged
    {
        #region Clone
        /// <summary>
        /// Defaults are disabled, VirtualKeys.None and no modifiers. Fields are set directly, so no
        /// PropertyChanged is raised.
        /// </summary>
        public KeyCombination()
        {
            #region --- ver 1.3.2 ---
            #region --- Common Properties ---
            this._KeyCode = VirtualKeys.None;
            this._Alt = false;
            this._Shift = false;
            this._Ctrl = false;
            #endregion
            #endregion
        }



        /// <summary>
        /// Assigns through the setters. The event has no subscribers yet during construction, so
        /// nothing is raised.
        /// </summary>
        public KeyCombination(bool enabled, VirtualKeys keyCode, bool alt, bool shift, bool ctrl)
        {
            this.Enabled = enabled;
            this.KeyCode = keyCode;
            this.Alt = alt;
            this.Shift = shift;
            this.Ctrl = ctrl;
        }



        /// <summary>
        /// Chaining to the default constructor means a null source yields a disabled combination
        /// with no key and no modifiers.
        /// </summary>
        public KeyCombination(KeyCombination keyCombination) : this()
        {
            if (keyCombination != null)
            {
                this.Enabled = keyCombination.Enabled;
                this.KeyCode = keyCombination.KeyCode;
                this.Alt = keyCombination.Alt;
                this.Shift = keyCombination.Shift;
                this.Ctrl = keyCombination.Ctrl;
            }
        }



        /// <summary>
        /// Every modifier must match exactly, not just be held. For example, a stored Ctrl+S does
        /// not match Ctrl+Shift+S, because shift is true but Shift is false. A disabled combination
        /// never matches.
        /// </summary>
        public bool Match(VirtualKeys keyCode, bool alt, bool shift, bool ctrl)
        {
            if (this.Enabled == false)
                return false;

            return keyCode == this.KeyCode && alt == this.Alt && shift == this.Shift && ctrl == this.Ctrl;
        }
        #endregion



        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Reads the event into the check and the call without locking. Firing with no
            // subscribers would otherwise throw a NullReferenceException.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion



        #region Enabled
        private bool _Enabled = false; public bool Enabled
        {
            get { return _Enabled; }
            // This raises PropertyChanged even when the value does not change. The other setters
            // behave the same way.
            set { _Enabled = value; OnPropertyChanged("Enabled"); }
        }
        #endregion

        #region KeyCode
        /// <summary>
        /// Serialized by member name, not number, so saved shortcuts depend on VirtualKeys names
        /// staying the same.
        /// </summary>
        private VirtualKeys _KeyCode = VirtualKeys.None; [JsonConverter(typeof(StringEnumConverter))] public VirtualKeys KeyCode
        {
            get { return _KeyCode; }
            set { _KeyCode = value; OnPropertyChanged("KeyCode"); }
        }
        #endregion

        #region Alt
        private bool _Alt = false; public bool Alt
        {
            get { return _Alt; }
            set { _Alt = value; OnPropertyChanged("Alt"); }
        }
        #endregion

        #region Shift
        private bool _Shift = false; public bool Shift
        {
            get { return _Shift; }
            set { _Shift = value; OnPropertyChanged("Shift"); }
        }
        #endregion

        #region Ctrl
        private bool _Ctrl = false; public bool Ctrl
        {
            get { return _Ctrl; }
            set { _Ctrl = value; OnPropertyChanged("Ctrl"); }
        }
        #endregion
    }
}
