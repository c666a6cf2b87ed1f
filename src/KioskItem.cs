using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
	/// <summary>
	/// Status record for one managed kiosk, built for data binding: every property setter raises
	/// PropertyChanged, even when the new value equals the old one.
	/// </summary>
	public class KioskItem : INotifyPropertyChanged
	{
		private int id;

		private string name;

		private bool isSelected;

		private string status;

		private string messageID;

		private DateTime startDate;

		private bool isWaiting;

		private PropertyChangedEventHandler propertyChanged;

		public int ID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return id;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				id = value;
				// The property name passed here comes from a string lookup, so renaming a property
				// does not update the notification and bindings would silently stop refreshing.
				OnPropertyChanged(Protection.StringTable.Get(13496));
			}
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				name = value;
				OnPropertyChanged(Protection.StringTable.Get(1100));
			}
		}

		public bool IsSelected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isSelected;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isSelected = value;
				OnPropertyChanged(Protection.StringTable.Get(132798));
			}
		}

		public string Status
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return status;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				status = value;
				OnPropertyChanged(Protection.StringTable.Get(132822));
			}
		}

		public string MessageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return messageID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				messageID = value;
				OnPropertyChanged(Protection.StringTable.Get(132838));
			}
		}

		public DateTime StartDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return startDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				startDate = value;
				OnPropertyChanged(Protection.StringTable.Get(25952));
			}
		}

		public bool IsWaiting
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isWaiting;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isWaiting = value;
				OnPropertyChanged(Protection.StringTable.Get(132860));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
                // Lock-free subscribe: retries until no other thread has replaced the handler list
                // between the read and the swap, so concurrent adds are never lost.
                PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, propertyChangedEventHandler2);
                }
                while (propertyChangedEventHandler != propertyChangedEventHandler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
                // Same compare-and-swap loop as add; removing a handler that was never added
                // leaves the list unchanged.
                PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, propertyChangedEventHandler2);
                }
                while (propertyChangedEventHandler != propertyChangedEventHandler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPropertyChanged(string propertyName = "")
		{
			// Reads the field twice, so a handler removed on another thread between the check and
			// the call can leave it null at the call.
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KioskItem()
		{
			id = 0;
			name = null;
			isSelected = false;
			status = null;
			messageID = null;
			// A new item starts as waiting, not idle, until a status arrives.
			isWaiting = true;
		}
	}
}
