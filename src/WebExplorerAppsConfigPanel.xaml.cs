/*
 * Settings panel for the web explorer's application list, with an enable checkbox and a grid.
 * InitializeControls gives the grid a JSON clone of the stored collection; the add, edit and
 * delete handlers change only that copy. UpdateSettings writes a fresh clone back, so the grid and
 * App.Settings never share the same objects.
 */
using System.Windows;
using System.Windows.Controls;
using LorroTra.X;

namespace LorroTra
{
	// WebExplorerAppsConfigPanel
	public partial class WebExplorerAppsConfigPanel : ConfigPanel
	{
		WebExplorerApplicationsCollection vars = null;
		// Constructor
		public WebExplorerAppsConfigPanel()
		{
			InitializeComponent();
		}
		
		// InitializeStrings
		public override void InitializeStrings()
		{
			base.InitializeStrings();
			tbTitle.Text = App.ConfigText(ConfigTextId.WebAppsTab);
			chbEnabled.Content = App.ConfigText(ConfigTextId.WebExplorerAppEnabled);
			tbStartupAppsList.Text = App.ConfigText(ConfigTextId.WebExplorerAppsList);
			llAddStartupApp.Text = App.ConfigText(ConfigTextId.WebExplorerAppAdd);
			dgcFilePath.Header = App.ConfigText(ConfigTextId.WebExplorerAppUrl);
			dgcTitle.Header = App.ConfigText(ConfigTextId.WebExplorerAppTitle);
		}
		
		// InitializeControls
		public override void InitializeControls()
		{
			base.InitializeControls();
			// The flag is cleared while controls are filled from settings and set again
			// afterwards.
			CanRaiseModifySettingsEvent = false;
			// Aplikace
			chbEnabled.IsChecked = App.Settings.WebExplorer.Apps.Enabled;
			// The grid edits a deep copy, so changes reach the settings only through
			// UpdateSettings.
			vars = Json.Clone<WebExplorerApplicationsCollection>(App.Settings.WebExplorer.Apps.Applications);
			dgStartupApps.ItemsSource = vars;
			InitStartupAppsList();
			CanRaiseModifySettingsEvent = true;
		}
		
		void InitStartupAppsList()
		{
			
		}
		
		// UpdateSettings
		public override void UpdateSettings()
		{
			base.UpdateSettings();
			
			// Aplikace
			App.Settings.WebExplorer.Apps.Enabled = chbEnabled.IsChecked.Value;
			// Cloning again keeps later grid edits from changing the stored settings directly.
			App.Settings.WebExplorer.Apps.Applications = Json.Clone<WebExplorerApplicationsCollection>(vars);
		}
		
		void EnabledOnClick(object sender, RoutedEventArgs e)
		{
			RaiseModifySettingsEvent();
			InitStartupAppsList();
		}
		
		// LinkAddClick
		void llAddStartupApp_LinkClicked(object sender, RoutedEventArgs e)
		{
			var wea = new WebExplorerApplication();
			var dlg = new WebExplorerApplicationDialog { Owner = App.MainWindow };
			dlg.SetWebExplorerApp(wea);
			// The new entry is added to the list only when the dialog returns true; cancelling
			// discards it.
			if (dlg.ShowDialog().Value)
			{
				dlg.UpdateWebExplorerApp(wea);
				vars.Add(wea);
				// Reassigning ItemsSource through null makes the grid rebind and show the changed
				// collection.
				dgStartupApps.ItemsSource = null;
				dgStartupApps.ItemsSource = vars;
				dgStartupApps.SelectedItem = wea;
				RaiseModifySettingsEvent();
			}
		}
		
		// btnStartupAppEdit_Click
		void btnStartupAppEdit_Click(object sender, RoutedEventArgs e)
		{
			if(dgStartupApps.SelectedItem==null)return;
			var wea = dgStartupApps.SelectedItem as WebExplorerApplication;
			if(wea==null)return;
			var dlg = new WebExplorerApplicationDialog { Owner = App.MainWindow };
			dlg.SetWebExplorerApp(wea);
			if (dlg.ShowDialog().Value)
			{
				// The dialog's values are written into the selected object in place, and only when
				// the dialog is confirmed.
				dlg.UpdateWebExplorerApp(wea);
				dgStartupApps.ItemsSource = null;
				dgStartupApps.ItemsSource = vars;
				dgStartupApps.SelectedItem = wea;
				RaiseModifySettingsEvent();
			}
		}
		
		// btnStartupAppDelete_Click
		void btnStartupAppDelete_Click(object sender, RoutedEventArgs e)
		{
			if(dgStartupApps.SelectedItem==null)return;
			var r = MessageBox.Show(App.ConfigText(ConfigTextId.WebExplorerAppDeleteQuestion), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
			if (r != MessageBoxResult.Yes)
				return;
			RaiseModifySettingsEvent();
			vars.Remove(dgStartupApps.SelectedItem as WebExplorerApplication);
			dgStartupApps.ItemsSource = null;
			dgStartupApps.ItemsSource = vars;
			// After a deletion the first row is selected, or nothing when the list is empty.
			if (vars.Count > 0)
				dgStartupApps.SelectedIndex = 0;
		}
	}
}
