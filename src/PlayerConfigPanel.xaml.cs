/*
 * A settings panel listing the configured players in a data grid where the user can add, copy,
 * edit and delete them. InitializeControls loads App.Settings.Player.Players into a local
 * PlayerSettingsCollection and binds it to the grid, and UpdateSettings writes the collection and
 * the enabled flag back. Every change, whether from the buttons, the edit dialog or the
 * collection's own change event, calls RaiseModifySettingsEvent so the host knows the settings are
 * modified.
 */
using LorroTra.X;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace LorroTra
{
    /// <summary>
    /// PlayerConfigPanel.xaml 的交互逻辑
    /// </summary>
    public partial class PlayerConfigPanel : ConfigPanel
    {
        #region private members

        /// <summary>
        /// A working copy read from App.Settings; App.Settings is only updated when UpdateSettings
        /// runs.
        /// </summary>
        private PlayerSettingsCollection playerSettingsCollection;

        #endregion

        #region Constructor

        public PlayerConfigPanel()
        {
            playerSettingsCollection = new PlayerSettingsCollection();
            InitializeComponent();
        }

        #endregion

        public override void InitializeStrings()
        {
            base.InitializeStrings();

            tbTitle.Text = App.ConfigText("player_setting");
            chbEnabled.Content = App.ConfigText("enable_player");
            tbPlayers.Text = App.ConfigText("players");
            colIsDefault.Header = App.ConfigText("start_up");
            colName.Header = App.ConfigText("name");
            llAddPlayer.Text = App.ConfigText("add_player");
        }

        public override void InitializeControls()
        {
            base.InitializeControls();

            // Turned off while the controls are filled so loading saved values is not reported as
            // a user change, and turned back on once loading is finished.
            CanRaiseModifySettingsEvent = false;

            chbEnabled.IsChecked = true;

            // The enable checkbox is set checked and hidden, so the user cannot untick it from
            // this panel.
            chbEnabled.Visibility = Visibility.Collapsed;

            // Cleared first so re-initializing does not append the saved players to entries
            // already in the list.
            playerSettingsCollection.Clear();
            playerSettingsCollection.Read(App.Settings.Player.Players);

            dgItems.ItemsSource = playerSettingsCollection;

            playerSettingsCollection.PlayerSettingsChangedEvent += playerSettingsCollection_PlayerSettingsChangedEvent;

            CanRaiseModifySettingsEvent = true;

        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();

            // 在播放器模式下，不受用户设置的影响
            if(App.Type == AppType.Player)
            {
                // The Player app type always keeps the player enabled, whatever the checkbox says.
                App.Settings.Player.Enabled = true;
            }
            else
            {
                App.Settings.Player.Enabled = chbEnabled.IsChecked.Value;
            }

            // Replaces the saved list with a snapshot of the collection's current contents.
            App.Settings.Player.Players = playerSettingsCollection.ToList();
        }

        private void chbEnabled_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void llAddPlayer_LinkClicked(object sender, RoutedEventArgs e)
        {
            AddPlayerSettings();
        }

        private void playerSettingsCollection_PlayerSettingsChangedEvent(PlayerSettingsCollection sender, PlayerSettings element)
        {
            RaiseModifySettingsEvent();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItems.Count == 0)
                return;

            // Defaults to No, and anything but Yes cancels the delete.
            if (MessageBox.Show(App.ConfigText("confirm_delete"), App.Title, 
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }

            for (int i = 0; i < dgItems.SelectedItems.Count; i++)
            {
                PlayerSettings element = (PlayerSettings)dgItems.SelectedItems[i];
                playerSettingsCollection.Remove(element);
            }

            // Detaching and reattaching ItemsSource makes the grid rebuild its rows from the
            // changed collection.
            dgItems.ItemsSource = null;
            dgItems.ItemsSource = playerSettingsCollection;
            RaiseModifySettingsEvent();
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (dgItems.SelectedItem == null)
                return;

            PlayerSettings se = dgItems.SelectedItem as PlayerSettings;
            if (se == null) return;

            // Cloned through JSON so the copy shares no state with the original; the localized
            // copy suffix is added to the name so the two can be told apart.
            PlayerSettings se2 = Json.Clone(se);

            se2.Name += App.ConfigText("copy");
            playerSettingsCollection.Add(se2);

            dgItems.ItemsSource = null;
            dgItems.ItemsSource = playerSettingsCollection;
            dgItems.SelectedItem = se2;
            RaiseModifySettingsEvent();
        }
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            EditPlayerSettings();
        }
        private void dgItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditPlayerSettings();
        }

        /// <summary>
        /// Edits the selected entry through a dialog; when the dialog returns true, the grid is
        /// rebound, the same entry is reselected and a change is raised, while cancelling raises
        /// nothing.
        /// </summary>
        public void EditPlayerSettings()
        {
            if (dgItems.SelectedItem == null)
                return;

            PlayerSettings se = dgItems.SelectedItem as PlayerSettings;
            if (se == null) return;

            PlayerSettingsDialog dlg = new PlayerSettingsDialog();
            dlg.Owner = App.MainWindow;
            dlg.PlayerSettings = se;
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                dgItems.ItemsSource = null;
                dgItems.ItemsSource = playerSettingsCollection;
                dgItems.SelectedItem = se;
                dgItems.ScrollIntoView(playerSettingsCollection, dgItems.Columns[1]);
                RaiseModifySettingsEvent();
            }
        }

        /// <summary>
        /// A fresh PlayerSettings goes to the dialog, and a JSON clone of it is added to the
        /// collection only when the dialog returns true, so cancelling leaves the list unchanged.
        /// </summary>
        public void AddPlayerSettings()
        {
            PlayerSettings set = new PlayerSettings();

            PlayerSettingsDialog dlg = new PlayerSettingsDialog();
            dlg.Owner = App.MainWindow;
            dlg.PlayerSettings = set;
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                if (playerSettingsCollection != null)
                {
                    dgItems.ItemsSource = null;
                    PlayerSettings se = Json.Clone(set);
                    playerSettingsCollection.Add(se);
                    dgItems.ItemsSource = playerSettingsCollection;
                    dgItems.SelectedItem = se;
                    dgItems.ScrollIntoView(playerSettingsCollection, dgItems.Columns[1]);
                    RaiseModifySettingsEvent();
                }
            }
        }
    }

}
