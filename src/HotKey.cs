/*
 * A bindable and JSON-serializable hotkey: a key code plus three modifier flags, with an enabled
 * switch. Every setter raises PropertyChanged with its property name, even when the value is
 * unchanged. Enums are written as their names, and the derived Modifiers is left out of JSON.
 * TestKey matches a key code against the current keyboard state.
 */
using System.ComponentModel;
using System.Windows.Input;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using LorroTra.X;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class HotKey : INotifyPropertyChanged {
		static HotKey() => LicenseManager.Validate(typeof(HotKey));

		public event PropertyChangedEventHandler PropertyChanged;
		public bool Enabled { 
			get { return this.enabled; } 
			set { this.enabled = value; OnPropertyChanged("Enabled"); }
		}
		private bool enabled = false;

		[JsonConverter(typeof(StringEnumConverter))]
		public HotKeyType HotKeyType { 
			get { return this.hotKeyType; } 
			set { this.hotKeyType = value; OnPropertyChanged("HotKeyType"); }
		}
		HotKeyType hotKeyType = HotKeyType.None;

		[JsonConverter(typeof(StringEnumConverter))]
		public VirtualKeys KeyCode { 
			get { return this.keyCode; } 
			set { this.keyCode = value; OnPropertyChanged("KeyCode"); }
		}
		VirtualKeys keyCode = VirtualKeys.None;

		public bool Alt { 
			get { return this.alt; } 
			set { this.alt = value; OnPropertyChanged("Alt"); }
		}
		bool alt = false;

		public bool Shift { 
			get { return this.shift; } 
			set { this.shift = value; OnPropertyChanged("Shift"); }
		}
		bool shift = false;

		public bool Control { 
			get { return this.control; } 
			set { this.control = value; OnPropertyChanged("Control"); }
		}
		bool control = false;

		/// <summary>
		/// Combined from the three flags on each read, so it is never stored or serialized.
		/// </summary>
		[JsonIgnore]
		public ModifierKeys Modifiers {
			get {
				ModifierKeys modifiers = ModifierKeys.None;
				if (Alt) modifiers |= ModifierKeys.Alt;
				if (Control) modifiers |= ModifierKeys.Control;
				if (Shift) modifiers |= ModifierKeys.Shift;
				return modifiers;
			}
		}

		protected void OnPropertyChanged(string propertyName) {
			if (this.PropertyChanged!=null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// A match needs the hotkey enabled, the same key code, and each modifier's pressed state
		/// equal to its flag, in both directions. With Control set, Ctrl+K matches, but
		/// Ctrl+Shift+K fails because Shift is down while its flag is false.
		/// </summary>
		public bool TestKey(VirtualKeys keyCode) {
			if (!this.Enabled) return false;
			if (this.KeyCode!=keyCode) return false;
			return 
				LorroTra.X.Keyboard.IsShiftKeyDown==this.Shift &&
				LorroTra.X.Keyboard.IsAltKeyDown==this.Alt &&
				LorroTra.X.Keyboard.IsCtrlKeyDown==this.Control;
		}
	}
}
