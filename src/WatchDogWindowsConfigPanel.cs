/*
 * Settings panel for the watchdog's window-blocking list, edited in a DataGrid bound to a
 * WinBlockingItemCollection. InitializeControls detaches the change handlers, clears the
 * collection, reloads it from App.Settings, then reattaches the handlers and rebinds the grid.
 * UpdateSettings copies the enable flag and a list of the items back. The Add and Delete links
 * change the collection and rebind the grid. SetButtonEnabled ties both links to the enable
 * checkbox and the current selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Documents;
using System.Collections.Specialized;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class WatchDogWindowsConfigPanel : ConfigPanel
    {
        /// <summary>
        /// Created once in the constructor and reused; InitializeControls clears and refills this
        /// same instance instead of replacing it.
        /// </summary>
        private WinBlockingItemCollection _items;

        static WatchDogWindowsConfigPanel()
        {
            LicenseManager.Validate(typeof(WatchDogWindowsConfigPanel));
        }

        public WatchDogWindowsConfigPanel()
        {
            // Created before InitializeComponent, so _items is non-null before any handler wired
            // in XAML can run.
            _items = new WinBlockingItemCollection();
            InitializeComponent();
        }

        public override void InitializeStrings()
        {
            base.InitializeStrings();
            tbTitle.Text = App.ConfigText("WB_Title");
            chbWinBlockingEnabled.Content = App.ConfigText("WB_Enabled");

            this.tbWinBlockingList.Text = App.ConfigText("WB_List");
            this.lnkAdd.Text = App.ConfigText("MenuItemAdd");
            this.lnkDel.Text = App.ConfigText("MenuItemRemove");

            colChecked.Header = App.ConfigText("WB_Checked");
            colClassName.Header = App.ConfigText("WB_ClassName");
            colWindowName.Header = App.ConfigText("WB_WindowName");
        }
        public override void InitializeControls()
        {
            base.InitializeControls();

            this.CanRaiseModifySettingsEvent = false;
            if (_items != null)
            {
                // Unsubscribing first keeps repeated InitializeControls calls from stacking
                // duplicate handlers, which would report one change several times; removing a
                // handler that was never added does nothing.
                _items.WinBlockingItemChangedEvent -= item_WinBlockingItemChangedEvent;
                _items.CollectionChanged -= _items_CollectionChanged;
                // Cleared while the handlers are detached, so emptying the list is not reported as
                // a settings change.
                this._items.Clear();

                this.dgItems.ItemsSource = null;
            }
            this.chbWinBlockingEnabled.IsChecked = App.Settings.WatchDog.WinBlockingManager.Enabled;
            // Read runs before the handlers are subscribed, so loading the stored windows does not
            // raise the modify event.
            _items.Read(App.Settings.WatchDog.WinBlockingManager.Windows);
            _items.WinBlockingItemChangedEvent += item_WinBlockingItemChangedEvent;
            _items.CollectionChanged += _items_CollectionChanged;

            // The grid is bound again only after the collection has been fully reloaded.
            this.dgItems.ItemsSource = _items;

            this.SetButtonEnabled();
            this.CanRaiseModifySettingsEvent = true;
        }
        public override void UpdateSettings()
        {
            base.UpdateSettings();
            App.Settings.WatchDog.WinBlockingManager.Enabled = this.chbWinBlockingEnabled.IsChecked.Value;
            // ToList takes a snapshot of the collection's current items as a new list for the
            // settings.
            App.Settings.WatchDog.WinBlockingManager.Windows = this._items.ToList();
        }

        private void OnChbWinBlocking_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
            this.SetButtonEnabled();
        }

        private void OnDgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetButtonEnabled();
        }
        void OnCellEditEnding(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.RaiseModifySettingsEvent();
        }

        void _items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
        }
        void item_WinBlockingItemChangedEvent(WinBlockingItemCollection sender, WinBlockingItem filter)
        {
            this.RaiseModifySettingsEvent();
        }
        
        private void lnkAdd_LinkClicked(object sender, RoutedEventArgs e)
        {
            this.dgItems.ItemsSource = null;
            WinBlockingItem newItem = new WinBlockingItem();
            this._items.Add(newItem);
            this.dgItems.ItemsSource = _items;
            this.dgItems.SelectedItem = newItem;
            // Scrolls to the new row at Columns[1], so the grid must have at least two columns.
            this.dgItems.ScrollIntoView(newItem, this.dgItems.Columns[1]);
            this.RaiseModifySettingsEvent();
        }
        private void lnkDel_LinkClicked(object sender, RoutedEventArgs e)
        {
            // With nothing selected there is nothing to delete, and no confirmation is shown.
            if (this.dgItems.SelectedItems.Count == 0)
            {
                return;
            }
            string msg = "";
            if (this.dgItems.SelectedItems.Count == 1) { msg = App.ConfigText("MessageDelete"); }
            else { msg = App.ConfigText("MessageDeleteMutil"); }
            // The default button is No, so pressing Enter cancels; any answer other than Yes
            // leaves the list unchanged.
            if (MessageBox.Show(msg, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }
            // The selection is copied into a list first, because removing items from the bound
            // collection changes SelectedItems while the loop runs.
            List<WinBlockingItem> selectedItems = this.dgItems.SelectedItems.Cast<WinBlockingItem>().ToList();
            for (int i = 0; i < selectedItems.Count; i++)
            {
                WinBlockingItem item = selectedItems[i];
                this._items.Remove(item);
            }
            // Unbinding and rebinding makes the grid rebuild its rows after the removals.
            this.dgItems.ItemsSource = null;
            this.dgItems.ItemsSource = this._items;
            this.RaiseModifySettingsEvent();
        }
        private void SetButtonEnabled()
        {
            // Delete needs blocking enabled and at least one selected row; Add needs only blocking
            // enabled. This runs after loading, on a checkbox click and on each selection change.
            this.lnkDel.IsEnabled = this.chbWinBlockingEnabled.IsChecked.Value && this.dgItems.SelectedItems.Count > 0;
            this.lnkAdd.IsEnabled = this.chbWinBlockingEnabled.IsChecked.Value;
        }
    }
}
