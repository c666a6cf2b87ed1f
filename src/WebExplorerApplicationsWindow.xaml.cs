/*
 * Lists the configured web explorer applications and closes as soon as one is picked. The pick is
 * exposed through SelectedApp with a true dialog result, while Cancel and Close give false and
 * leave SelectedApp null.
 */
using System.Windows;

namespace LorroTra
{
    public partial class WebExplorerApplicationsWindow : AppDialog
    {
        public WebExplorerApplication SelectedApp { get; set; }

        public WebExplorerApplicationsWindow()
        {
            SelectedApp = null;
            this.InitializeComponent();
            // Set after InitializeComponent, so it overrides any SizeToContent value from the
            // markup.
            this.SizeToContent = SizeToContent.Height;
        }

        public WebExplorerApplicationsWindow(Window owner)
            : this()
        {
            this.Owner = owner;
            this.ScaleAndCenterOverOwner(0.75, 0.75);
        }

        private void Border_PreviewMouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void AppDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Binds directly to the settings collection, so the list shows that collection's items
            // as they are.
            this.lstFavorites.ItemsSource = App.Settings.WebExplorer.Apps.Applications;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Setting DialogResult closes a window shown with ShowDialog, so the first selection ends
        /// the dialog. A null SelectedItem, as when a selection is cleared, is ignored.
        /// </summary>
        private void lstFavorites_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.lstFavorites.SelectedItem != null)
            {
                this.SelectedApp = this.lstFavorites.SelectedItem as WebExplorerApplication;
                this.DialogResult = true;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
