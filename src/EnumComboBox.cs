/*
 * Shows one item per value of enum T and keeps the selected item in step with the
 * SelectedEnumValue dependency property in both directions. A user pick writes SelectedEnumValue
 * in OnSelectionChanged, and a property change calls SyncItemBySelectedEnumValue to select the
 * matching item. The syncEvent flag is lowered around these code-driven selection changes so
 * neither direction sets off the other. On an App language change the items are re-added and the
 * selection is restored.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    public class EnumComboBox<T> : ComboBox where T : IComparable
    {
        /// <summary>
        /// While false, OnSelectionChanged leaves SelectedEnumValue alone. It is set false around
        /// each code-driven selection change.
        /// </summary>
        bool syncEvent = true;

        /// <summary>
        /// Defaults to the first value GetEnumValues returns, which matches item 0 after
        /// construction.
        /// </summary>
        public static readonly DependencyProperty SelectedEnumValueProperty =
            DependencyProperty.Register("SelectedEnumValue", typeof(T), typeof(EnumComboBox<T>),
            new FrameworkPropertyMetadata((T)typeof(T).GetEnumValues().GetValue(0),
                FrameworkPropertyMetadataOptions.AffectsArrange,
                new PropertyChangedCallback(OnSelectedEnumValueChanged)));

        public T SelectedEnumValue
        {
            get { return (T)GetValue(SelectedEnumValueProperty); }
            set { SetValue(SelectedEnumValueProperty, value); }
        }

        /// <summary>
        /// Item 0 is selected with syncEvent off, so SelectedEnumValue keeps its default, which is
        /// already that item's value.
        /// </summary>
        public EnumComboBox()
        {
            syncEvent = false;

            LoadComdBoxItems();

            if (Items.Count > 0)
                SelectedIndex = 0;

            App.ConfigLangChanged += new LanguageChangedDelegate(App_ConfigLangChanged);

            syncEvent = true;
        }

        private void LoadComdBoxItems()
        {
            if (typeof(T).IsEnum)
            {
                foreach (T value in typeof(T).GetEnumValues())
                {
                    Items.Add(new EnumComboBoxItem<T>() { Value = value });
                }
            }
        }

        /// <summary>
        /// Removes only the first matching item and does nothing if the value is absent.
        /// </summary>
        public void Remove(T value)
        {
            for(int i = 0; i < Items.Count; i++)
            {
                if(Equals(value, (Items[i] as EnumComboBoxItem<T>).Value))
                {
                    Items.RemoveAt(i);
                    return;
                }
            }
        }

        private void SyncItemBySelectedEnumValue()
        {
            syncEvent = false;

            // Clearing first means a value with no item leaves nothing selected instead of the old
            // item.
            SelectedIndex = -1;
            foreach (EnumComboBoxItem<T> item in Items)
            {
                if (Equals(SelectedEnumValue, item.Value))
                {
                    SelectedItem = item;
                    break;
                }                
            }

            syncEvent = true;
        }

        /// <summary>
        /// New values go to the end, not in enum order, and duplicates are ignored.
        /// </summary>
        public void Add(T value)
        {
            bool exists = false;
            for (int i = 0; i < Items.Count; i++)
            {
                if (Equals(value, (Items[i] as EnumComboBoxItem<T>).Value))
                {
                    exists = true;
                    break;
                }
            }            

            if (!exists)
                Items.Add(new EnumComboBoxItem<T>() { Value = value });
        }

        private static void OnSelectedEnumValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EnumComboBox<T>).SyncItemBySelectedEnumValue();
        }

        private void App_ConfigLangChanged(Lang value)
        {
            if (Items.Count == 0)
                return;

            T selectedEnumValue = SelectedEnumValue;
            List<EnumComboBoxItem<T>> items = new List<EnumComboBoxItem<T>>();
            for (int i = 0; i < Items.Count; i++)
                items.Add(Items[i] as EnumComboBoxItem<T>);

            // Clearing with syncEvent on resets SelectedEnumValue to the first enum value, so the
            // saved copy is needed.
            Items.Clear();
            foreach (EnumComboBoxItem<T> item in items)
                Items.Add(item);
            SelectedEnumValue = selectedEnumValue;
            // This call is needed when the saved value is the first one. Restoring it raises no
            // change callback, so the selection would stay at -1.
            SyncItemBySelectedEnumValue();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            if (!syncEvent)
                return;

            // An empty selection falls back to the first enum value.
            if (SelectedIndex == -1)
                SelectedEnumValue = (T)typeof(T).GetEnumValues().GetValue(0);
            else
                SelectedEnumValue = (SelectedItem as EnumComboBoxItem<T>).Value;
        }
    }
}
