/*
 * Dialog for editing the list of LAN kiosks that is kept in a JSON file at App.LanKiosksFilePath.
 * The first time content is rendered, the list is loaded from that file if it exists and bound to
 * the data grid. Add and delete change the in-memory collection and rebind the grid, and selecting
 * a row shows that kiosk in mainGrid through its DataContext. The whole collection is written back
 * to the file whenever the window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;
using System.Windows.Controls.Ribbon;
using System.ComponentModel;
using System.Xml.Schema;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class LanKiosksDialog : RibbonWindow
    {
        #region private members

        LanKioskCollection _LanKiosks = new LanKioskCollection();

        /// <summary>
        /// True until the first content render has loaded the kiosk file, so the load runs only
        /// once for each dialog.
        /// </summary>
        bool loaded = true;

        #endregion

        #region constructors

        public LanKiosksDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Shows the dialog modally, optionally over the given owner window.
        /// </summary>
        public static void Execute(Window owner)
        {
            LanKiosksDialog dialog = new LanKiosksDialog();
            if (owner != null)
                dialog.Owner = owner;
            dialog.ShowDialog();
        }

        #endregion

        #region private methods

        private void UpdateLanguage()
        {
            this.colIdentifier.Header = App.ConfigText("#.Identifier");
            this.colName.Header = App.ConfigText("#.Name");
            this.Title = string.Format(App.ConfigText("#.Configuration of LAN kiosks in {0}"), App.Title);

            this.miExit.Header = App.ConfigText("#.Exit");
            this.tabHome.Header = App.ConfigText("#.&Home");
            this.rgKiosks.Header = App.ConfigText("#.&Kiosks");
            this.btnAddKiosk.Label = App.ConfigText("#.Add");
            this.btnDeleteKiosk.Label = App.ConfigText("#.Delete");

            this.tbDescription.Text = App.ConfigText("#.Description");
            this.tbName.Text = App.ConfigText("#.Name");
            this.tbPath.Text = App.ConfigText("#.Path");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            #region update language

            this.UpdateLanguage();

            #endregion
        }

        #endregion          

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnAddKiosk_Click(object sender, RoutedEventArgs e)
        {
            // The new kiosk gets a GUID string as its ID and is added to the list only if its
            // editor dialog returns true.
            LanKiosk lk = new LanKiosk();
            lk.ID = Guid.NewGuid().ToString();

            LanKioskDialog lknew = new LanKioskDialog(lk, this);
            if (lknew.ShowDialog().Value)
            {
                // Setting ItemsSource to null and back makes the grid rebuild its rows from the
                // collection; the new kiosk is then selected and scrolled into view.
                this.dgItems.ItemsSource = null;
                this._LanKiosks.Add(lk);
                this.dgItems.ItemsSource = this._LanKiosks;
                
                this.dgItems.SelectedItem = lk;
                this.dgItems.ScrollIntoView(lk, this.dgItems.Columns[0]);
            }
        }

        private void btnDeleteKiosk_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected there is nothing to delete; otherwise the user must confirm
            // with Yes, and No is the default button.
            if (this.dgItems.SelectedItems.Count == 0)
                return;

            string msg = "";

            if (this.dgItems.SelectedItems.Count == 1)
                msg = App.ConfigText("#.This operation is irreversible!<br>Do you really want to delete this configuration?");
            else
                msg = App.ConfigText("#.This operation is irreversible!<br>Do you really want to delete this Kiosk configuration?");

            if (MessageBox.Show(msg,
              App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
                return;

            // The item at SelectedItems[0] is removed from the collection, and the grid is rebound
            // to it.
            LanKiosk lk = (LanKiosk)this.dgItems.SelectedItems[0];
            this._LanKiosks.Remove(lk);

            this.dgItems.ItemsSource = null;
            this.dgItems.ItemsSource = this._LanKiosks;
        }

        private void dgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected kiosk becomes the data context for the detail fields; with no selection
            // it is null.
            this.mainGrid.DataContext = this.dgItems.SelectedValue;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing always saves the current collection, whatever way the window is closed.
            LorroTra.X.Json.Serialize<LanKioskCollection>(this._LanKiosks, App.LanKiosksFilePath);
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            if (!this.loaded)
                return;

            this.loaded = false;

            if (LorroTra.X.IO.FileExists(App.LanKiosksFilePath))
                this._LanKiosks = LorroTra.X.Json.Deserialize<LanKioskCollection>(App.LanKiosksFilePath);

            this.dgItems.ItemsSource = this._LanKiosks;
        }
    }
}
