/*
 * An observable list of PlayerSettings that relays each item's PropertyChanged as
 * PlayerSettingsChangedEvent, with the collection as sender and the changed item as argument. Read
 * and ToList pass every item through X.Json.Clone, so items go in and come out through that call
 * rather than being shared directly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LorroTra {
    public class PlayerSettingsCollection : ObservableCollection<PlayerSettings> {
        public event PlayerSettingsChangedDelegate PlayerSettingsChangedEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Read(List<PlayerSettings> list) {
            if (list != null) {
                foreach (var item in list)
                    this.Add(X.Json.Clone<PlayerSettings>(item));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<PlayerSettings> ToList() {
            var list = new List<PlayerSettings>();
            foreach (var item in this) {
                list.Add(X.Json.Clone<PlayerSettings>(item));
            }
            return list;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InsertItem(int index, PlayerSettings item) {
            // Every item added through Add or Insert gets the handler that forwards its changes.
            base.InsertItem(index, item);
            item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void RemoveItem(int index) {
            // The handler is detached before the base removal, while this[index] still refers to
            // the item; a newly built delegate still detaches because delegates compare by target
            // and method.
            this[index].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
            base.RemoveItem(index);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // A sender that is not a PlayerSettings reaches listeners as null.
            if (PlayerSettingsChangedEvent != null) PlayerSettingsChangedEvent(this, sender as PlayerSettings);
        }

    }
}
