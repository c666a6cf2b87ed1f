/*
 * Shows and edits the general application settings: auto-backup, supported and default languages,
 * launch-at-boot, extra startup applications and mouse options. InitializeControls copies values
 * from App.Settings into the controls while CanRaiseModifySettingsEvent is false. UpdateSettings
 * writes the control state back. The event handlers report user edits through
 * RaiseModifySettingsEvent. The default-language combobox is derived from the checked entries of
 * the language checklist, so it is rebuilt whenever that checklist changes. Startup applications
 * are edited on a cloned list and reach the settings only through UpdateSettings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace LorroTra
{
    public partial class GeneralConfigPanel : ConfigPanel
    {
        #region " Properties "

        /// <summary>
        /// Reads the checkbox rather than App.IsAsShell, so it returns the user's current, possibly
        /// unsaved, choice.
        /// </summary>
        public bool IsAsShell
        {
            get { return chbLaunchApp.IsChecked.Value; }
        }

        #endregion

        #region " Class data fields "

        /// <summary>
        /// Options for the default-language combobox. Each time it is refilled, it gets one new
        /// item for every checked entry in items.
        /// </summary>
        EnumCheckBoxCollection<Lang> checkComboBoxItems;
        /// <summary>
        /// One entry per supported language. Its checked flags are the state of the cbLanguages
        /// checklist.
        /// </summary>
        EnumCheckBoxCollection<Lang> items;
        /// <summary>
        /// Working copy of the startup applications, edited by the add, edit and delete handlers.
        /// It stays null until InitializeControls clones it from the settings.
        /// </summary>
        List<RunAppParams> startupApps = null;

        #endregion

        #region " Construction & Destruction "

        public GeneralConfigPanel()
        {
            checkComboBoxItems = new EnumCheckBoxCollection<Lang>();
            items = new EnumCheckBoxCollection<Lang>();

            InitializeComponent();
        }

        #endregion

        #region " Public functions "

        /// <summary>
        /// Sets every caption from App.ConfigText keys. Two captions insert the application family
        /// name and two insert App.Type.
        /// </summary>
        public override void InitializeStrings()
        {
            base.InitializeStrings();

            tbTitle.Text = App.ConfigText("obecná");
            tbAutoback.Text = App.ConfigText("záchranný systém");
            chbAutobackEnabled.Content = App.ConfigText("aktivovat záchranný systém");
            tbAutobackInterval.Text = App.ConfigText("interval zálohování");
            tbAutobackIntervalUnit.Text = App.ConfigText("minut");
            tbLanguages.Text = App.ConfigText("jazyková podpora");
            tbAvailableLanguages.Text = App.ConfigText("dostupné jazyky");
            tbDefaultLanguage.Text = App.ConfigText("výchozí jazyk");
            tbLaunchAppHeader.Text = App.ConfigText("spustit aplikaci po nabootování");
            chbLaunchApp.Content = string.Format(App.ConfigText("Spustit {0} Shell"), C.App.AppFamilyName);
            tbStartupAppsHeader.Text = string.Format(App.ConfigText("Další aplikace spouštěné při nastartování {0} Shellu"), App.Type);
            tbStartupAppsList.Text = App.ConfigText("Seznam aplikaci");
            llAddStartupApp.Text = App.ConfigText("Přidat aplikaci");
            dgcFilePath.Header = App.ConfigText("Cesta k SW");
            tbAppMouseHeader.Text = string.Format(App.ConfigText("Ovládání aplikace {0} myší"), App.Type);
            chbHideCursor.Content = App.ConfigText("Skrýt kurzor myši");
            chbDisableRightButton.Content = App.ConfigText("Zakázat pravé tlačítko myši");
        }

        public override void InitializeControls()
        {
            base.InitializeControls();

            // While this is false, cbLanguages_ItemSelectionChanged ignores the programmatic
            // checks made below, so the default-language list is not rebuilt mid-load.
            CanRaiseModifySettingsEvent = false;

            // záchranný systém
            chbAutobackEnabled.IsChecked = App.Settings.AutoBack.Enabled;
            numAutoBackInterval.Value = App.Settings.AutoBack.Interval;

            //checkComboBox jazyková podpora
            cbLanguages.ItemsSource = null;
            // Refills all nine languages unchecked, then the loop below checks only those stored
            // in App.Settings.Languages.Languages.
            items.Clear();
            items.Add(new EnumCheckBoxItem<Lang>(Lang.cs, false));
            items.Add(new EnumCheckBoxItem<Lang>(Lang.en, false));
            items.Add(new EnumCheckBoxItem<Lang>(Lang.es, false));
            items.Add(new EnumCheckBoxItem<Lang>(Lang.fr, false));
            items.Add(new EnumCheckBoxItem<Lang>(Lang.ge, false));
            items.Add(new EnumCheckBoxItem<Lang>(Lang.it, false));
            items.Add(new EnumCheckBoxItem<Lang>(Lang.pl, false));
            items.Add(new EnumCheckBoxItem<Lang>(Lang.ru, false));
            items.Add(new EnumCheckBoxItem<Lang>(Lang.sk, false));
            cbLanguages.ItemsSource = items;

            foreach (Lang lang in App.Settings.Languages.Languages)
                items.SetEnumChecked(lang, true);

            //combobox výchozí jazyk
            cbDefaultLanguage.ItemsSource = null;
            // The options are rebuilt from the checked languages before the stored AppLang is
            // selected. With languages {en, cs} and AppLang ru, the list is cs, en, ru is not
            // found, and index 0 selects cs.
            checkComboBoxItems.Clear();
            cbDefaultLanguage.ItemsSource = checkComboBoxItems;
            UpdateAvailableLanguages();
            SetDefaultLanguage(App.Settings.Languages.AppLang);

            // Spouštění aplikace při nastartování lze nastavit jen u lokální aplikace
            if (App.IsRemoteConfig)
            {
                tbLaunchAppHeader.Visibility = Visibility.Collapsed;
                chbLaunchApp.Visibility = Visibility.Collapsed;
            }

            // Set even when the controls are collapsed for remote configuration.
            chbLaunchApp.IsChecked = App.IsAsShell;

            // další aplikace spouštěné při startu
            startupApps = LorroTra.X.Json.Clone<List<RunAppParams>>(App.Settings.StartupApps);
            dgStartupApps.ItemsSource = startupApps;

            // ovládání aplikace myší
            chbHideCursor.IsChecked = App.Settings.Cursor.HideCursor;
            chbDisableRightButton.IsChecked = App.Settings.Mouse.DisableRightButton;

            // Re-enabled only after every control holds its stored value.
            CanRaiseModifySettingsEvent = true;
        }

        /// <summary>
        /// Rebuilds the language list from checked entries, in the order of items. If
        /// GetSelectedLanguage yields none, it stores C.App.DefaultAppLang. It clones startupApps
        /// again, so later panel edits don't alter the saved list.
        /// </summary>
        public override void UpdateSettings()
        {
            base.UpdateSettings();

            // záchranný systém
            App.Settings.AutoBack.Enabled = chbAutobackEnabled.IsChecked.Value;
            // Keeps the stored interval if the IntegerUpDown has been cleared to null.
            App.Settings.AutoBack.Interval = numAutoBackInterval.Value ?? App.Settings.AutoBack.Interval;

            // jazyková podpora
            App.Settings.Languages.Languages.Clear();
            foreach (EnumCheckBoxItem<Lang> item in items)
            {
                if (item.IsChecked)
                    App.Settings.Languages.Languages.Add(item.Value);
            }

            // výchozí jazyková podpora
            Lang selectedAppLang = GetSelectedLanguage();
            // none is returned only when the default-language combobox has no options, which
            // happens when no language is checked.
            if (selectedAppLang == Lang.none)
                App.Settings.Languages.AppLang = C.App.DefaultAppLang;
            else
                App.Settings.Languages.AppLang = selectedAppLang;

            // další aplikace spouštěné při startu
            App.Settings.StartupApps = LorroTra.X.Json.Clone<List<RunAppParams>>(startupApps);

            // ovládání aplikace myší
            App.Settings.Cursor.HideCursor = chbHideCursor.IsChecked.Value;
            App.Settings.Mouse.DisableRightButton = chbDisableRightButton.IsChecked.Value;
        }

        /// <summary>
        /// Uses the same filter as UpdateSettings but writes nothing. The result follows the order
        /// of items, for example cs before en.
        /// </summary>
        public List<Lang> GetLanguagesList()
        {
            List<Lang> ret = new List<Lang>();

            foreach (EnumCheckBoxItem<Lang> item in items)
            {
                if (item.IsChecked)
                    ret.Add(item.Value);
            }

            return ret;
        }

        #endregion

        #region " Private functions "

        #region Výchozí jazyk

        /// <summary>
        /// Adds new item objects holding only Value. Any object selected earlier is therefore gone,
        /// and callers must read the selection before this call and restore it by value afterwards.
        /// </summary>
        private void UpdateAvailableLanguages()
        {
            checkComboBoxItems.Clear();
            foreach (EnumCheckBoxItem<Lang> item in items)
            {
                if (item.IsChecked)
                {
                    checkComboBoxItems.Add(new EnumCheckBoxItem<Lang>()
                    {
                        Value = item.Value
                    });
                }
            }
        }

        /// <summary>
        /// With nothing selected but options present, it returns the value of the first entry in
        /// cbLanguages' item list. With no options it returns Lang.none.
        /// </summary>
        private Lang GetSelectedLanguage()
        {
            if (cbDefaultLanguage.SelectedItem == null)
            {
                if (cbDefaultLanguage.Items.Count > 0)
                    return (cbLanguages.Items[0] as EnumCheckBoxItem<Lang>).Value;
                else
                    return Lang.none;
            }
            else
            {
                return (cbDefaultLanguage.SelectedItem as EnumCheckBoxItem<Lang>).Value;
            }
        }

        /// <summary>
        /// Matches by Value, not by reference, because UpdateAvailableLanguages recreates the
        /// items. If there is no match it falls back to the first option. An empty list leaves
        /// nothing selected.
        /// </summary>
        private void SetDefaultLanguage(Lang defaultLanguage)
        {
            foreach (EnumCheckBoxItem<Lang> item in cbDefaultLanguage.Items)
            {
                if (item.Value == defaultLanguage)
                {
                    cbDefaultLanguage.SelectedItem = item;
                    break;
                }
            }

            if (cbDefaultLanguage.SelectedItem == null)
            {
                if (cbDefaultLanguage.Items.Count > 0)
                    cbDefaultLanguage.SelectedIndex = 0;
            }
        }

        private void AutoBackEnabled_Checked(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void numAutoBackInterval_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RaiseModifySettingsEvent();
        }

        #endregion Výchozí jazyk

        #region Jazyková podpora

        /// <summary>
        /// The order matters: the current default is read before UpdateAvailableLanguages clears
        /// the options, then reselected by value. With cs and en checked and en as default,
        /// unchecking en leaves only cs, en is not found, and cs becomes the default.
        /// </summary>
        private void cbLanguages_ItemSelectionChanged(object sender, Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs e)
        {
            if (CanRaiseModifySettingsEvent)
            {
                RaiseModifySettingsEvent();
                Lang selectedLang = GetSelectedLanguage();
                UpdateAvailableLanguages();
                SetDefaultLanguage(selectedLang);
            }
        }

        #endregion Jazyková podpora

        #region Při nastartování spustit aplikaci

        private void cbDefaultLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Launch-at-boot takes effect only after the settings are saved and the computer restarts,
        /// so the user is told so.
        /// </summary>
        private void LaunchAppEnabled_Checked(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();

            MessageBox.Show(App.ConfigText("Uložte nastavení a restartujte počítač."), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        #endregion Při nastartování spustit aplikaci

        #region Další startovací aplikace

        /// <summary>
        /// A fresh RunAppParams is filled by the dialog and appended only when ShowDialog returns
        /// true. The ItemsSource is reset to null and back because List&lt;T&gt; raises no change
        /// notifications, which forces the grid to re-read the rows.
        /// </summary>
        private void llAddStartupApp_LinkClicked(object sender, RoutedEventArgs e)
        {
            RunAppParams param = new RunAppParams();

            StartupAppDialog startupAppPanel = new StartupAppDialog()
            {
                Owner = App.MainWindow
            };
            startupAppPanel.InitializeRunAppParamsCtrl(param);
            if (startupAppPanel.ShowDialog().Value)
            {
                startupAppPanel.UpdateRunAppParams(param);

                startupApps.Add(param);
                dgStartupApps.ItemsSource = null;
                dgStartupApps.ItemsSource = startupApps;
                dgStartupApps.SelectedItem = param;
                RaiseModifySettingsEvent();
            }
        }

        /// <summary>
        /// The dialog writes changes into the selected RunAppParams itself. No new object is added,
        /// and the rebinding only refreshes the displayed row.
        /// </summary>
        private void btnStartupAppEdit_Click(object sender, RoutedEventArgs e)
        {
            if (dgStartupApps.SelectedItem == null)
                return;
            RunAppParams param = dgStartupApps.SelectedItem as RunAppParams;
            if (param == null)
                return;

            StartupAppDialog startupAppPanel = new StartupAppDialog()
            {
                Owner = App.MainWindow
            };
            startupAppPanel.InitializeRunAppParamsCtrl(param);
            if (startupAppPanel.ShowDialog().Value)
            {
                startupAppPanel.UpdateRunAppParams(param);

                dgStartupApps.ItemsSource = null;
                dgStartupApps.ItemsSource = startupApps;
                dgStartupApps.SelectedItem = param;
                RaiseModifySettingsEvent();
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected entry from startupApps and rebinds the
        /// grid. If any rows remain, the first one is selected.
        /// </summary>
        private void btnStartupAppDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgStartupApps.SelectedItem == null)
                return;

            if (MessageBox.Show(App.ConfigText("Provést smazání?"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;

            // Raised after the user confirms and before the entry is removed. A declined prompt
            // leaves the settings unmarked.
            RaiseModifySettingsEvent();

            startupApps.Remove(dgStartupApps.SelectedItem as RunAppParams);

            dgStartupApps.ItemsSource = null;
            dgStartupApps.ItemsSource = startupApps;

            if (startupApps.Count > 0)
                dgStartupApps.SelectedIndex = 0;
        }

        #endregion Další startovací aplikace

        #region Ovládání aplikace myší

        /// <summary>
        /// Only reports the edit. The checkbox value is read later in UpdateSettings.
        /// </summary>
        private void chbHideCursor_Checked(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Like the cursor option, this is stored only when UpdateSettings runs.
        /// </summary>
        private void chbDisableRightButton_Checked(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        #endregion Ovládání aplikace myší

        #endregion
    }
}
