/*
 * Keeps an observable list of WinBlockingItem objects and reports changes inside a held item
 * through WinBlockingItemChangedEvent. Read and ToList convert to and from a plain list by
 * building a new item from each source item, so the two lists hold different instances. The
 * insert, remove and clear overrides attach the item handler on insertion and detach it on removal
 * and clearing.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace LorroTra
{
	/// <summary>
	/// Represents a collection of WinBlockingItem.
	/// </summary>
	public class WinBlockingItemCollection : System.Collections.ObjectModel.ObservableCollection<WinBlockingItem>
	{
#region Methods

		/// <summary>
		/// Reads the values from a list.
		/// </summary>
		/// <param name="list">The list.</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Read(List<WinBlockingItem> list)
		{
			// A null list is ignored; existing items stay and the new ones are appended, not
			// substituted.
			if (list != null)
			{
				foreach (WinBlockingItem item in list)
					Add(new WinBlockingItem(item));
			}
		}

		/// <summary>
		/// Converts the collection to a list.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<WinBlockingItem> ToList()
		{
			List<WinBlockingItem> list = new List<WinBlockingItem>();
			foreach (WinBlockingItem item in this)
			{
				list.Add(new WinBlockingItem(item));
			}
			return list;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void InsertItem(int index, WinBlockingItem item)
		{
			base.InsertItem(index, item);
			item.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void RemoveItem(int index)
		{
			// Detach before the base removal, while this[index] still refers to the outgoing item;
			// a new delegate instance still unsubscribes because delegates compare equal by target
			// and method.
			this[index].PropertyChanged -= new PropertyChangedEventHandler(OnItemPropertyChanged);
			base.RemoveItem(index);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void ClearItems()
		{
			foreach (WinBlockingItem item in this)
				item.PropertyChanged -= new PropertyChangedEventHandler(OnItemPropertyChanged);
			base.ClearItems();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The collection is passed as sender and the changed item follows; the property name
			// in e is dropped.
			if (WinBlockingItemChangedEvent != null)
				WinBlockingItemChangedEvent(this, sender as WinBlockingItem);
		}
		#endregion // Methods

#region Fields

		public event WinBlockingItemChangedDelegate WinBlockingItemChangedEvent;
#endregion // Fields
	}
}
