/*
 * Configures keyboard blocking: whether it is on, whether it beeps, whether Windows keys are
 * blocked, and which key combinations a data grid lists. InitializeControls loads settings into
 * the checkboxes and into a local collection bound to the grid. UpdateSettings writes the
 * checkboxes and the collection back, while NoWinKeys reports the Windows-key choice separately.
 * Each checkbox click, added or removed row and change inside a row leads to
 * RaiseModifySettingsEvent. SetControls keeps the add and delete links tied to the blocking
 * checkbox.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LorroTra.X;

namespace LorroTra
{
    /// <summary>
    /// Klávesnice
    /// </summary>
    public partial class WatchDogKeyboardConfigPanel : ConfigPanel
    {
        #region Zásobníky

        /// <summary>
        /// Klávesové kombinace
        /// </summary>
        KeyCombinationCollection KeyCombinationCollection = new KeyCombinationCollection();
        #endregion

        #region Vlastnosti

        /// <summary>
        /// Jsou zablokovány klávesy Windows?
        /// </summary>
        public bool NoWinKeys
        {
            get
            {
                // True only when blocking as a whole is enabled and the Windows-key option is
                // checked, so the option alone counts for nothing.
                return chbKeyBlockingEnabled.IsChecked.Value && chbNoWinKeys.IsChecked.Value; 
            }
        }
        #endregion

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public WatchDogKeyboardConfigPanel()
        {
            InitializeComponent();
        }
        #endregion

        #region Metody

        /// <summary>
        /// Inicializuje text
        /// </summary>
        public override void InitializeStrings()
        {
            base.InitializeStrings();
            tbTitle.Text = App.ConfigText("dpKeyboard");
            tbKeyBlockingHeader.Text = App.ConfigText("tbKeyBlockingHeader");
            chbKeyBlockingEnabled.Content = App.ConfigText("chbKeyBlockingEnabled");
            chbKeyBlockingBeep.Content = App.ConfigText("chbKeyBlockingBeep");
            chbNoWinKeys.Content = App.ConfigText("chbNoWinKeys");
            tbKeyBlockingList.Text = App.ConfigText("tbKeyBlockingList");
            lnkAdd.Text = App.ConfigText("Add");
            lnkDel.Text = App.ConfigText("Del");
            colPower.Header = App.ConfigText("Power");
            colKey.Header = App.ConfigText("Key");
            // The key column offers every VirtualKeys value as a choice.
            colKey.ItemsSource = System.Enum.GetValues(typeof(VirtualKeys));
        }

        /// <summary>
        /// Inicializuje ovládací prvky
        /// </summary>
        public override void InitializeControls()
        {
            base.InitializeControls();

            // Cleared while the controls are filled from settings and set back at the end;
            // chbNoWinKeys_Click checks it before showing its message.
            CanRaiseModifySettingsEvent = false;

            if (KeyCombinationCollection != null)
            {
                // Handlers are detached before Clear so that emptying the collection on a repeated
                // call is not reported as a user change; they are attached again only after Read
                // has refilled it.
                KeyCombinationCollection.KeyCombinationChangedEvent -= new KeyCombinationChangedDelegate(KeyCombinationChangedHandler);
                KeyCombinationCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(EventHandler);
                KeyCombinationCollection.Clear();
                dgKeys.ItemsSource = null;
            }
            
            chbKeyBlockingEnabled.IsChecked = App.Settings.WatchDog.KeyBlockingManager.Enabled;
            chbKeyBlockingBeep.IsChecked = App.Settings.WatchDog.KeyBlockingManager.Beep;
            KeyCombinationCollection.Read(App.Settings.WatchDog.KeyBlockingManager.KeyCombinations);
            dgKeys.ItemsSource = KeyCombinationCollection;
            KeyCombinationCollection.KeyCombinationChangedEvent += new KeyCombinationChangedDelegate(KeyCombinationChangedHandler);
            KeyCombinationCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(EventHandler);
            // The Windows-key option comes from WinRegistry, not App.Settings, and UpdateSettings
            // does not write it; it is exposed through NoWinKeys instead.
            chbNoWinKeys.IsChecked = WinRegistry.NoWinKeys;
            SetControls();
            CanRaiseModifySettingsEvent = true;
        }

        /// <summary>
        /// Inicializuje data o nastavení
        /// </summary>
        public override void UpdateSettings()
        {
            base.UpdateSettings();
            App.Settings.WatchDog.KeyBlockingManager.Enabled = chbKeyBlockingEnabled.IsChecked.Value;
            App.Settings.WatchDog.KeyBlockingManager.Beep = chbKeyBlockingBeep.IsChecked.Value;
            App.Settings.WatchDog.KeyBlockingManager.KeyCombinations = KeyCombinationCollection.ToList();
        }
        #endregion

        #region Obsluha událostí

        /// <summary>Obsluha události SelectionChanged</summary>
        private void dgKeys_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetControls();
        }

        /// <summary>Obsluha události Click</summary>
        private void chbKeyBlocking_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
            SetControls();
        }

        /// <summary>Obsluha události Click</summary>
        private void lnkAdd_LinkClicked(object sender, RoutedEventArgs e)
        {
            // The grid is unbound while the row is added and rebound afterwards; the new row is
            // then selected and scrolled into view with the second column shown.
            dgKeys.ItemsSource = null;
            KeyCombination keyCombination4Insert = new KeyCombination();
            KeyCombinationCollection.Add(keyCombination4Insert);
            dgKeys.ItemsSource = KeyCombinationCollection;
            dgKeys.SelectedItem = keyCombination4Insert;
            dgKeys.ScrollIntoView(keyCombination4Insert, dgKeys.Columns[1]);
            RaiseModifySettingsEvent();
        }

        /// <summary>Obsluha události Click</summary>
        private void lnkDel_LinkClicked(object sender, RoutedEventArgs e)
        {
            // Nothing happens without a selection; the prompt is singular for one row and plural
            // for several, and the box defaults to No, so anything but Yes cancels.
            if (dgKeys.SelectedItems.Count == 0) return;
            string text = "";
            if (dgKeys.SelectedItems.Count == 1) text = App.ConfigText("msgDelSelItem");
            else text = App.ConfigText("msgDelSelItems");
            if (MessageBox.Show(text, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes) return;
            // Selected rows are copied to a list first, because removing items from the bound
            // collection changes SelectedItems, which would otherwise be enumerated during
            // removal.
            List<KeyCombination> keyCombinations4Delete = dgKeys.SelectedItems.Cast<KeyCombination>().ToList();
            for (int i = 0; i < keyCombinations4Delete.Count; i++)
            {
                KeyCombination keyCombination4Delete = keyCombinations4Delete[i];
                KeyCombinationCollection.Remove(keyCombination4Delete);

            }
            dgKeys.ItemsSource = null;
            dgKeys.ItemsSource = KeyCombinationCollection;
            RaiseModifySettingsEvent();
        }

        /// <summary>Obsluha události Click</summary>
        private void chbBeep_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        void EventHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        void KeyCombinationChangedHandler(KeyCombinationCollection sender, KeyCombination keyCombination)
        {
            RaiseModifySettingsEvent();
        }

        /// <summary>Obsluha události Click</summary>
        private void chbNoWinKeys_Click(object sender, RoutedEventArgs e)
        {
            if (CanRaiseModifySettingsEvent)
            {
                RaiseModifySettingsEvent();
                MessageBox.Show(App.ConfigText("msgSettingNoWinKeys"), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        #endregion

        #region Přístupné metody
        void SetControls()
        {
            // Both links need the blocking checkbox; delete also needs a selected row, e.g.
            // blocking on with no selection enables only Add.
            lnkDel.IsEnabled = chbKeyBlockingEnabled.IsChecked.Value && dgKeys.SelectedItems.Count > 0;
            lnkAdd.IsEnabled = chbKeyBlockingEnabled.IsChecked.Value;
        }
        #endregion
    }
}
