using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

#if TOUCH_ADMIN
namespace LorroTraAdmin
#else
namespace LorroTra
#endif

{
    /// <summary>
    /// App configuration panel.
    /// </summary>
    public partial class WebExplorerFavoritesConfigPanel : ConfigPanel
    {
        private WebFavoriteItemCollection Favorites;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebExplorerFavoritesConfigPanel"/> class.
        /// </summary>
        public WebExplorerFavoritesConfigPanel()
        {
            Favorites = null;
            InitializeComponent();
        }
        /// <summary>
        /// Initializes all strings.
        /// </summary>
        public override void InitializeStrings()
        {
            base.InitializeStrings();

            tbTitle.Text = App.ConfigText("WebExplorerFavoritesPanel.Title");
            chbEnabled.Content = App.ConfigText("WebExplorerFavoritesPanel.Enable");
            lnkAdd.Text = App.ConfigText("Button.Add");
            lnkDel.Text = App.ConfigText("Button.Delete");
            colEnabled.Header = App.ConfigText("WebExplorerFavoritesPanel.Enabled");
            colImage.Header = App.ConfigText("WebExplorerFavoritesPanel.Image");
            colTitle.Header = App.ConfigText("WebExplorerFavoritesPanel.Title");
            colUrl.Header = App.ConfigText("WebExplorerFavoritesPanel.Url");
        }
        /// <summary>
        /// Initializes all controls.
        /// </summary>
        public override void InitializeControls()
        {
            base.InitializeControls();

            CanRaiseModifySettingsEvent = false;

            chbEnabled.IsChecked = App.Settings.WebExplorer.Favorites.Enabled;

            Favorites = new WebFavoriteItemCollection();
            Favorites.Read(App.Settings.WebExplorer.Favorites.Items);
            Favorites.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Favorites_CollectionChanged);
            Favorites.WebFavoriteItemChangedEvent += new WebFavoriteItemChangedDelegate(Favorites_WebFavoriteItemChangedEvent);

            dgItems.ItemsSource = Favorites;

            UpdateControlsEnableStates();

            CanRaiseModifySettingsEvent = true;
        }
        /// <summary>
        /// Updates application settings.
        /// </summary>
        public override void UpdateSettings()
        {
            base.UpdateSettings();

            App.Settings.WebExplorer.Favorites.Enabled = chbEnabled.IsChecked.Value;
            App.Settings.WebExplorer.Favorites.Items = Favorites.ToList();
        }
        /// <summary>
        /// Lnk add link clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void lnkAdd_LinkClicked(object sender, RoutedEventArgs e)
        {
            dgItems.ItemsSource = null;
            WebFavoriteItem item = new WebFavoriteItem();
            Favorites.Add(item);
            dgItems.ItemsSource = Favorites;
            dgItems.SelectedItem = item;
            dgItems.ScrollIntoView(item, dgItems.Columns[1]);
            RaiseModifySettingsEvent();
            UpdateControlsEnableStates();
        }
        /// <summary>
        /// Lnk delete link clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void lnkDel_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItems.Count == 0) return;
            string ask = "";
            if (dgItems.SelectedItems.Count == 1) ask = App.ConfigText("Dialog.DeleteFavorite");
            else ask = App.ConfigText("Dialog.DeleteFavorites");

            if (MessageBox.Show(ask, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }

            while (dgItems.SelectedItems.Count > 0)
            {
                WebFavoriteItem item = (WebFavoriteItem)dgItems.SelectedItems[0];
                Favorites.Remove(item);
            }
                
            dgItems.ItemsSource = null;
            dgItems.ItemsSource = Favorites;
            RaiseModifySettingsEvent();
            UpdateControlsEnableStates();
        }
        /// <summary>
        /// Favorites collection changed.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void Favorites_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }
        /// <summary>
        /// Web favorite item changed.
        /// </summary>
        /// <param name="collection">The web favorite item collection.</param>
        /// <param name="item">The web favorite item.</param>
        private void Favorites_WebFavoriteItemChangedEvent(WebFavoriteItemCollection collection, WebFavoriteItem item)
        {
            RaiseModifySettingsEvent();
        }
        /// <summary>
        /// LnkUrl link clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void lnkUrl_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null) return;
            if (dgItems.SelectedItems.Count > 1)
            {
                MessageBox.Show(App.ConfigText("Message.WebFavoriteCannotChangeMultipleUrl"), App.Title, 
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                WebFavoriteItem favoriteItem = (WebFavoriteItem)dgItems.SelectedItem;
                WebUrlWindow dw = new WebUrlWindow(favoriteItem.WebUrl, Application.Current.MainWindow, null);
                if (dw.ShowDialog() == true)
                {
                    int index = dgItems.SelectedIndex;
                    dgItems.ItemsSource = null;
                    dgItems.ItemsSource = Favorites;
                    dgItems.SelectedIndex = index;
                    RaiseModifySettingsEvent();
                }
            }
        }
        /// <summary>
        /// LnkTitle link clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void lnkTitle_LinkClicked(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null) return;
            if (dgItems.SelectedItems.Count > 1)
            {
                MessageBox.Show(App.ConfigText("Message.WebFavoriteCannotChangeMultipleUrl"), App.Title,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                WebFavoriteItem favoriteItem = (WebFavoriteItem)dgItems.SelectedItem;
                TextDictionaryWindow dw = new TextDictionaryWindow(favoriteItem.TitleDictionary, Application.Current.MainWindow, "", true, TextDictionaryWindowButtonType.None, null);
                if (dw.ShowDialog() == true)
                {
                    int index = dgItems.SelectedIndex;
                    dgItems.ItemsSource = null;
                    dgItems.ItemsSource = Favorites;
                    dgItems.SelectedIndex = index;
                    RaiseModifySettingsEvent();
                }
            }
        }
        /// <summary>
        /// ChbEnabled checked changed.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbEnabled_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
            UpdateControlsEnableStates();
        }
        /// <summary>
        /// DgItems selection changed.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void dgItems_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            UpdateControlsEnableStates();
        }
        /// <summary>
        /// BtnBrowse click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null) return;
            if (dgItems.SelectedItems.Count > 1)
            {
                MessageBox.Show(App.ConfigText("Message.WebFavoriteCannotChangeMultipleUrl"), App.Title,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                WebFavoriteItem favoriteItem = (WebFavoriteItem)dgItems.SelectedItem;
                System.Windows.Forms.OpenFileDialog fd = new System.Windows.Forms.OpenFileDialog();
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    using (dgItems.Items.DeferRefresh())
                    {
                        favoriteItem.ImageFileName = fd.FileName;
                    }                    
                    RaiseModifySettingsEvent();
                }
            }
        }
        /// <summary>
        /// BtnClear click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null) return;
            if (dgItems.SelectedItems.Count > 1)
            {
                MessageBox.Show(App.ConfigText("Message.WebFavoriteCannotChangeMultipleUrl"), App.Title,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                WebFavoriteItem favoriteItem = (WebFavoriteItem)dgItems.SelectedItem;
                using (dgItems.Items.DeferRefresh())
                {
                    favoriteItem.ImageFileName = null;
                }
                RaiseModifySettingsEvent();
            }
        }
        /// <summary>
        /// BtnBrowse tooltip opening.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="ToolTipEventArgs"/> instance containing the event data.</param>
        private void btnBrowse_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            (sender as ImageButtonCtrl).ToolTip = App.ConfigText("WebExplorerFavoritesPanel.ImageOpen");
        }
        /// <summary>
        /// BtnClear tooltip opening.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="ToolTipEventArgs"/> instance containing the event data.</param>
        private void btnClear_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            (sender as ImageButtonCtrl).ToolTip = App.ConfigText("Button.Clear");
        }
        /// <summary>
        /// Updates the state of the controls enables.
        /// </summary>
        private void UpdateControlsEnableStates()
        {
            try
            {
                dgItems.IsEnabled = chbEnabled.IsChecked.Value;
                lnkAdd.IsEnabled = chbEnabled.IsChecked.Value;
                lnkDel.IsEnabled = chbEnabled.IsChecked.Value && dgItems.SelectedItems.Count > 0;

                List<LinkLabelCtrl> controls = new List<LinkLabelCtrl>();
                LorroTra.X.UI.FindChildGroup<LinkLabelCtrl>(dgItems, "LinkLabelControl", ref controls);
                LinkLabelCtrl c;
                foreach (LinkLabelCtrl wc in controls)
                {
                    c = wc;
                    c.IsEnabled = chbEnabled.IsChecked.Value;
                }

                controls = new List<LinkLabelCtrl>();
                LorroTra.X.UI.FindChildGroup<LinkLabelCtrl>(dgItems, "LinkLabel", ref controls);
                foreach (LinkLabelCtrl wc in controls)
                {
                    c = wc;
                    c.IsEnabled = chbEnabled.IsChecked.Value;
                }

                List<Image> images = new List<Image>();
                LorroTra.X.UI.FindChildGroup<Image>(dgItems, "StatusImage", ref images);
                foreach (Image wc in images) wc.Opacity = (chbEnabled.IsChecked.Value ? 1 : 0.2);

                List<ImageButtonCtrl> ib = new List<ImageButtonCtrl>();
                LorroTra.X.UI.FindChildGroup<ImageButtonCtrl>(dgItems, "ImageButton", ref ib);
                ImageButtonCtrl i;
                foreach (ImageButtonCtrl wi in ib)
                {
                    i = wi;
                    i.Opacity = (chbEnabled.IsChecked.Value ? 1 : 0.2);
                }

                ib = new List<ImageButtonCtrl>();
                LorroTra.X.UI.FindChildGroup<ImageButtonCtrl>(dgItems, "ImageButtonClear", ref ib);
                foreach (ImageButtonCtrl wi in ib)
                {
                    i = wi;
                    i.Opacity = (chbEnabled.IsChecked.Value ? 1 : 0.2);
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }
    }
}
