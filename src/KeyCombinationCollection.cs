using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LorroTra
{
    //===========================================
    public class KeyCombinationCollection : ObservableCollection<KeyCombination>
    {
        //---------------------------------
        public event KeyCombinationChangedDelegate KeyCombinationChangedEvent;
        //---------------------------------
        public void Read(List<KeyCombination> list)
        {
            if (list == null)
                return;

            foreach (KeyCombination kc in list)
                Add(new KeyCombination(kc));
        }
        //---------------------------------
        public List<KeyCombination> ToList()
        {
            List<KeyCombination> l = new List<KeyCombination>();
            foreach (KeyCombination kc in this)
                l.Add(new KeyCombination(kc));
            return l;
        }
        //---------------------------------
        protected override void InsertItem(int index, KeyCombination item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += keyCombination_PropertyChanged;
        }
        //---------------------------------
        protected override void RemoveItem(int index)
        {
            this[index].PropertyChanged -= keyCombination_PropertyChanged;
            base.RemoveItem(index);
        }
        //---------------------------------
        void keyCombination_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (KeyCombinationChangedEvent != null)
                KeyCombinationChangedEvent(this, sender as KeyCombination);
        }
        //---------------------------------
    }
    //===========================================
}
