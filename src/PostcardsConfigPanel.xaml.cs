/*
 * Edits the mail postcards settings in a configuration panel: InitializeControls copies
 * App.Settings.Mail.Postcards into a local PostcardsItemCollection bound to the dgItems grid, and
 * UpdateSettings writes the enable flag and a list built from that collection back. Link and
 * button handlers add, delete, copy, edit or retitle rows and set or clear a row's image, each
 * calling RaiseModifySettingsEvent after a change. Changes to the collection or to one of its
 * items also raise that event through two subscribed handlers. UpdateControlsState ties the
 * enabled state and opacity of the grid, the links and the controls inside the grid to the enable
 * checkbox and the current selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorroTra
{
	public partial class PostcardsConfigPanel : ConfigPanel
	{
        /// <summary>
        /// Working collection of postcards, created in InitializeControls and null until then, so
        /// the handlers below expect InitializeControls to have run first.
        /// </summary>
        PostcardsItemCollection postcards = null;
		
		public PostcardsConfigPanel() : base()
		{
			InitializeComponent();
		}

        public override void InitializeStrings()
        {
            base.InitializeStrings();

            tbTitle.Text = App.ConfigText(647);
            chbEnabled.Content = App.ConfigText(50634); // Zapnout funkci

            lnkAdd.Text = App.ConfigText(50672);     // Přidat
            lnkDel.Text = App.ConfigText(50746);     // Odebrat
            lnkEdit.Text = App.ConfigText(50804);    // Upravit
            lnkCreateCopy.Text = App.ConfigText(50884);     // Vytvořit kopii

            dgcolNumber.Header = App.ConfigText(50960);     // Položky seznamu
            dgcolImage.Header = App.ConfigText(51036);      // Obrázek
            dgcolFrameImage.Header = App.ConfigText(51116);  // Obrázek v rámečku
        }

        public override void InitializeControls()
		{
			base.InitializeControls();
			
			// The flag is cleared while the controls are filled and set again at the end, keeping
			// the loading of values apart from user edits that call RaiseModifySettingsEvent.
			CanRaiseModifySettingsEvent = false;

            chbEnabled.IsChecked = App.Settings.Mail.Postcards.Enabled;

            
            postcards = new PostcardsItemCollection();
            postcards.Read(App.Settings.Mail.Postcards.Postcards);
            // The handlers are attached only after Read, so filling the collection does not
            // trigger them.
            postcards.CollectionChanged += new NotifyCollectionChangedEventHandler(postcards_CollectionChanged);
            postcards.PostcardsItemChangedEvent += new PostcardsItemChangedDelegate(postcards_PostcardsItemChanged);


            dgItems.ItemsSource = postcards;

            UpdateControlsState();
			
			CanRaiseModifySettingsEvent = true;
		}

        public override void UpdateSettings()
        {
            base.UpdateSettings();

            App.Settings.Mail.Postcards.Enabled = chbEnabled.IsChecked.Value;
            // The grid's current rows, including every change made by the handlers below, are
            // written back here.
            App.Settings.Mail.Postcards.Postcards = postcards.ToList();
        }

        private void UpdateControlsState()
        {
            try
            {
                // Everything in the grid follows the checkbox; delete and edit also need at least
                // one selected row.
                dgItems.IsEnabled = chbEnabled.IsChecked.Value;
                lnkAdd.IsEnabled = chbEnabled.IsChecked.Value;
                lnkDel.IsEnabled = chbEnabled.IsChecked.Value && (dgItems.SelectedItems.Count > 0);
                lnkEdit.IsEnabled = chbEnabled.IsChecked.Value && (dgItems.SelectedItems.Count > 0);

                List<LinkLabelCtrl> linkLabels = new List<LinkLabelCtrl>();
                // Controls inside the grid's rows are looked up by name on every call, because
                // rows can be rebuilt whenever ItemsSource is rebound; the ones found are
                // disabled, or dimmed to 0.2 opacity, while the feature is off.
                LorroTra.X.UI.FindChildGroup<LinkLabelCtrl>(dgItems, "linkLabel", ref linkLabels);

                foreach (LinkLabelCtrl ctrl in linkLabels)
                    ctrl.IsEnabled = chbEnabled.IsChecked.Value;

                List<Image> images = new List<Image>();
                LorroTra.X.UI.FindChildGroup<Image>(dgItems, "warning", ref images);

                foreach (Image image in images)
                    image.Opacity = chbEnabled.IsChecked.Value ? 1 : 0.2;

                List<ImageButtonCtrl> buttonsXLS = new List<ImageButtonCtrl>();
                LorroTra.X.UI.FindChildGroup<ImageButtonCtrl>(dgItems, "btnXLS", ref buttonsXLS); ;

                foreach (ImageButtonCtrl image in buttonsXLS)
                    image.Opacity = chbEnabled.IsChecked.Value ? 1 : 0.2;

                buttonsXLS = new List<ImageButtonCtrl>();
                LorroTra.X.UI.FindChildGroup<ImageButtonCtrl>(dgItems, "btnClearXLS", ref buttonsXLS); ;

                foreach (ImageButtonCtrl image in buttonsXLS)
                    image.Opacity = chbEnabled.IsChecked.Value ? 1 : 0.2;
            }
            catch (Exception ex)
            {
                // Errors are reported here instead of being thrown to the event handler that
                // called this method.
                App.ReportException(ex);
            }
        }

        private void EditSelectedItem()
        {
            // Editing needs exactly one selected row; with zero or several rows nothing happens.
            if (dgItems.SelectedItems.Count != 1)
                return;

            PostcardsItem item = (PostcardsItem)dgItems.SelectedItems[0];

            PostcardEditorWindow win = new PostcardEditorWindow(item);
            win.Owner = App.MainWindow;
            
            // The row is replaced only when the dialog is accepted and its IsModify flag is set;
            // otherwise the collection is left untouched.
            if (win.ShowDialog().GetValueOrDefault() && win.IsModify)
            {
                // The edited copy takes the original's position, so the item at index 2 stays at
                // index 2; RemoveAt and Insert are both collection changes.
                int index = postcards.IndexOf(item);

                postcards.RemoveAt(index);
                postcards.Insert(index, LorroTra.X.Json.Clone(win.CurrentPostcardsItem));

                // Resetting ItemsSource makes the grid rebuild its rows, and the same index is
                // then selected again.
                dgItems.ItemsSource = null;
                dgItems.ItemsSource = postcards;
                dgItems.SelectedIndex = index;

                RaiseModifySettingsEvent();
            }

            win = null;
        }

		private void chbEnabled_Click(object sender, RoutedEventArgs e)
		{
			RaiseModifySettingsEvent();

			UpdateControlsState();
		}

        void lnkAdd_LinkClicked(object sender, RoutedEventArgs e)
        {
            // The grid is detached while the row is added and attached again afterwards; the new
            // row is then selected and scrolled into view at the second column.
            dgItems.ItemsSource = null;           

            PostcardsItem item = new PostcardsItem();
            postcards.Add(item);

            dgItems.ItemsSource = postcards;

            dgItems.SelectedItem = item;
            dgItems.ScrollIntoView(item, dgItems.Columns[1]);

            RaiseModifySettingsEvent();

            UpdateControlsState();
        }

        void lnkDel_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItems.Count == 0)
                return;

            string err = "";

            // One selected row gets the singular confirmation text and several rows get the plural
            // one; No is the default button.
            if (dgItems.SelectedItems.Count == 1)
                err = App.ConfigText(607);
            else
                err = App.ConfigText(50842);

            if (MessageBox.Show(err, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
                return;

            // Removing an item from the bound collection also drops it from SelectedItems, which
            // is what lets this loop end; with three rows selected it runs three times.
            while(dgItems.SelectedItems.Count > 0)
            {
                PostcardsItem item = (PostcardsItem)dgItems.SelectedItems[0];

                postcards.Remove(item);
            }

            dgItems.ItemsSource = null;
            dgItems.ItemsSource = postcards;

            RaiseModifySettingsEvent();

            UpdateControlsState();
        }

        void dgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateControlsState();
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null)
                return;

            // The browse, clear and title actions work on a single row and show an error when
            // several rows are selected.
            if (dgItems.SelectedItems.Count > 1)
            {
                MessageBox.Show(App.ConfigText(50920), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            PostcardsItem item = (PostcardsItem)dgItems.SelectedItem;

            System.Windows.Forms.OpenFileDialog ofdImage = new System.Windows.Forms.OpenFileDialog();

            if (ofdImage.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // The chosen file is read whole and stored as Base64 text; DeferRefresh holds back the
            // grid's view refresh until the block ends.
            using (dgItems.Items.DeferRefresh())
            {
                item.Image = Convert.ToBase64String(File.ReadAllBytes(ofdImage.FileName));
            }

            RaiseModifySettingsEvent();
        }    
            
         private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null)
                return;

            if (dgItems.SelectedItems.Count > 1)
            {
                MessageBox.Show(App.ConfigText(50920), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            PostcardsItem item = (PostcardsItem)dgItems.SelectedItem;

            using (dgItems.Items.DeferRefresh())
            {
                item.Image = null;
            }

            RaiseModifySettingsEvent();
        }       
        
        void postcards_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or replace in the collection counts as a settings change.
            RaiseModifySettingsEvent();
        }

        private void postcards_PostcardsItemChanged(PostcardsItemCollection sender, PostcardsItem pi)
        {
            // Changes inside a single item, as reported by the collection, are treated the same
            // way.
            RaiseModifySettingsEvent();
        }

        void lnkTitle_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null)
                return;

            if (dgItems.SelectedItems.Count > 1)
            {
                MessageBox.Show(App.ConfigText(50920), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            PostcardsItem item = (PostcardsItem)dgItems.SelectedItem;

            // The dialog edits item.TitleDictionary; when it is accepted, the grid is rebound and
            // the previous selected index restored so the new title shows.
            TextDictionaryWindow win = new TextDictionaryWindow(item.TitleDictionary, App.MainWindow, "", true, TextDictionaryWindowButtonType.None, null);

            if (win.ShowDialog().GetValueOrDefault())
            {
                int index = dgItems.SelectedIndex;

                dgItems.ItemsSource = null;
                dgItems.ItemsSource = postcards;
                dgItems.SelectedIndex = index;

                win = null;

                RaiseModifySettingsEvent();
            }
        }

        void lnkEdit_LinkClicked(object sender, RoutedEventArgs e)
        {
            EditSelectedItem();
        }

        void dgItems_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditSelectedItem();
        }

        void lnkCreateCopy_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItems.Count != 1)
                return;

            PostcardsItem item = (PostcardsItem)dgItems.SelectedItems[0];

            if (postcards != null)
            {
                dgItems.ItemsSource = null;

                // The copy is added at the end of the list, and the original row stays where it
                // is.
                postcards.Add(LorroTra.X.Json.Clone(item));

                dgItems.ItemsSource = postcards;

                dgItems.SelectedValue = item;

                RaiseModifySettingsEvent();
            }
        }
    }
}
