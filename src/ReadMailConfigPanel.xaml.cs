using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
	/// <summary>
	/// The read mail configuration panel.
	/// </summary>
	public partial class ReadMailConfigPanel : ConfigPanel
	{
		#region Fields

		/// <summary>
		/// The collection of supported mail providers.
		/// </summary>
		private MailProviderCollection mailProviders;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a read mail configuration panel.
		/// </summary>
		public ReadMailConfigPanel()
		{
			this.mailProviders = null;

			InitializeComponent();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes all strings of the read mail configuration panel.
		/// </summary>
		public override void InitializeStrings()
		{
			base.InitializeStrings();

			// Static Controls Text
			this.tbTitle.Text = App.ConfigText(StringResources.ConfigIdReadMailTitle);

			this.tbMailProvidersHeader.Text = App.ConfigText(StringResources.ConfigIdReadMailListHeader);

			this.lnkAdd.Text = App.ConfigText(StringResources.CmdAdd);
			this.lnkDel.Text = App.ConfigText(StringResources.CmdRemove);

			this.colEnabled.Header = App.ConfigText(StringResources.ConfigIdReadMailColumnEnabled);
			this.colName.Header = App.ConfigText(StringResources.ConfigIdReadMailColumnName);
			this.colServer.Header = App.ConfigText(StringResources.GenericServer);
			this.colPort.Header = App.ConfigText(StringResources.GenericPort);
			this.colSsl.Header = App.ConfigText(StringResources.ConfigIdReadMailColumnSsl);

			this.chbShowMailPrintEnabled.Content = App.ConfigText(StringResources.ConfigIdReadMailEnablePopUp);
			this.chbUserPOP3Server.Content = App.ConfigText(StringResources.ConfigIdReadMailPOP3ServerSelectable);
		}

		/// <summary>
		/// Initializes all controls of the read mail configuration panel.
		/// </summary>
		public override void InitializeControls()
		{
			base.InitializeControls();

			// Suppress change notifications while the controls are filled from the stored
			// settings, so loading the panel does not mark the settings as modified.
			this.CanRaiseModifySettingsEvent = false;

			this.mailProviders = new MailProviderCollection();
			this.mailProviders.Read(App.Settings.Mail.MailProviders);
			// Handlers are attached only after Read has filled the collection, so the initial load
			// raises no change events.
			this.mailProviders.CollectionChanged += new NotifyCollectionChangedEventHandler(mailProviders_CollectionChanged);
			this.mailProviders.MailProviderChangedEvent += new MailProviderChangedDelegate(mailProviders_MailProviderChanged);

			// The grid edits the working collection directly; nothing reaches App.Settings until
			// UpdateSettings copies it back.
			this.dgItems.ItemsSource = this.mailProviders;

			this.chbUserPOP3Server.IsChecked = App.Settings.Mail.UserPOP3ServerEnabled;
			this.chbShowMailPrintEnabled.IsChecked = App.Settings.Mail.ShowMailPrintEnabled;

			this.UpdateButtons();

			// Re-enabled only after every control holds its stored value; any change from here on
			// flags the settings as modified.
			this.CanRaiseModifySettingsEvent = true;
		}

		/// <summary>
		/// Updates the mail settings.
		/// </summary>
		public override void UpdateSettings()
		{
			base.UpdateSettings();

			// Stores a list built from the working collection in place of the stored one, so edits
			// made in the grid become the new provider list.
			App.Settings.Mail.MailProviders = this.mailProviders.ToList();
			// IsChecked is a nullable bool; Value assumes the check boxes are two-state and never
			// null.
			App.Settings.Mail.UserPOP3ServerEnabled = this.chbUserPOP3Server.IsChecked.Value;
			App.Settings.Mail.ShowMailPrintEnabled = this.chbShowMailPrintEnabled.IsChecked.Value;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Updates the buttons.
		/// </summary>
		private void UpdateButtons()
		{
			this.lnkDel.IsEnabled = (this.dgItems.SelectedItems.Count > 0);

			// Refresh redraws rows whose provider values changed without a collection change, such
			// as an edited name.
			this.dgItems.Items.Refresh();
		}

		#endregion

		#region Control Events

		/// <summary>
		/// Adds a new mail provider.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached.</param>
		/// <param name="e">The event data.</param>
		private void lnkAdd_LinkClicked(object sender, RoutedEventArgs e)
		{
			// Detach the grid before adding and reattach it afterwards, so the grid rebuilds its
			// rows from the changed collection.
			this.dgItems.ItemsSource = null;

			MailProvider mailProvider = new MailProvider();
			this.mailProviders.Add(mailProvider);

			this.dgItems.ItemsSource = this.mailProviders;

			this.dgItems.SelectedItem = mailProvider;

			// Scroll to the new row at column 1 so the just-added provider is visible and selected
			// for editing.
			this.dgItems.ScrollIntoView(mailProvider, this.dgItems.Columns[1]);

			this.RaiseModifySettingsEvent();

			this.UpdateButtons();
		}

		/// <summary>
		/// Deletes the selected mail provider.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached.</param>
		/// <param name="e">The event data.</param>
		private void lnkDel_LinkClicked(object sender, RoutedEventArgs e)
		{
			// Nothing is selected, so there is nothing to delete and no confirmation is shown.
			if (this.dgItems.SelectedItems.Count == 0) return;

			string msg = "";

			if (this.dgItems.SelectedItems.Count == 1)
				msg = App.ConfigText(StringResources.ConfigTextConfirmSelectionDelete);
			else
				msg = App.ConfigText(StringResources.ConfigTextConfirmSelectionDeleteAll);

			// The default button is No, so pressing Enter does not delete anything.
			if (MessageBox.Show(msg, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No)
				== MessageBoxResult.Yes)
			{
				// Always remove item 0 of the live selection: removing a provider drops it from
				// SelectedItems, so the loop ends once the selection is empty.
				while (this.dgItems.SelectedItems.Count > 0)
				{
					MailProvider mailProvider = (MailProvider)this.dgItems.SelectedItems[0];
					this.mailProviders.Remove(mailProvider);
				}

				// Rebind the grid so it drops the deleted rows and the stale selection.
				this.dgItems.ItemsSource = null;
				this.dgItems.ItemsSource = this.mailProviders;

				this.RaiseModifySettingsEvent();

				this.UpdateButtons();
			}
		}
		
		/// <summary>
		/// Opens a form to set the name of the mail provider.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached.</param>
		/// <param name="e">The event data.</param>
		private void lnkName_LinkClicked(object sender, RoutedEventArgs e)
		{
			if (this.dgItems.SelectedItem == null) return;

			// The name editor works on one provider at a time, so a multi-selection is rejected
			// with an error.
			if (this.dgItems.SelectedItems.Count > 1)
			{
				MessageBox.Show(App.ConfigText(StringResources.ConfigTextSelectionIsRequired), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			else
			{
				MailProvider mailProvider = (MailProvider)this.dgItems.SelectedItem;

				// The dictionary window edits the provider's NameDictionary directly; the grid
				// only needs to be redrawn afterwards.
				TextDictionaryWindow textDictionaryWindow = new TextDictionaryWindow(mailProvider.NameDictionary, Application.Current.MainWindow, "", true, TextDictionaryWindowButtonType.None, null);

				if (textDictionaryWindow.ShowDialog().GetValueOrDefault())
				{
					// Remember the row before rebinding, because resetting ItemsSource clears the
					// selection.
					int index = this.dgItems.SelectedIndex;

					this.dgItems.ItemsSource = null;
					this.dgItems.ItemsSource = this.mailProviders;
					this.dgItems.SelectedIndex = index;

					this.RaiseModifySettingsEvent();
				}
			}
		}

		/// <summary>
		/// Raises the modify settings event when modifying the read mail list.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event data.</param>
		private void mailProviders_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.RaiseModifySettingsEvent();
		}

		/// <summary>
		/// Raises the modify settings event when modifying a mail provider.
		/// </summary>
		/// <param name="mailProviders">The mail providers.</param>
		/// <param name="mailProvider">The mail provider.</param>
		private void mailProviders_MailProviderChanged(MailProviderCollection mailProviders,
			MailProvider mailProvider)
		{
			this.RaiseModifySettingsEvent();
		}

		/// <summary>
		/// Occurs when the selection has changed.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached.</param>
		/// <param name="e">The event data.</param>
		private void dgItems_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			this.UpdateButtons();
		}

		/// <summary>
		/// Raises the modify settings event when changing the server selection setting.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached.</param>
		/// <param name="e">The event data.</param>
		private void chbUserPOP3Server_Click(object sender, RoutedEventArgs e)
		{
			this.RaiseModifySettingsEvent();
		}

		/// <summary>
		/// Raises the modify settings event when changing the mail print setting.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached.</param>
		/// <param name="e">The event data.</param>
		private void chbShowMailPrintEnabled_Click(object sender, RoutedEventArgs e)
		{
			this.RaiseModifySettingsEvent();
		}

		#endregion
	}
}
