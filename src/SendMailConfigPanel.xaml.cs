/*
 * A settings panel for the mail feature: a list of attachment file paths and an additional
 * multi-language message. InitializeControls copies the current mail settings into local working
 * copies that the grid and text control edit. UpdateSettings copies them back into
 * App.Settings.Mail. Because of the cloning, edits never touch the stored settings until
 * UpdateSettings runs. Each edit raises the modify-settings event so the hosting panel learns of
 * the change.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using LorroTra.Properties;
using Path = System.IO.Path;
using Resources = LorroTra.Properties.Resources;

namespace LorroTra
{
	#region SENDMAIL CONFIG PANEL
	//:::::::::::::::::::::::::::::
	//:	SENDMAIL CONFIG PANEL	 :
	//:::::::::::::::::::::::::::::
	
	public partial class SendMailConfigPanel : ConfigPanel
	{
		#region CONSTRUCTOR
		//:::::::::::::::
		//:	CONSTRUCTOR :
		//:::::::::::::::
		public SendMailConfigPanel()
		{
			// The list stays null until InitializeControls runs, so the button handlers depend on
			// that call having happened first.
			m_Attachments = null;

			this.InitializeComponent();
		}
		#endregion
		
		#region STRINGS
		public override void InitializeStrings()
		{
			base.InitializeStrings();
			
			//::::::::::::::
			//:	STRINGS :
			//::::::::::::::
			this.tbTitle.Text										= App.ConfigText(142928);
			this.btnAddAttachment.Content							= App.ConfigText(143010);
			this.tbAddinsHeader.Text								= App.ConfigText(143104);
			this.tbTextLabel.Text									= App.ConfigText(143184);
			this.tbAttachmentsLabel.Text							= App.ConfigText(143258);
		}
		#endregion

		#region CONTROLS
		List<string> m_Attachments;

		public override void InitializeControls()
		{
			base.InitializeControls();
			
			// Turning the event off while controls are filled keeps loading from being reported as
			// a user change. It is turned back on at the end of this method.
			this.CanRaiseModifySettingsEvent = false;
			
			//:::::::::::::::::
			//:	INIT VALUES	 :
			//:::::::::::::::::
			m_Attachments									= X.Json.Clone<List<string>>(App.Settings.Mail.Attachments);
			this.dgAttachments.ItemsSource					= m_Attachments;
			this.txtAddText.TextDictionary					= X.Json.Clone<TextDictionary>(App.Settings.Mail.AdditionalMessage);

			// In Keyboard mode the whole add-ins section is hidden, including its header.
			if (App.Type == AppType.Keyboard)
			{
				this.tbAddinsHeader.Visibility				= Visibility.Collapsed;
				this.gridAddins.Visibility					= Visibility.Collapsed;
			}
			
			this.CanRaiseModifySettingsEvent = true;
		}
		
		public override void UpdateSettings()
		{
			base.UpdateSettings();
			
			// The values are cloned again on the way back, so the stored settings do not share the
			// list still bound to the grid.
			App.Settings.Mail.Attachments					= X.Json.Clone<List<string>>(m_Attachments);
			App.Settings.Mail.AdditionalMessage				= X.Json.Clone<TextDictionary>(this.txtAddText.TextDictionary);
		}
		#endregion
		
		#region EVENTS
		//::::::::::::::
		//:	EVENTS  :
		//::::::::::::::
		private void txtAddText_ModifyDataEvent(object sender, RoutedEventArgs e)
		{
			//:	Notify caller of options changes
			RaiseModifySettingsEvent();
		}
		
		/// <summary>
		/// Replaces the path in the selected row with a newly chosen file. If no row is selected,
		/// the choice is dropped after the dialog closes.
		/// </summary>
		private void btnBrowse_Click(object sender, RoutedEventArgs e)
		{
			//:	Get a new file
			string FileName = X.IO.BrowseFile(""); 
			if(!X.String.IsEmpty(FileName))
			{
				int SelectedIndex = this.dgAttachments.SelectedIndex;
				if(SelectedIndex < 0 || SelectedIndex >= m_Attachments.Count)
					return;
				m_Attachments[SelectedIndex] = FileName;
				
				// A plain List gives the grid no change notice, so clearing and reassigning
				// ItemsSource forces it to reread the list.
				this.dgAttachments.ItemsSource = null;
				this.dgAttachments.ItemsSource = m_Attachments;
				
				// Resetting ItemsSource clears the selection, so the edited row is selected again.
				this.dgAttachments.SelectedIndex = SelectedIndex;
				
				RaiseModifySettingsEvent();
			}
		}

		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			// With no selected row, SelectedIndex would be -1 and RemoveAt would throw.
			if(m_Attachments.Count == 0 || this.dgAttachments.SelectedItem == null)
				return;

			// Removal happens only after the user confirms with Yes.
			MessageBoxResult result = MessageBox.Show(App.ConfigText(5510), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
			if (result == MessageBoxResult.Yes)
			{
				m_Attachments.RemoveAt(this.dgAttachments.SelectedIndex);
				
				this.dgAttachments.ItemsSource = null;
				this.dgAttachments.ItemsSource = m_Attachments;
				
				RaiseModifySettingsEvent();
			}
		}
		
		private void btnAddAttachment_Click(object sender, RoutedEventArgs e)
		{
			string FileName = X.IO.BrowseFile(""); 
			
			if(!X.String.IsEmpty(FileName))
			{
				m_Attachments.Add(FileName);
				
				this.dgAttachments.ItemsSource = null;
				this.dgAttachments.ItemsSource = m_Attachments;
				
				// The newly added row is the last one, so it is selected.
				this.dgAttachments.SelectedIndex = m_Attachments.Count - 1;
				
				RaiseModifySettingsEvent();
			}
		}
		#endregion
	}
	#endregion
}
