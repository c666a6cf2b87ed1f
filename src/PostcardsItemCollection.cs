/*
 * Keeps an observable list of PostcardsItem objects and turns a property change on any item it
 * holds into a PostcardsItemChangedEvent raised by the collection. Read and ToList pass items in
 * and out through X.Json.Clone, so the collection holds different instances from the lists handed
 * to it or returned by it. The InsertItem, RemoveItem and SetItem overrides keep each item's
 * PropertyChanged subscription in step with membership.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LorroTra
{
    /// <summary>
    /// Collection of postcards configurations
    /// </summary>
    public class PostcardsItemCollection : ObservableCollection<PostcardsItem>
    {
        /// <summary>
        /// Raised with this collection as sender and the changed item; the item argument is null if
        /// the sender is not a PostcardsItem.
        /// </summary>
        public event PostcardsItemChangedDelegate PostcardsItemChangedEvent;

        /// <summary>
        /// Read the list.
        /// </summary>
        public void Read(List<PostcardsItem> list)
        {
            if (list == null) return;
            foreach(PostcardsItem item in list) this.Add(X.Json.Clone<PostcardsItem>(item));
        }
        /// <summary>
        /// Convert the collection to a list.
        /// </summary>
        public List<PostcardsItem> ToList()
        {
            List<PostcardsItem> list = new List<PostcardsItem>();
            foreach (PostcardsItem item in this) list.Add(X.Json.Clone<PostcardsItem>(item));
            return list;
        }
        protected override void InsertItem(int index, PostcardsItem item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += OnPostcardsItemChanged;
        }
        protected override void RemoveItem(int index)
        {
            this[index].PropertyChanged -= OnPostcardsItemChanged;
            base.RemoveItem(index);            
        }        
        protected override void SetItem(int index, PostcardsItem item)
        {
            // The outgoing item is unsubscribed before it is replaced so that it stops raising
            // events for this collection.
            this[index].PropertyChanged -= OnPostcardsItemChanged;
            base.SetItem(index, item);
            item.PropertyChanged += OnPostcardsItemChanged;
        }
        /// <summary>
        /// Called when an item is changed.
        /// </summary>
        void OnPostcardsItemChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (PostcardsItemChangedEvent != null) PostcardsItemChangedEvent(this, sender as PostcardsItem);
        }
    }
}
