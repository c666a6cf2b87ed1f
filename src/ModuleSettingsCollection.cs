using System.Xml.Serialization;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

namespace LorroTra {
    using System.Collections.Generic;

    /// <summary>
    /// Observable collection of customized Module settings
    /// </summary>
    public class ModuleSettingsCollection : ObservableCollection<ModuleSettings>
    {

        /// <summary>
        /// Raised with the collection itself and the item whose property changed, so a change to
        /// one item's property counts as a change to the whole collection.
        /// </summary>
        public event ModuleSettingsCollectionChangedDelegate ModuleSettingsCollectionChangedEvent;

        /// <summary>
        /// Read settings from another collection.
        /// </summary>
        /// <param name="list">Another collection.</param>
        public void Read(List<ModuleSettings> list)
        {
            // A null list adds nothing. Items are appended to what is already there, not replacing
            // it, and each is added as a JSON clone, so later edits do not reach the source list.
            if (list != null)
                foreach (var ms in list)
                    this.Add(LorroTra.X.Json.Clone<ModuleSettings>(ms));
        }

        /// <summary>
        /// Copy all items in the collection to a List.
        /// </summary>
        /// <returns>A list containing copies of all items in the collection.</returns>
        public List<ModuleSettings> ToList()
        {
            var res = new List<ModuleSettings>();
            // Each item is cloned, so changing the returned list or its items leaves this
            // collection untouched.
            foreach (ModuleSettings ms in this)
                res.Add(LorroTra.X.Json.Clone<ModuleSettings>(ms));

            return res;
        }

        protected override void InsertItem(int index, ModuleSettings item)
        {
          base.InsertItem(index, item);
          // Every item added through Add, Insert or the indexer setter passes through here, so
          // every item held gets this handler.
          item.PropertyChanged += OnPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
          // Unhooks before removal so a removed item no longer raises the collection event and is
          // not kept alive by it. Clear does not pass through RemoveItem, so items removed by
          // Clear stay hooked.
          this[index].PropertyChanged -= OnPropertyChanged;
          base.RemoveItem(index);
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
          if (ModuleSettingsCollectionChangedEvent != null) ModuleSettingsCollectionChangedEvent(this, sender as ModuleSettings);
        }
    }
}
