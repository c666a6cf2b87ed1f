/*
 * Holds web filter items and raises WebFilterItemChangedEvent when a property of any contained
 * item changes. InsertItem subscribes to each added item's PropertyChanged and RemoveItem
 * unsubscribes, while Read and ToList move data to and from plain lists.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// Delegat události prvku
    /// </summary>
    public delegate void WebFilterItemChangedDelegate(WebFilterItemCollection sender, WebFilterItem webFilterItem);

    /// <summary>
    /// Kolekce prvků webového filtru
    /// </summary>
    public class WebFilterItemCollection : ObservableCollection<WebFilterItem>
    {
        #region Události
        
        /// <summary>Prvek byl změněn</summary>
        public event WebFilterItemChangedDelegate WebFilterItemChangedEvent;
        #endregion

        #region Přístupné metody

        /// <summary>
        /// Načtení kolekce prvků z listu
        /// </summary>
        /// <param name="list">Seznam prvků</param>
        public void Read(List<WebFilterItem> list)
        {
            if (list != null)
            {
                // A null list adds nothing; each entry is added as a new WebFilterItem built from
                // the source, so collection and list hold different instances, as ToList also does
                // in reverse.
                foreach (WebFilterItem webFilterItem in list) Add(new WebFilterItem(webFilterItem));
            }
        }

        /// <summary>
        /// Převod do seznamu
        /// </summary>
        /// <returns>Seznam prvků</returns>
        public List<WebFilterItem> ToList()
        {
            List<WebFilterItem> list = new List<WebFilterItem>();
            foreach (WebFilterItem webFilterItem in this) list.Add(new WebFilterItem(webFilterItem));
            return list;
        }
        #endregion

        #region Obsluha událostí

        protected override void InsertItem(int index, WebFilterItem item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += new PropertyChangedEventHandler(EventHandler);
        }

        protected override void RemoveItem(int index)
        {
            // Unsubscribing with a fresh delegate works because delegates for the same method and
            // target compare equal; it runs before base removal while this[index] still refers to
            // the item.
            this[index].PropertyChanged -= new PropertyChangedEventHandler(EventHandler);
            base.RemoveItem(index);
        }

        void EventHandler(object sender, PropertyChangedEventArgs e)
        {
            // The sender is forwarded as the changed item; nothing is raised without subscribers.
            if (WebFilterItemChangedEvent != null) WebFilterItemChangedEvent(this, sender as WebFilterItem);
        }
        #endregion
    }
}
