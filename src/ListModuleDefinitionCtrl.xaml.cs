/*
 * Lets the user edit a module definition's list, which is a title plus an ordered collection of
 * items shown in a grid. InitializeControl clones the title and items from a definition into the
 * control. The grid and buttons then add, edit, copy, delete and reorder that working copy, and
 * UpdateDefinition clones the results back. Adding and editing go through a modal
 * ModuleListItemDialog that receives CurrentModuleID. After each change the grid's ItemsSource is
 * cleared and reassigned so it re-reads the collection, and, except after a delete, the affected
 * item is reselected.
 */
namespace LorroTra
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    public partial class ListModuleDefinitionCtrl : UserControl
    {
        /// <summary>
        /// Working copy the grid binds to; it stays null until InitializeControl is given a
        /// non-null definition.
        /// </summary>
        private ModuleListItemCollection listItems = null;
        private string currentModuleID = null;

        public string CurrentModuleID
        {
            get
            {
                return currentModuleID;
            }
            set
            {
                currentModuleID = value;
            }
        }
        public ListModuleDefinitionCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Labels are filled before the null check, so they show even without a definition. Title
        /// and items are cloned through JSON, so grid edits leave the passed definition untouched
        /// until UpdateDefinition.
        /// </summary>
        public void InitializeControl(ModuleDefinition moduleDefinition)
        {
            InitializeStrings();

            if (moduleDefinition == null) return;

            btxtTitle.TextDictionary = X.Json.Clone<TextDictionary>(moduleDefinition.List.Title);
            listItems = X.Json.Clone<ModuleListItemCollection>(moduleDefinition.List.Items);
            dgItems.ItemsSource = listItems;
        }

        public void UpdateDefinition(ModuleDefinition moduleDefinition)
        {
            if (moduleDefinition == null) return;

            // Cloning again keeps later edits in this control from reaching the stored definition.
            moduleDefinition.List.Title = X.Json.Clone<TextDictionary>(btxtTitle.TextDictionary);
            moduleDefinition.List.Items = X.Json.Clone<ModuleListItemCollection>(listItems);
        }

        public void InitializeStrings()
        {
            tbTitle.Text = App.ConfigText("Title");
            tbListTitle.Text = App.ConfigText("ListTitle");
            tbListItems.Text = App.ConfigText("ListItems");
            llAddItem.Text = App.ConfigText("AddItem");
            dgcTitle.Header = App.ConfigText("Item");
        }

        private void EditSelectedItem()
        {
            if (dgItems.SelectedItem == null) return;
            ModuleListItem item = dgItems.SelectedItem as ModuleListItem;
            if (item == null) return;

            // The dialog writes into the item only when confirmed. The grid is detached first and
            // reattached afterward so the changed row is redrawn.
            ModuleListItemDialog oDialog = new ModuleListItemDialog(item, App.MainWindow, CurrentModuleID);
            if (oDialog.ShowDialog() == true)
            {
                dgItems.ItemsSource = null;
                oDialog.UpdateListItem(item);
                dgItems.ItemsSource = listItems;
                dgItems.SelectedItem = item;
            }
        }
        private void llAddItem_LinkClicked(object sender, RoutedEventArgs e)
        {
            // The new item joins the list only if the dialog is confirmed; cancelling discards it.
            ModuleListItem item = new ModuleListItem();

            ModuleListItemDialog oDialog = new ModuleListItemDialog(item, App.MainWindow, CurrentModuleID);
            if (oDialog.ShowDialog() == true)
            {
                dgItems.ItemsSource = null;
                oDialog.UpdateListItem(item);
                listItems.Add(item);
                dgItems.ItemsSource = listItems;
                dgItems.SelectedItem = item;
            }
        }
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            EditSelectedItem();
        }
        private void dgItems_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EditSelectedItem();
        }
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null) return;
            ModuleListItem item = dgItems.SelectedItem as ModuleListItem;
            if (item == null) return;

            if (MessageBox.Show(App.ConfigText("DeleteItem"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

            dgItems.ItemsSource = null;
            listItems.Remove(item);
            dgItems.ItemsSource = listItems;
        }
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null) return;
            ModuleListItem item = dgItems.SelectedItem as ModuleListItem;
            if (item == null) return;

            // The JSON clone is an independent copy, appended at the end of the list and then
            // selected.
            ModuleListItem itemNew = X.Json.Clone<ModuleListItem>(item);
            listItems.Add(itemNew);

            dgItems.ItemsSource = null;
            dgItems.ItemsSource = listItems;
            dgItems.SelectedItem = itemNew;
        }

        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null || dgItems.SelectedIndex == 0) return;
            ModuleListItem item = dgItems.SelectedItem as ModuleListItem;
            if (item == null) return;

            // The index is read before detaching, since clearing ItemsSource drops the selection.
            // With the item at index 3, it is removed and reinserted at 2; the index-0 guard above
            // keeps Insert from getting -1.
            int intIndex = dgItems.SelectedIndex;
            dgItems.ItemsSource = null;
            listItems.Remove(item);
            listItems.Insert(intIndex - 1, item);
            dgItems.ItemsSource = listItems;
            dgItems.SelectedItem = item;
        }
        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null || dgItems.SelectedIndex == dgItems.Items.Count - 1) return;
            ModuleListItem item = dgItems.SelectedItem as ModuleListItem;
            if (item == null) return;

            // Removing first shifts later items down, so inserting at the old index plus one
            // places the item just past its former next neighbour: in a, b, c, d, moving c from 2
            // gives a, b, d, c. The guard above stops at the last row.
            int intIndex = dgItems.SelectedIndex;
            dgItems.ItemsSource = null;
            listItems.Remove(item);
            listItems.Insert(intIndex + 1, item);
            dgItems.ItemsSource = listItems;
            dgItems.SelectedItem = item;
        }
    }   
}
