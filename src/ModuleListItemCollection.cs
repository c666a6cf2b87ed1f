/*
 * An observable collection of ModuleListItem that re-raises each item's PropertyChanged as its own
 * ModuleListItemChangedEvent, passing itself and the changed item. The insert, set, remove and
 * clear overrides add and drop the item handlers. Read and ToList pass every item through
 * X.Json.Clone on the way in and out.
 */
namespace LorroTra
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    public class ModuleListItemCollection : ObservableCollection<ModuleListItem>
    {
        public event ModuleListItemChangedDelegate ModuleListItemChangedEvent;

        public ModuleListItemCollection()
        {
            this.ModuleListItemChangedEvent = null;
        }

        /// <summary>
        /// Subscribing here and unsubscribing in RemoveItem, SetItem and ClearItems keeps exactly one handler per item
        /// while it is in the collection.
        /// </summary>
        protected override void InsertItem(int index, ModuleListItem item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += new PropertyChangedEventHandler(this.ItemPropertyChanged);
        }

        protected override void RemoveItem(int index)
        {
            // The handler is detached before the base removal, while this[index] still refers to
            // the item being removed.
            this[index].PropertyChanged -= new PropertyChangedEventHandler(this.ItemPropertyChanged);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, ModuleListItem item)
        {
            // The outgoing item loses the handler and the incoming one gains it, so a replacement
            // does not leave the old item reporting changes.
            this[index].PropertyChanged -= new PropertyChangedEventHandler(this.ItemPropertyChanged);
            base.SetItem(index, item);
            item.PropertyChanged += new PropertyChangedEventHandler(this.ItemPropertyChanged);
        }

        protected override void ClearItems()
        {
            // Handlers are detached before base.ClearItems drops the items, because the items can
            // no longer be reached afterwards.
            foreach (ModuleListItem item in this)
            {
                item.PropertyChanged -= new PropertyChangedEventHandler(this.ItemPropertyChanged);
            }
            base.ClearItems();
        }

        /// <summary>
        /// Appends to the existing contents without clearing them first. A null list is ignored.
        /// Each Add goes through InsertItem, which attaches the handler.
        /// </summary>
        public void Read(List<ModuleListItem> list)
        {
            if (list != null)
            {
                foreach (ModuleListItem item1 in list)
                {
                    this.Add(X.Json.Clone<ModuleListItem>(item1));
                }
            }
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.ModuleListItemChangedEvent != null)
            {
                // The item argument is null if the sender is not a ModuleListItem.
                this.ModuleListItemChangedEvent(this, sender as ModuleListItem);
            }
        }

        public List<ModuleListItem> ToList()
        {
            List<ModuleListItem> list = new List<ModuleListItem>();
            foreach (ModuleListItem item in this)
            {
                list.Add(X.Json.Clone<ModuleListItem>(item));
            }
            return list;
        }
    }
}
