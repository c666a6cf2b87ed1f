/*
 * Lets the user pick a normal skin and a contrast skin from the App.Skins lists, toggle use of the
 * contrast skin, and preview the image of each selected skin. InitializeControls loads the lists
 * and selections from App.Settings.Skins, InitializeStrings sets localized texts and rebinds the
 * normal list, and UpdateSettings writes the selections back. Every selection change made in code
 * is wrapped in CanRaiseModifySettingsEvent false and true, so only user actions raise
 * ModifySettings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace LorroTra
{
    public partial class SelectSkinConfigPanel : ConfigPanel
    {
        public SelectSkinConfigPanel()
        {
            InitializeComponent();
        }

        public override void InitializeStrings()
        {
            base.InitializeStrings();

            tbDefaultSkinHeader.Text = App.ConfigText("TbDefaultSkinHeader");
            tbContrastSkinHeader.Text = App.ConfigText("TbContrastSkinHeader");
            tbTitle.Text = App.ConfigText("Title");
            tbSkins.Text = App.ConfigText("Skins");
            tbContrastSkins.Text = App.ConfigText("TbContrastSkins");
            chbUseContrastSkin.Content = App.ConfigText("ChbUseContrastSkin");

            // Clearing the flag keeps the rebinding below from reporting a modification through
            // cbSkins_SelectionChanged.
            CanRaiseModifySettingsEvent = false;
            // Clearing ItemsSource drops the selection, so it is saved first and restored, or the
            // first skin is chosen.
            object selected = cbSkins.SelectedItem;
            cbSkins.ItemsSource = null;
            cbSkins.ItemsSource = App.Skins.Skins;

            if (selected != null)
                cbSkins.SelectedItem = selected;
            else
                cbSkins.SelectedIndex = 0;
            CanRaiseModifySettingsEvent = true;
        }

        public override void InitializeControls()
        {
            base.InitializeControls();

            CanRaiseModifySettingsEvent = false;
            // With no normal skins neither list is bound and no selection is made; the checkbox is
            // still loaded below.
            if (App.Skins.Skins.Count > 0)
            {
                cbSkins.ItemsSource = App.Skins.Skins;
                AppSkin found = null;

                // The second argument is false here and true for the contrast lookup; when the
                // stored name is not found, the first item is selected instead.
                found = App.Skins.GetSkin(App.Settings.Skins.DefaultSkin, false);

                if (found != null)
                    cbSkins.SelectedItem = found;
                else
                    cbSkins.SelectedIndex = 0;

                cbContrastSkins.ItemsSource = App.Skins.ContrastSkins;
                found = App.Skins.GetSkin(App.Settings.Skins.DefaultContrastSkin, true);

                if (found != null)
                    cbContrastSkins.SelectedItem = found;
                else
                    cbContrastSkins.SelectedIndex = 0;
            }
            chbUseContrastSkin.IsChecked = App.Settings.Skins.UseContrastSkin;

            // Without contrast skins the whole contrast section, checkbox included, is hidden.
            if (App.Skins.ContrastSkins.Count == 0)
            {
                borderContrastSkin.Visibility = System.Windows.Visibility.Collapsed;
                spContrastSkin.Visibility = System.Windows.Visibility.Collapsed;
                imgContrast.Visibility = System.Windows.Visibility.Collapsed;
                chbUseContrastSkin.Visibility = System.Windows.Visibility.Collapsed;
            }

            CanRaiseModifySettingsEvent = true;
        }

        /// <summary>
        /// An empty selection in either list falls back to C.App.DefaultSkin or
        /// C.App.DefaultContrastSkin.
        /// </summary>
        public override void UpdateSettings()
        {
            base.UpdateSettings();

            AppSkin skin = null;
            if (cbSkins.SelectedItem != null)
            {
                skin = cbSkins.SelectedItem as AppSkin;
                App.Settings.Skins.DefaultSkin = skin.Name;
            }
            else
                App.Settings.Skins.DefaultSkin = C.App.DefaultSkin;

            if (cbContrastSkins.SelectedItem != null)
            {
                skin = cbContrastSkins.SelectedItem as AppSkin;
                App.Settings.Skins.DefaultContrastSkin = skin.Name;
            }
            else
                App.Settings.Skins.DefaultContrastSkin = C.App.DefaultContrastSkin;

            App.Settings.Skins.UseContrastSkin = chbUseContrastSkin.IsChecked.Value;
        }

        /// <summary>
        /// Reports the change when allowed, then looks up the skin's ImageName as a resource and
        /// shows it as a BitmapImage; the preview is cleared when nothing is selected, the item is
        /// not an AppSkin, or no resource is found.
        /// </summary>
        void cbSkins_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CanRaiseModifySettingsEvent)
                RaiseModifySettingsEvent();

            if (cbSkins.SelectedItem == null)
            {
                img.Source = null;
                return;
            }

            AppSkin skin = cbSkins.SelectedItem as AppSkin;
            if (skin == null)
            {
                img.Source = null;
                return;
            }

            object resource = TryFindResource(skin.ImageName);

            if (resource == null)
            {
                img.Source = null;
            }
            else
                img.Source = (System.Windows.Media.Imaging.BitmapImage)resource;
        }

        /// <summary>
        /// Same preview logic as cbSkins_SelectionChanged, for the contrast list and imgContrast.
        /// </summary>
        void cbContrastSkins_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CanRaiseModifySettingsEvent)
                RaiseModifySettingsEvent();

            if (cbContrastSkins.SelectedItem == null)
            {
                imgContrast.Source = null;
                return;
            }

            AppSkin skin = cbContrastSkins.SelectedItem as AppSkin;
            if (skin == null)
            {
                imgContrast.Source = null;
                return;
            }

            object resource = TryFindResource(skin.ImageName);

            if (resource == null)
            {
                imgContrast.Source = null;
            }
            else
                imgContrast.Source = (System.Windows.Media.Imaging.BitmapImage)resource;
        }

        /// <summary>
        /// Click fires only on user interaction, not when InitializeControls sets IsChecked, so
        /// this handler needs no flag check of its own.
        /// </summary>
        private void chbUseContrastSkin_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }
    }
}
