using System.Collections.Generic;
using System.ComponentModel;

namespace LorroTra
{

	/// <summary>
	/// Represents a collection of disks (DriveInfoEx objects).
	/// </summary>
	public class DriveInfoExCollection : System.Collections.ObjectModel.ObservableCollection<DriveInfoEx>
	{
#region Methods

		/// <summary>
		/// Reads the values from a list.
		/// </summary>
		/// <param name="list">The list.</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Read(List<DriveInfoEx> list)
		{
			if (list != null)
			{
				// Each item is added as a JSON clone, so the collection never shares instances
				// with the caller's list; a null list leaves the collection unchanged.
				foreach (DriveInfoEx item in list)
					Add(X.Json.Clone<DriveInfoEx>(item));
			}
		}

		/// <summary>
		/// Converts the collection to a list.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<DriveInfoEx> ToList()
		{
			List<DriveInfoEx> list = new List<DriveInfoEx>();
			foreach (DriveInfoEx item in this)
			{
				// Returns clones, so edits to the returned list do not reach the items in the
				// collection.
				list.Add(X.Json.Clone<DriveInfoEx>(item));
			}
			return list;
		}

		/// <summary>
		/// Inserts an item into the collection at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void InsertItem(int index, DriveInfoEx item)
		{
			base.InsertItem(index, item);
			// Subscribes after the base insert, so the item's own changes are forwarded as
			// DriveInfoExChangedEvent. Adding the same instance twice subscribes it twice.
			item.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
		}

		/// <summary>
		/// Removes the item at the specified index of the collection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void RemoveItem(int index)
		{
			// Unsubscribes before the base removal while this[index] still refers to the item.
			// Removing a delegate built from the same method and target detaches the earlier
			// subscription.
			this[index].PropertyChanged -= new PropertyChangedEventHandler(OnItemPropertyChanged);
			base.RemoveItem(index);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Passes the collection as the sender and the changed item as the argument; the
			// argument is null if the sender is not a DriveInfoEx.
			if (DriveInfoExChangedEvent != null)
				DriveInfoExChangedEvent(this, sender as DriveInfoEx);
		}
		#endregion // Methods

#region Fields

		public event DriveInfoExChangedDelegate DriveInfoExChangedEvent;
#endregion // Fields
	}
}
