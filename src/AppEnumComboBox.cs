/*
 * A combo box that lists the values of an enum type T and keeps the bindable SelectedEnumValue
 * property in step with the selected item in both directions. The handleSelection flag breaks the
 * loop between the two. When the property changes, SelectEnumValueItem moves the selection with
 * the flag off. When the user selects an item, OnSelectionChanged writes the property only while
 * the flag is on. While loaded, the control listens for app language changes and re-adds its items
 * so their ToString texts are produced again. Add and Remove extend or trim the list by value.
 */
namespace LorroTra
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    public class AppEnumComboBox<T> : ComboBox where T: IComparable
    {
        /// <summary>
        /// When false, selection changes made by code are not written back to SelectedEnumValue.
        /// </summary>
        private bool handleSelection;
        public static readonly DependencyProperty SelectedEnumValueProperty;

        static AppEnumComboBox()
        {
            FrameworkPropertyMetadataOptions flags2 = FrameworkPropertyMetadataOptions.AffectsArrange;
            // The default value is the first element of GetEnumValues, which is also the first
            // item FillItems adds. T must be an enum, because GetEnumValues throws for other types
            // when this static constructor runs.
            AppEnumComboBox<T>.SelectedEnumValueProperty = DependencyProperty.Register(Protection.StringTable.Get(20124), typeof(T), typeof(AppEnumComboBox<T>), new FrameworkPropertyMetadata(typeof(T).GetEnumValues().GetValue(0), flags2, new PropertyChangedCallback(AppEnumComboBox<T>.SelectedEnumValueChanged)));
        }

        public AppEnumComboBox()
        {
            this.handleSelection = true;
            this.handleSelection = false;
            // The flag is off here, so selecting index 0 does not write the property. The
            // property's default already equals that first item's value.
            this.FillItems();
            if (this.Items.Count > 0)
            {
                this.SelectedIndex = 0;
            }
            this.Loaded += new RoutedEventHandler(this.AppEnumComboBox_Loaded);
            this.Unloaded += new RoutedEventHandler(this.AppEnumComboBox_Unloaded);
            this.handleSelection = true;
        }

        private void AppEnumComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps a single subscription even if Loaded fires twice
            // without an Unloaded in between.
            App.AppLangChanged -= new LanguageChangedDelegate(this.App_AppLangChanged);
            App.AppLangChanged += new LanguageChangedDelegate(this.App_AppLangChanged);
            // Re-read the item texts in case the language changed while unloaded.
            this.App_AppLangChanged(default(Lang));
        }

        private void AppEnumComboBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // The event is on the static App type, so unsubscribing stops it from keeping a
            // reference to an unloaded control.
            App.AppLangChanged -= new LanguageChangedDelegate(this.App_AppLangChanged);
        }

        private void SelectEnumValueItem()
        {
            this.handleSelection = false;
            // Clearing the selection first leaves nothing selected when no item matches. With the
            // flag off, that -1 does not reset the property to the first enum value.
            this.SelectedIndex = -1;
            foreach (AppEnumComboBoxItem<T> item2 in this.Items)
            {
                if (object.Equals(this.SelectedEnumValue, item2.Value))
                {
                    this.SelectedItem = item2;
                    break;
                }
            }
            this.handleSelection = true;
        }

        private void App_AppLangChanged(Lang lang)
        {
            if (this.Items.Count != 0)
            {
                // The value is saved first because Items.Clear deselects while the flag is on.
                // OnSelectionChanged then resets the property to the first enum value, and the
                // saved value restores it.
                T selectedEnumValue = this.SelectedEnumValue;
                List<AppEnumComboBoxItem<T>> list = new List<AppEnumComboBoxItem<T>>();
                for (int i = 0; i < this.Items.Count; i++)
                {
                    list.Add(this.Items[i] as AppEnumComboBoxItem<T>);
                }
                // Removing and re-adding the same item objects makes the control regenerate their
                // display texts, which now use the new language.
                this.Items.Clear();
                foreach (AppEnumComboBoxItem<T> item1 in list)
                {
                    this.Items.Add(item1);
                }
                // This sets the property back to the value it already had. It may raise no change
                // callback, so the item is reselected explicitly.
                this.SelectedEnumValue = selectedEnumValue;
                this.SelectEnumValueItem();
            }
        }

        public T SelectedEnumValue
        {
            get
            {
                return (T) base.GetValue(AppEnumComboBox<T>.SelectedEnumValueProperty);
            }
            set
            {
                base.SetValue(AppEnumComboBox<T>.SelectedEnumValueProperty, value);
            }
        }

        private static void SelectedEnumValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ((AppEnumComboBox<T>) obj).SelectEnumValueItem();
        }

        private void FillItems()
        {
            if (typeof(T).IsEnum)
            {
                foreach (T current in typeof(T).GetEnumValues())
                {
                    this.Items.Add(new AppEnumComboBoxItem<T> { Value = current });
                }
            }
        }

        /// <summary>
        /// Duplicates are ignored by comparing Value with object.Equals. New values are appended at
        /// the end, not in enum order.
        /// </summary>
        public void Add(T value)
        {
            bool flag = false;
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (object.Equals(value, (this.Items[i] as AppEnumComboBoxItem<T>).Value))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                this.Items.Add(new AppEnumComboBoxItem<T> { Value = value });
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (this.handleSelection)
            {
                // The index is -1 after a clear or when the value is not in the list. The property
                // then falls back to the first enum value, even if Remove has taken that value out
                // of the list.
                if (this.SelectedIndex == -1)
                {
                    this.SelectedEnumValue = (T) typeof(T).GetEnumValues().GetValue(0);
                }
                else
                {
                    this.SelectedEnumValue = (this.SelectedItem as AppEnumComboBoxItem<T>).Value;
                }
            }
        }

        /// <summary>
        /// Only the first matching item is removed. If it was selected, the selection becomes -1
        /// and the property falls back as in OnSelectionChanged.
        /// </summary>
        public void Remove(T value)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (object.Equals(value, (this.Items[i] as AppEnumComboBoxItem<T>).Value))
                {
                    this.Items.RemoveAt(i);
                    break;
                }
            }
        }
    }
}
