/*
 * Shows a window listing the kiosks that a web service reports as not yet assigned to a given
 * user, and returns the IDs the person selects. Loading waits until the content is first rendered
 * and runs only when a user ID came through the two-argument constructor. Otherwise the list stays
 * empty. The caller reads SelectedKiosks after the dialog closes with a true result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using LorroTra;

namespace LorroTra
{
	/// <summary>
	/// Interaction logic for AddKioskToUserDialog.xaml
	/// </summary>
	public partial class AddKioskToUserDialog : Window
	{
		private int userId;

		/// <summary>
		/// Reads the Kit_KioskID column of each selected row, so it depends on cbKiosks being bound
		/// to the DataView set in LoadKiosks.
		/// </summary>
		public List<int> SelectedKiosks
		{
			get
			{
				List<int> result = new List<int>();

				for (int i = 0; i < cbKiosks.SelectedItems.Count; i++)
				{
					System.Data.DataRowView item = cbKiosks.SelectedItems[i] as System.Data.DataRowView;
					result.Add(Convert.ToInt32(item["Kit_KioskID"]));
				}

				return result;
			}
		}

		public AddKioskToUserDialog()
		{
			// A value of -1 means no user, and LoadKiosks then skips the service call.
			userId = -1;

			InitializeComponent();

			ApplyTexts();
		}

		public AddKioskToUserDialog(Window owner, int user_id) : this()
		{
			Owner = owner;
			userId = user_id;
		}

		private void ApplyTexts()
		{
			Title = String.Format(App.ConfigText("RES_ADD_KIOSKS_WINDOW_TITLE"), App.Title);
			tbSelectKiosk.Text = App.ConfigText("RES_INFO_SELECT_KIOSK");
			btnCancel.Content = App.ConfigText("cmnRES__CANCEL_");
			btnOK.Content = App.ConfigText("cmnRES__OK_");
		}

		private void LoadKiosks()
		{
			if (userId == -1) return;

			LorroTra.WebConfigWS.WebConfigClient client = new LorroTra.WebConfigWS.WebConfigClient();
			client.Url = App.UserSettings.WebConfig.ServerUrl;

			try
			{
				WebConfigParam w_params = new WebConfigParam();

				w_params.CustomerID	= App.UserSettings.WebConfig.CustomerID;
				w_params.Login = App.WebConfigLogin.WebConfigUser.Login;
				w_params.Password = App.WebConfigLogin.WebConfigUser.Password;
				w_params.System_MAC = X.Sys.MAC;
				w_params.AppToken = App.Token;
				w_params.AppID = (int)App.Type;

				w_params.User_UserID = userId;

				// Request parameters go out through password-based serialization, and the reply is
				// decoded with a separate result password.
				string wc_result = client.GetKiosksNotInUserList(X.Json.SecureSerializeToString(w_params, WebConfigConst.WEB_PARAM_PASSWORD));

				WebConfigResult wr = X.Json.SecureDeserializeFromString<WebConfigResult>(wc_result, WebConfigConst.WEB_RESULT_PASSWORD);

				// A null reply or a false Result clears the list so that no stale rows stay
				// selectable.
				if (wr == null || !wr.Result)
				{
					cbKiosks.ItemsSource = null;

                    MessageBox.Show(App.ConfigText("cmnRES_ERR_READING_DATA"), App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
					return;
				}

				// Only the first table of the returned DataSet is bound.
				cbKiosks.ItemsSource = wr.DataSet.Tables[0].DefaultView;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
			}
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// In a dialog opened with ShowDialog, setting DialogResult also closes the window.
			DialogResult = true;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);

			// Runs after the window is visible, so a slow service call happens while the dialog is
			// already shown.
			LoadKiosks();
		}
	}
}
