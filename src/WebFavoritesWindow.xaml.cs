/*
 * A dialog that lists the enabled favorites from the application settings. It closes as soon as
 * one is picked and exposes that favorite's URL through SelectedUrl. Cancel and Close end the
 * dialog with a false result and leave SelectedUrl null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class WebFavoritesWindow : AppDialog
    {
        List<WebFavoriteItem> items;
        WebUrl selectedUrl;
        public WebUrl SelectedUrl { get { return this.selectedUrl; } set { this.selectedUrl = value; } }
        static WebFavoritesWindow()
        {
            LicenseManager.Validate(typeof(WebFavoritesWindow));
        }
        public WebFavoritesWindow()
        {
            this.items = new List<WebFavoriteItem>();
            selectedUrl = null;

            InitializeComponent();
            // Only the height follows the content, so the width stays as the window sets it.
            this.SizeToContent = System.Windows.SizeToContent.Height;
        }
        public WebFavoritesWindow(System.Windows.Window owner) : this()
        {
            this.Owner = owner;
            this.ScaleAndCenterOverOwner(0.75, 0.75);
        }
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }                
        private void AppDialog_Loaded(object sender, RoutedEventArgs e)
        {            
            // The list is filled when the window loads. It holds only favorites whose Enabled flag
            // is set.
            foreach (WebFavoriteItem itm in App.Settings.WebExplorer.Favorites.Items)
	        {
                if (itm.Enabled) this.items.Add(itm);
	        }            
            this.lstFavorites.ItemsSource = items;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        private void lstFavorites_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The event also fires when the selection is cleared, so the null check keeps that
            // case from being treated as a pick. A real pick stores its URL and closes the dialog
            // with true.
            if (this.lstFavorites.SelectedItem != null)
            {
                this.SelectedUrl = (this.lstFavorites.SelectedItem as WebFavoriteItem).WebUrl;
                this.DialogResult = true; 
            }         
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }        
    }
}
