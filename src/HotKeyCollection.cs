using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// The hot keys edited in AppHotKeysConfigPanel; forwards each key's property changes as
    /// HotKeyCollectionChangedEvent.
    /// </summary>
    public class HotKeyCollection : ObservableCollection<HotKey>
    {
        public event HotKeyCollectionChangedDelegate HotKeyCollectionChangedEvent;

        protected override void InsertItem(int index, HotKey item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += hotKey_PropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            this[index].PropertyChanged -= hotKey_PropertyChanged;
            base.RemoveItem(index);
        }

        void hotKey_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (HotKeyCollectionChangedEvent != null)
                HotKeyCollectionChangedEvent(this, sender as HotKey);
        }
    }
}
