using System.ComponentModel;
#if TRIAL
#endif

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class LanKiosk: INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;
		
		private string id;
		private bool enabled;
		private string name;
		private string path;
		private string description;

		static LanKiosk() {
			LicenseManager.Validate(typeof(LanKiosk));
		}

		public string ID {
			get {  return id; }
			set {
				id = value;
				OnPropertyChanged("ID");
			}
		}

		public bool Enabled {
			get { return enabled; }
			set {
				enabled = value;
				OnPropertyChanged("Enabled");
			}
		}
		
		public string Name {
			get { return name; }
			set {
				name = value;
				OnPropertyChanged("Name");
			}
		}
		
		public string Path {
			get { return path; }
			set {
				path = value;
				OnPropertyChanged("Path");
			}
		}

		public string Description {
			get {  return description; }
			set {
				description = value;
				OnPropertyChanged("Description");
			}
		}
		
		protected void OnPropertyChanged(string propertyName) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		
		public override string ToString() {
			return Name;
		}
		
		public LanKiosk() {
#if TRIAL 
			LicFile.Verify(); 
#endif
			PropertyChanged = null;
			id = "";
			enabled = true;
			name = "";
			path = "";
			description = "";
		}
	}
}
