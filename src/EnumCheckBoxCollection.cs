/*
 * Holds the check-box items for one enum type and lets callers set or read the checked state of a
 * given enum value. Items are matched to the value by comparing their ToString() text.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Serialization;
using System.Windows.Controls.Primitives;

namespace LorroTra
{
    /// <summary>
    /// Kolekce položek EnumCheckBoxItem pro enumerátor T.
    /// </summary>
    public class EnumCheckBoxCollection<T> : ObservableCollection<EnumCheckBoxItem<T>>
    {
        public void SetEnumChecked(T enumValue, bool isChecked)
        {
            foreach (EnumCheckBoxItem<T> item in this)
            {
                // Every matching item is updated, not just the first, and a value with no item is
                // ignored. GetEnumChecked returns the first match's state, or false when nothing
                // matches.
                if (item.Value.ToString() == enumValue.ToString())
                    item.IsChecked = isChecked;
            }
        }

        public bool GetEnumChecked(T enumValue)
        {
            foreach (EnumCheckBoxItem<T> item in this)
            {
                if (item.Value.ToString() == enumValue.ToString())
                    return item.IsChecked;
            }
            return false;
        }
    }
}
