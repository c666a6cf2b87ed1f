/*
 * Keeps an observable list of info bar items and forwards any property change on a contained item
 * as InfoBarItemChangedEvent, with the collection as sender and the changed item as argument.
 * Items are subscribed to on insertion and unsubscribed on removal. Read and ToList pass each item
 * through Json.Clone on the way in and out.
 */
using System.ComponentModel;
using System.Collections.Generic;
using LorroTra.X;
using System.Collections.ObjectModel;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class InfoBarItemCollection : ObservableCollection<InfoBarItem>
	{
		static InfoBarItemCollection()
		{
			LicenseManager.Validate(typeof(InfoBarItemCollection));
		}

		public event InfoBarItemChangedDelegate InfoBarItemChangedEvent;

		public void Read(List<InfoBarItem> list)
		{
			if(list != null)
				foreach(InfoBarItem item in list) this.Add(Json.Clone<InfoBarItem>(item));
		}

		public List<InfoBarItem> ToList()
		{
			List<InfoBarItem> list = new List<InfoBarItem>();
			foreach(InfoBarItem item in this) list.Add(Json.Clone<InfoBarItem>(item));
			return list;
		}

		protected override void InsertItem(int index, InfoBarItem item)
		{
			base.InsertItem(index, item);
			item.PropertyChanged += new PropertyChangedEventHandler(OnInfoBarItemChanged);
		}

		protected override void RemoveItem(int index)
		{
			// Unsubscribing must come before base.RemoveItem, because this[index] no longer refers
			// to the removed item afterwards. A new delegate instance can be removed here because
			// delegates compare equal when they share target and method.
			this[index].PropertyChanged -= new PropertyChangedEventHandler(OnInfoBarItemChanged);
			base.RemoveItem(index);
		}

		void OnInfoBarItemChanged(object sender, PropertyChangedEventArgs e)
		{
			// The sender is cast with "as", so a sender that isn't an InfoBarItem arrives as null.
			if(InfoBarItemChangedEvent != null) InfoBarItemChangedEvent(this, sender as InfoBarItem);
		}
	}
}
