using System.Collections.ObjectModel;
using System.ComponentModel;
#if TRIAL
#endif

namespace LorroTra {
	public delegate void LanKioskCollectionChangedDelegate(object sender, LanKiosk lanKiosk);

	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class LanKioskCollection : ObservableCollection<LanKiosk> {
		public event LanKioskCollectionChangedDelegate LanKioskCollectionChangedEvent;

		static LanKioskCollection() {
			LicenseManager.Validate(typeof(LanKioskCollection));
		}

		protected override void InsertItem(int index, LanKiosk item) {
			base.InsertItem(index, item);
			item.PropertyChanged += OnLanKioskCollectionChanged;
		}

		protected override void RemoveItem(int index) {
			this[index].PropertyChanged -= OnLanKioskCollectionChanged;
			base.RemoveItem(index);
		}

		private void OnLanKioskCollectionChanged(object sender, PropertyChangedEventArgs e) {
			if(LanKioskCollectionChangedEvent != null)
				LanKioskCollectionChangedEvent(this, sender as LanKiosk);
		}
		
		public LanKioskCollection() {
#if TRIAL 
			LicFile.Verify(); 
#endif
			LanKioskCollectionChangedEvent = null;
		}
	}
}
