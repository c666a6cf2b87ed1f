/*
 * Edits the info bar settings in a WPF panel. InitializeControls copies the App.Settings.InfoBar
 * values into the controls and builds the item collection that the grid shows. UpdateSettings
 * writes those values back. Each change handler calls RaiseModifySettingsEvent, and
 * SetButtonsState keeps the delete link and the background color picker in step with the
 * checkboxes and the grid selection. Grid actions change infoBarItems and then rebind the grid's
 * ItemsSource. InitializeControls must run before UpdateSettings or any grid handler, because
 * infoBarItems is null until then.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;

namespace LorroTra
{
    public partial class InfoBarConfigPanel : ConfigPanel
    {
        /// <summary>
        /// The collection the grid edits. It is filled from settings in InitializeControls and
        /// written back in UpdateSettings, and it stays null until InitializeControls runs.
        /// </summary>
        private InfoBarItemCollection infoBarItems = null;

        public InfoBarConfigPanel() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills every caption from App.ConfigText by key. Both color labels share the "Color" key,
        /// so a language change only needs this method to run again.
        /// </summary>
        public override void InitializeStrings()
        {
            base.InitializeStrings();

            tbTitle.Text = App.ConfigText("InfoBarSettings");
            chbEnabled.Content = App.ConfigText("Enabled");
            tbLocation.Text = App.ConfigText("LocationHeader");
            tbFontHeader.Text = App.ConfigText("Font");
            tbBackgroundHeader.Text = App.ConfigText("Background");
            tbFontName.Text = App.ConfigText("FontName");
            tbFontSize.Text = App.ConfigText("FontSize");
            tbFontColor.Text = App.ConfigText("Color");
            tbBackgroundColor.Text = App.ConfigText("Color");
            lnkAdd.Text = App.ConfigText("Add");
            lnkDel.Text = App.ConfigText("Del");
            dagText.Header = App.ConfigText("Text");
            dagEnabled.Header = App.ConfigText("Enabled");
            dagPlayWhenDisplayed.Header = App.ConfigText("PlayWhenDisplayed");
            dagDaysOfWeek.Header = App.ConfigText("DaysOfWeek");
            dagTimePeriods.Header = App.ConfigText("TimePeriods");
            dagTimeInTimePeriods.Header = App.ConfigText("TimeInTimePeriods");
            dagUnicodeSymbol.Header = App.ConfigText("UnicodeSymbol");
            tbHeight.Text = App.ConfigText("Height");
            tbInterval.Text = App.ConfigText("Interval");
            tbSpacing.Text = App.ConfigText("Spacing");
            tbLoopSpacing.Text = App.ConfigText("LoopSpacing");
            chbFontBold.Content = App.ConfigText("Bold");
            chbFontItalic.Content = App.ConfigText("Italic");
            chbFontUnderline.Content = App.ConfigText("Underline");
            tbMargins.Text = App.ConfigText("Margins");
            tihInformations.Header = App.ConfigText("Informations");
            tihSettings.Header = App.ConfigText("Settings");
            tbBorderHeader.Text = App.ConfigText("Border");
            tbBorderWidth.Text = App.ConfigText("BorderWidth");
            tbBorderColor.Text = App.ConfigText("BorderColor");
            chbUseSkinBackgroundColor.Content = App.ConfigText("UseSkinBackgroundColor");
        }

        public override void InitializeControls()
        {
            base.InitializeControls();
            // Assigning control values below can fire this panel's change handlers. The flag is
            // cleared for the whole load and set again only after SetButtonsState, at the end.
            CanRaiseModifySettingsEvent = false;

            chbEnabled.IsChecked = App.Settings.InfoBar.Enabled;
            cbLocation.SelectedEnumValue = App.Settings.InfoBar.Location;
            cbFontName.Value = App.Settings.InfoBar.FontName;
            numFontSize.Value = App.Settings.InfoBar.FontSize;
            pFontColor.SelectedColor = App.Settings.InfoBar.FontColor.WpfColor;
            pBackgroundColor.SelectedColor = App.Settings.InfoBar.BackgroundColor.WpfColor;
            // A fresh collection is built on every call. Its handlers are attached only after
            // Read, so filling it does not reach Items_CollectionChanged or
            // Items_InfoBarItemChangedEvent.
            infoBarItems = new InfoBarItemCollection();
            infoBarItems.Read(App.Settings.InfoBar.Items);
            infoBarItems.CollectionChanged += new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
            infoBarItems.InfoBarItemChangedEvent += new InfoBarItemChangedDelegate(Items_InfoBarItemChangedEvent);
            dgItems.ItemsSource = infoBarItems;
            
            numHeight.Value = App.Settings.InfoBar.Height;
            numInterval.Value = App.Settings.InfoBar.Interval;
            numSpacing.Value = App.Settings.InfoBar.Spacing;
            numLoopSpacing.Value = App.Settings.InfoBar.LoopSpacing;
            chbFontBold.IsChecked = App.Settings.InfoBar.FontBold;
            chbFontItalic.IsChecked = App.Settings.InfoBar.FontItalic;
            chbFontUnderline.IsChecked = App.Settings.InfoBar.FontUnderline;
            tcMargins.Value = App.Settings.InfoBar.Margins;
            thBorder.Value = App.Settings.InfoBar.BorderThickness;
            pBorderColor.SelectedColor = App.Settings.InfoBar.BorderColor.WpfColor;
            chbUseSkinBackgroundColor.IsChecked = App.Settings.InfoBar.UseSkinModuleBackgroundColor;

            // The checkbox values are set by this point, which SetButtonsState needs because it
            // reads them.
            SetButtonsState();

            CanRaiseModifySettingsEvent = true;
        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();
            // The bool casts assume each checkbox's IsChecked is true or false, never null; a null
            // would make the cast throw.
            App.Settings.InfoBar.Enabled = (bool)chbEnabled.IsChecked;
            App.Settings.InfoBar.Location = cbLocation.SelectedEnumValue;
            App.Settings.InfoBar.FontName = cbFontName.Value;
            // An empty numeric box gives null, and the ?? keeps the stored value. For example, a
            // cleared font size box leaves the previous size unchanged.
            App.Settings.InfoBar.FontSize = numFontSize.Value ?? App.Settings.InfoBar.FontSize;
            // SelectedColor.Value needs a color to be selected in the picker.
            App.Settings.InfoBar.FontColor.FromWpfColor(pFontColor.SelectedColor.Value);
            App.Settings.InfoBar.BackgroundColor.FromWpfColor(pBackgroundColor.SelectedColor.Value);
            // The stored item list is replaced as a whole from the grid's collection.
            App.Settings.InfoBar.Items = infoBarItems.ToList();
            App.Settings.InfoBar.Height = numHeight.Value ?? App.Settings.InfoBar.Height;
            App.Settings.InfoBar.Interval = numInterval.Value ?? App.Settings.InfoBar.Interval;
            App.Settings.InfoBar.Spacing = numSpacing.Value ?? App.Settings.InfoBar.Spacing;
            App.Settings.InfoBar.LoopSpacing = numLoopSpacing.Value ?? App.Settings.InfoBar.LoopSpacing;
            App.Settings.InfoBar.FontBold = (bool)chbFontBold.IsChecked;
            App.Settings.InfoBar.FontItalic = (bool)chbFontItalic.IsChecked;
            App.Settings.InfoBar.FontUnderline = (bool)chbFontUnderline.IsChecked;
            App.Settings.InfoBar.Margins = tcMargins.Value;
            App.Settings.InfoBar.BorderThickness = thBorder.Value;
            App.Settings.InfoBar.BorderColor.FromWpfColor(pBorderColor.SelectedColor.Value);
            App.Settings.InfoBar.UseSkinModuleBackgroundColor = (bool)chbUseSkinBackgroundColor.IsChecked;
        }

        private void SetButtonsState()
        {
            // Delete is enabled only while the info bar is enabled and at least one row is
            // selected.
            lnkDel.IsEnabled = ((bool)chbEnabled.IsChecked) && dgItems.SelectedItems.Count > 0;
            // The background color picker is disabled when the skin background color is used, or
            // when the info bar is off.
            pBackgroundColor.IsEnabled = ((bool)chbEnabled.IsChecked) && !(bool)chbUseSkinBackgroundColor.IsChecked;
        }

        /// <summary>
        /// Refreshes control states first, then reports the change.
        /// </summary>
        private void chbEnabled_Click(object sender, RoutedEventArgs e)
        {
            SetButtonsState();
            RaiseModifySettingsEvent();
        }

        private void cbLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void cbFontName_SelectionChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void num_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RaiseModifySettingsEvent();
        }

        private void pFontColor_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Adds a blank item with the grid detached, then rebinds, selects it and scrolls to it.
        /// ScrollIntoView uses Columns[1], so the grid needs at least two columns.
        /// </summary>
        private void lnkAdd_LinkClicked(object sender, RoutedEventArgs e)
        {
            dgItems.ItemsSource = null;
            InfoBarItem infoBarItem = new InfoBarItem();
            infoBarItems.Add(infoBarItem);
            dgItems.ItemsSource = infoBarItems;
            dgItems.SelectedItem = infoBarItem;
            dgItems.ScrollIntoView(infoBarItem, dgItems.Columns[1]);
            RaiseModifySettingsEvent();
            SetButtonsState();
        }

        private void lnkDel_LinkClicked(object sender, RoutedEventArgs e)
        {
            // Does nothing with no selection. The question text depends on whether one row or
            // several rows are selected.
            if (dgItems.SelectedItems.Count == 0) return;
            string s = "";
            if (dgItems.SelectedItems.Count == 1) s = App.ConfigText("QuestionDeleteThis");
            else s = App.ConfigText("QuestionDeleteSelected");
            // No is the default button, so pressing Enter keeps the items.
            if (System.Windows.MessageBox.Show(s, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                // Each pass removes the first selected item from the bound collection, which also
                // drops it from the grid's selection; the loop ends once the selection is empty.
                while (dgItems.SelectedItems.Count > 0)
                {
                    InfoBarItem item = (InfoBarItem)dgItems.SelectedItems[0];
                    infoBarItems.Remove(item);
                }

                // Clearing and resetting ItemsSource makes the grid rebuild its rows from the
                // collection after the removals.
                dgItems.ItemsSource = null;
                dgItems.ItemsSource = infoBarItems;
                RaiseModifySettingsEvent();
                SetButtonsState();
            }
        }

        private void dgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetButtonsState();
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        void Items_InfoBarItemChangedEvent(InfoBarItemCollection sender, InfoBarItem item)
        {
            RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Opens the text dialog for one selected row, and shows an error when several rows are
        /// selected.
        /// </summary>
        private void lnk_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null) return;
            if (dgItems.SelectedItems.Count > 1)
            {
                System.Windows.MessageBox.Show(App.ConfigText("InfoBarText_NoMulti_LinkClicked"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var item = (InfoBarItem)dgItems.SelectedItem;
            var dlg = new TextDictionaryWindow(item.Text, System.Windows.Application.Current.MainWindow, string.Empty, true,
                TextDictionaryWindowButtonType.None);
            // After the dialog returns true, the grid is rebound so the edited row shows again.
            // The index is saved first because clearing ItemsSource drops the selection, and it is
            // restored afterwards.
            if (dlg.ShowDialog() == true)
            {
                var inx = dgItems.SelectedIndex;
                dgItems.ItemsSource = null;
                dgItems.ItemsSource = infoBarItems;
                dgItems.SelectedIndex = inx;
                RaiseModifySettingsEvent();
            }

        }

        /// <summary>
        /// Builds the day checkbox list for one row. The row's item comes from the DataItem of the
        /// combo box's ValueMemberPath binding, and the handler returns early when there is no
        /// binding or item. Each weekday is checked when its bit is set in the item's flags; for
        /// example, Monday|Friday checks only Monday and Friday.
        /// </summary>
        private void cbDaysOfWeek_Loaded(object sender, RoutedEventArgs e)
        {
            CheckComboBox cb = sender as CheckComboBox;
            var be = cb.GetBindingExpression(CheckComboBox.ValueMemberPathProperty);
            if (be == null) return;
            InfoBarItem item = be.DataItem as InfoBarItem;
            if (item == null) return;
            EnumCheckBoxCollection<DaysOfWeek> items = new EnumCheckBoxCollection<DaysOfWeek>();
            items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Monday, (item.DaysOfWeek & DaysOfWeek.Monday) == DaysOfWeek.Monday));
            items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Tuesday, (item.DaysOfWeek & DaysOfWeek.Tuesday) == DaysOfWeek.Tuesday));
            items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Wednesday, (item.DaysOfWeek & DaysOfWeek.Wednesday) == DaysOfWeek.Wednesday));
            items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Thursday, (item.DaysOfWeek & DaysOfWeek.Thursday) == DaysOfWeek.Thursday));
            items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Friday, (item.DaysOfWeek & DaysOfWeek.Friday) == DaysOfWeek.Friday));
            items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Saturday, (item.DaysOfWeek & DaysOfWeek.Saturday) == DaysOfWeek.Saturday));
            items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Sunday, (item.DaysOfWeek & DaysOfWeek.Sunday) == DaysOfWeek.Sunday));
            cb.ItemsSource = items;
        }

        /// <summary>
        /// Turns the checkbox list back into flags. It starts from None and ORs in each checked
        /// day, so the result does not depend on the order of the tests; for example, checking
        /// Tuesday and Sunday gives Tuesday|Sunday.
        /// </summary>
        private void CbDaysOfWeek_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            CheckComboBox cb = sender as CheckComboBox;
            var be = cb.GetBindingExpression(CheckComboBox.ValueMemberPathProperty);
            if (be == null) return;
            InfoBarItem item = be.DataItem as InfoBarItem;
            if (item == null) return;
            item.DaysOfWeek = DaysOfWeek.None;
            // Expects the list that cbDaysOfWeek_Loaded assigned to ItemsSource.
            EnumCheckBoxCollection<DaysOfWeek> items = cb.ItemsSource as EnumCheckBoxCollection<DaysOfWeek>;
            if (items.GetEnumChecked(DaysOfWeek.Monday)) item.DaysOfWeek |= DaysOfWeek.Monday;
            if (items.GetEnumChecked(DaysOfWeek.Friday)) item.DaysOfWeek |= DaysOfWeek.Friday;
            if (items.GetEnumChecked(DaysOfWeek.Saturday)) item.DaysOfWeek |= DaysOfWeek.Saturday;
            if (items.GetEnumChecked(DaysOfWeek.Sunday)) item.DaysOfWeek |= DaysOfWeek.Sunday;
            if (items.GetEnumChecked(DaysOfWeek.Thursday)) item.DaysOfWeek |= DaysOfWeek.Thursday;
            if (items.GetEnumChecked(DaysOfWeek.Tuesday)) item.DaysOfWeek |= DaysOfWeek.Tuesday;
            if (items.GetEnumChecked(DaysOfWeek.Wednesday)) item.DaysOfWeek |= DaysOfWeek.Wednesday;
        }
        
        private void ctrl_ValueChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void tcMargins_ValueChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Appends a copy of the selected item at the end of the list, rebinds the grid and selects
        /// the new row.
        /// </summary>
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null) return;
            var item = dgItems.SelectedItem as InfoBarItem;
            if (item == null) return;

            InfoBarItem newItem = X.Json.Clone<InfoBarItem>(item);
            
            infoBarItems.Add(newItem);
            dgItems.ItemsSource = null;
            dgItems.ItemsSource = infoBarItems;
            dgItems.SelectedItem = newItem;
        }

        /// <summary>
        /// Moves the selected item up one place and does nothing for the first row. For example,
        /// the item at index 3 is removed and inserted at index 2, and the grid is detached during
        /// the change.
        /// </summary>
        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null || dgItems.SelectedIndex == 0) return;
            var item = dgItems.SelectedItem as InfoBarItem;
            if (item == null) return;
            int inx = dgItems.SelectedIndex;
            dgItems.ItemsSource = null;
            infoBarItems.Remove(item);
            infoBarItems.Insert(inx - 1, item);
            dgItems.ItemsSource = infoBarItems;

        }

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected item down one place and does nothing for the last row. For
            // example, with five rows, the item at index 2 is removed, which shifts the later
            // items up by one, and is then inserted at index 3, just after its former next
            // neighbour.
            if (dgItems.SelectedItem == null || dgItems.SelectedIndex == dgItems.Items.Count - 1) return;
            var item = dgItems.SelectedItem as InfoBarItem;
            if (item == null) return;
            int inx = dgItems.SelectedIndex;
            dgItems.ItemsSource = null;
            infoBarItems.Remove(item);
            infoBarItems.Insert(inx + 1, item);
            dgItems.ItemsSource = infoBarItems;
        }

        /// <summary>
        /// Changes the background picker's enabled state first, then reports the change.
        /// </summary>
        private void chbUseSkinBackgroundColor_Click(object sender, RoutedEventArgs e)
        {
            SetButtonsState();
            RaiseModifySettingsEvent();
        }

        private void thBorder_ValueChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Sets the days column width to zero, runs layout and then sets it back to Auto. This
        /// makes the grid measure that column again from the row content just updated.
        /// </summary>
        private void dgItems_TargetUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            dagDaysOfWeek.Width = 0.0;
            dgItems.UpdateLayout();
            dagDaysOfWeek.Width = new System.Windows.Controls.DataGridLength(1.0, System.Windows.Controls.DataGridLengthUnitType.Auto);
        }

        private void TimePeriodsControl_TimePeriodsChangedEvent(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

    }
}
