namespace LorroTra {
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;

	/// <summary>************************************************************** 
	/// Aplicaciones del Internet Explorer
	/// ***************************************************************</summary>
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class WebExplorerApplicationsCollection : ObservableCollection<WebExplorerApplication> {
		/// <summary>************************************************************** 
		/// Variable utilizada para mantener la información que se envía 
		/// al receptor del evento de modificación
		/// ***************************************************************</summary>
		public event WebExplorerApplicationChangedDelegate WebExplorerApplicationChangedEvent;

		/// <summary>
		/// Lee una copia de la colección.
		/// </summary>
		/// <param name="list">Colección</param>
		public void Read(List<WebExplorerApplication> list) {
			// A null list adds nothing; each element is cloned, so later edits to the source list
			// do not reach this collection.
			if (list != null) {
				foreach (var obj in list) Add(X.Json.Clone(obj));
			}
		}

		/// <summary>
		/// Convierte la colección en una matriz.
		/// </summary>
		public List<WebExplorerApplication> ToList() {
			var list = new List<WebExplorerApplication>();
			// Returns clones, so callers can change the returned list without touching the
			// observed items.
			foreach (var obj in this) list.Add(X.Json.Clone(obj));
			return list;
		}

		/// <summary>
		/// Items subscribe on insert and unsubscribe on removal, so removed items stop raising the
		/// change event.
		/// </summary>
		protected override void InsertItem(int index, WebExplorerApplication item) {
			base.InsertItem(index, item);
			item.PropertyChanged += Item_PropertyChanged;
		}

		protected override void RemoveItem(int index) {
			// The handler is detached before the base removal, while this[index] still points at
			// the leaving item.
			this[index].PropertyChanged -= Item_PropertyChanged;
			base.RemoveItem(index);
		}

		/// <summary>
		/// Any property change on any item is forwarded with the collection as sender and the item
		/// as argument.
		/// </summary>
		private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (WebExplorerApplicationChangedEvent != null) WebExplorerApplicationChangedEvent(this, sender as WebExplorerApplication);
		}
	}
}
