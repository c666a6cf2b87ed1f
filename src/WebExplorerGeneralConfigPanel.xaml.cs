using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// The web explorer's own page of the configurator: tabs, new windows, search, bars and the
    /// other general options of App.Settings.WebExplorer.
    /// </summary>
    public partial class WebExplorerGeneralConfigPanel : ConfigPanel
    {
        List<string> newWindowPolicyExceptions;
        BrowsingHistoryOptions browsingHistoryOptions;
        BrowsingHistorySelectedElements browsingHistoryElements;

        public WebExplorerGeneralConfigPanel()
        {
            InitializeComponent();
        }

        public override void InitializeStrings()
        {
            base.InitializeStrings();
            tbTitle.Text = App.ConfigText("ConfigWindow__MenuItem_WebExplorer");
            tbMaxTabs.Text = App.ConfigText("WebExplorer_MaxTabs");
            chbHideTabs.Content = App.ConfigText("WebExplorer_HideTabs");
            chbLastTabClose.Content = App.ConfigText("WebExplorer_LastTabClose");
            tbNewWindowPolicy.Text = App.ConfigText("WebExplorer_NewWindowPolicy");
            btnNewWindowPolicyExceptions.Content = App.ConfigText("WebExplorer_NewWindowPolicyExceptions");
            tbSearchProvider.Text = App.ConfigText("WebExplorer_SearchProvider");
            chbBrowserAddressBarVisible.Content = App.ConfigText("WebExplorer_BrowserAddressBarVisible");
            chbBrowserSearchBarVisible.Content = App.ConfigText("WebExplorer_BrowserSearchBarVisible");
            chbBrowserTextBarVisible.Content = App.ConfigText("WebExplorer_BrowserTextBarVisible");
            chbShowContextMenu.Content = App.ConfigText("WebExplorer_ShowContextMenu");
            chbShowScriptErrors.Content = App.ConfigText("WebExplorer_ShowScriptErrors");
            chbRefreshAfterZoom.Content = App.ConfigText("WebExplorer_RefreshAfterZoom");
            chbShowPdfPopup.Content = App.ConfigText("WebExplorer_ShowPdfPopup");
            chbCanSendMail.Content = App.ConfigText("WebExplorer_CanSendMail");
            chbDisableEditMailAddress.Content = App.ConfigText("WebExplorer_DisableEditMailAddress");
            chbDeleteStartApp.Content = App.ConfigText("WebExplorer_DeleteStartApp");
            chbDeleteAutoback.Content = App.ConfigText("WebExplorer_DeleteAutoback");
            btnBrowsingHistoryOptions.Content = App.ConfigText("WebExplorer_BrowsingHistoryOptions");
        }

        public override void InitializeControls()
        {
            base.InitializeControls();
            CanRaiseModifySettingsEvent = false;
            WebExplorerSettings settings = App.Settings.WebExplorer;
            txtMaxTabs.Text = settings.MaxTabs.ToString();
            chbHideTabs.IsChecked = settings.HideTabs;
            chbLastTabClose.IsChecked = settings.LastTabClose;
            cbNewWindowPolicy.SelectedEnumValue = settings.NewWindowPolicy;
            newWindowPolicyExceptions = new List<string>(settings.NewWindowPolicyExceptions);
            cbSearchProvider.SelectedEnumValue = settings.SearchProvider;
            chbBrowserAddressBarVisible.IsChecked = settings.BrowserAddressBarVisible;
            chbBrowserSearchBarVisible.IsChecked = settings.BrowserSearchBarVisible;
            chbBrowserTextBarVisible.IsChecked = settings.BrowserTextBarVisible;
            chbShowContextMenu.IsChecked = settings.ShowContextMenu;
            chbShowScriptErrors.IsChecked = settings.ShowScriptErrors;
            chbRefreshAfterZoom.IsChecked = settings.RefreshAfterZoom;
            chbShowPdfPopup.IsChecked = settings.ShowPdfPopup;
            chbCanSendMail.IsChecked = settings.CanSendMail;
            chbDisableEditMailAddress.IsChecked = settings.DisableEditMailAddress;
            BrowsingHistorySettings history = App.Settings.BrowsingHistory;
            chbDeleteStartApp.IsChecked = history.DeleteStartApp;
            chbDeleteAutoback.IsChecked = history.DeleteAutoback;
            browsingHistoryOptions = history.Options;
            browsingHistoryElements = history.Elements;
            CanRaiseModifySettingsEvent = true;
        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();
            WebExplorerSettings settings = App.Settings.WebExplorer;
            int maxTabs;
            if (int.TryParse(txtMaxTabs.Text, out maxTabs)) settings.MaxTabs = maxTabs;
            settings.HideTabs = chbHideTabs.IsChecked == true;
            settings.LastTabClose = chbLastTabClose.IsChecked == true;
            settings.NewWindowPolicy = cbNewWindowPolicy.SelectedEnumValue;
            settings.NewWindowPolicyExceptions = new List<string>(newWindowPolicyExceptions);
            settings.SearchProvider = cbSearchProvider.SelectedEnumValue;
            settings.BrowserAddressBarVisible = chbBrowserAddressBarVisible.IsChecked == true;
            settings.BrowserSearchBarVisible = chbBrowserSearchBarVisible.IsChecked == true;
            settings.BrowserTextBarVisible = chbBrowserTextBarVisible.IsChecked == true;
            settings.ShowContextMenu = chbShowContextMenu.IsChecked == true;
            settings.ShowScriptErrors = chbShowScriptErrors.IsChecked == true;
            settings.RefreshAfterZoom = chbRefreshAfterZoom.IsChecked == true;
            settings.ShowPdfPopup = chbShowPdfPopup.IsChecked == true;
            settings.CanSendMail = chbCanSendMail.IsChecked == true;
            settings.DisableEditMailAddress = chbDisableEditMailAddress.IsChecked == true;
            BrowsingHistorySettings history = App.Settings.BrowsingHistory;
            history.DeleteStartApp = chbDeleteStartApp.IsChecked == true;
            history.DeleteAutoback = chbDeleteAutoback.IsChecked == true;
            history.Options = browsingHistoryOptions;
            history.Elements = browsingHistoryElements;
        }

        void OnClick(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        void OnNewWindowPolicyExceptionsClick(object sender, RoutedEventArgs e)
        {
            NewWindowPolicyExceptionsDialog dlg = new NewWindowPolicyExceptionsDialog() { Owner = App.MainWindow };
            dlg.SetExceptions(newWindowPolicyExceptions);
            if (dlg.ShowDialog() != true) return;
            dlg.GetExceptions(newWindowPolicyExceptions);
            RaiseModifySettingsEvent();
        }

        void OnBrowsingHistoryOptionsClick(object sender, RoutedEventArgs e)
        {
            BrowsingHistoryOptionsDialog dlg = new BrowsingHistoryOptionsDialog() { Owner = App.MainWindow };
            dlg.BN_Options = browsingHistoryOptions;
            dlg.BN_Elements = browsingHistoryElements;
            if (dlg.ShowDialog() != true) return;
            browsingHistoryOptions = dlg.BN_Options;
            browsingHistoryElements = dlg.BN_Elements;
            RaiseModifySettingsEvent();
        }
    }
}
