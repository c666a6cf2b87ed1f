/*
 * Shows the customer's web-configuration users in a grid, with a details panel, per-user kiosk and
 * group lists, and add, edit and delete commands. Each server call builds a WebConfigParam from
 * App settings and the logged-in WebConfigUser. It sends that through WebConfigClient
 * synchronously on the UI thread and reads the reply into a WebConfigResult whose DataSet feeds
 * the grids. The user list loads once the content is rendered; after that, each selection change
 * points the details panel at the row, fetches that user's kiosks and groups, and recomputes the
 * button states. Add and edit open WebConfigUserDialog, then reload the list and reselect the
 * affected user by its key column.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using LorroTra.WebConfigWS;
using System.Windows.Controls.Ribbon;
using System.Data;

namespace LorroTra
{
	public partial class WebConfigUsersDialog : RibbonWindow
	{
		public WebConfigUsersDialog()
		{
			InitializeComponent();
			// Strings are assigned after InitializeComponent because the named controls they fill
			// only exist once the XAML has been loaded.
			InitializeStrings();
		}

		public WebConfigUsersDialog(Window owner)
			: this()
		{
			// Chains to the parameterless constructor first, so the owner is set on an already
			// initialised window.
			Owner = owner;
		}

		public void RefreshButtons()
		{
			// Delete has its own stricter rule in CanDeleteUser, while edit and the details grid
			// only need a selection. Hidden rather than Collapsed keeps the panel's layout space
			// while nothing is selected.
			bool enabled = dgItems.SelectedItem != null;
			btnDeleteUser.IsEnabled = CanDeleteUser();
			btnEditUser.IsEnabled = enabled;
			grid.Visibility = ((!enabled) ? Visibility.Hidden : Visibility.Visible);
		}

		public void InitializeStrings()
		{
			// Every caption comes from App.ConfigText by number; the title text is a format string
			// that receives App.Title.
			Title = string.Format(App.ConfigText(561), App.Title);
			colUserID.Header = App.ConfigText(581);
			colName.Header = App.ConfigText(601);
			colType.Header = App.ConfigText(621);
			tbLogin.Text = App.ConfigText(641);
			tbEmail.Text = App.ConfigText(661);
			tbInfo.Text = App.ConfigText(681);
			tbName.Text = App.ConfigText(701);
			tbPhone.Text = App.ConfigText(721);
			tbUserType.Text = App.ConfigText(741);
			chbUnlimitedTime.Content = App.ConfigText(761);
			tbInitDate.Text = App.ConfigText(781);
			tbEndDate.Text = App.ConfigText(801);
			btnAddUser.Label = App.ConfigText(821);
			btnDeleteUser.Label = App.ConfigText(841);
			btnEditUser.Label = App.ConfigText(861);
			miExit.Header = App.ConfigText(881);
			tabHome.Header = App.ConfigText(901);
			rgUsers.Header = App.ConfigText(921);
			busy_indicator.BusyContent = App.ConfigText(941);
			colGroupName.Header = App.ConfigText(961);
			colKioskName.Header = App.ConfigText(981);
			chbAllKiosks.Content = App.ConfigText(1001);
		}

		private void LoadUsers()
		{
			WebConfigClient webConfigClient = new WebConfigClient();
			webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;
			try
			{
				WebConfigParam webConfigParam = new WebConfigParam();
				webConfigParam.CustomerID = App.UserSettings.WebConfig.CustomerID;
				webConfigParam.Login = App.WebConfigLogin.WebConfigUser.Login;
				webConfigParam.Password = App.WebConfigLogin.WebConfigUser.Password;
				webConfigParam.System_MAC = X.Sys.MAC;
				webConfigParam.AppToken = App.Token;
				webConfigParam.AppID = (int)App.Type;
				// The service call returns its reply string directly, so it blocks the UI thread;
				// the busy indicator is raised and App.DoEvents is called beforehand.
				busy_indicator.IsBusy = true;
				App.DoEvents();
				string s = webConfigClient.GetUserList(X.Json.SecureSerializeToString(webConfigParam, WebConfigConst.WEB_PARAM_PASSWORD));
				busy_indicator.IsBusy = false;
				WebConfigResult webConfigResult = X.Json.SecureDeserializeFromString<WebConfigResult>(s, WebConfigConst.WEB_RESULT_PASSWORD);
				// A null reply or a false Result clears the grid instead of leaving a stale list,
				// and shows an error text.
				if (webConfigResult == null || !webConfigResult.Result)
				{
					dgItems.ItemsSource = null;
					MessageBox.Show(App.ConfigText(1021), App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				else
				{
					// Only the first table of the reply's DataSet is shown.
					dgItems.ItemsSource = webConfigResult.DataSet.Tables[0].DefaultView;
				}
			}
			catch (Exception ex)
			{
				// The busy indicator must also be reset here, because a throwing call skips the
				// reset that follows it.
				busy_indicator.IsBusy = false;
				App.ReportException(ex);
			}
		}

		private void AddUser()
		{
			// -1 is passed as the user id for a new user; after OK, the dialog's UserID must be
			// non-negative before the list is reloaded.
			WebConfigUserDialog webConfigUserDialog = new WebConfigUserDialog(this, -1);
			bool? flag = webConfigUserDialog.ShowDialog();
			if (flag.GetValueOrDefault() && flag.HasValue && webConfigUserDialog.UserID >= 0)
			{
				LoadUsers();
				// After the reload, the new row is found by comparing the key column with the
				// returned id. Selecting it drives dgItems_SelectionChanged, which loads its
				// kiosks and groups.
				foreach (DataRowView item in dgItems.Items)
				{
					int num = Convert.ToInt32(item["4A4B48454B47715750474453424C7048424C"]);
					if (webConfigUserDialog.UserID == num)
					{
						dgItems.SelectedItem = item;
						break;
					}
				}
			}
		}

		private void EditUser()
		{
			// -1 is the fallback when no row is selected and also serves as the no-user marker, so
			// a double-click with nothing selected does nothing.
			int @int = dgItems.GetInt("4A4B48454B47715750474453424C7048424C", -1);
			if (@int != -1)
			{
				WebConfigUserDialog webConfigUserDialog = new WebConfigUserDialog(this, @int);
				if (webConfigUserDialog.ShowDialog().Value)
				{
					LoadUsers();
					// The same id that opened the dialog is used to find the edited row again once
					// the list is reloaded.
					foreach (DataRowView item in dgItems.Items)
					{
						int num = Convert.ToInt32(item["4A4B48454B47715750474453424C7048424C"]);
						if (@int == num)
						{
							dgItems.SelectedItem = item;
							break;
						}
					}
				}
			}
		}

		private void DeleteUser()
		{
			int @int = dgItems.GetInt("4A4B48454B47715750474453424C7048424C", -1);
			if (@int != -1)
			{
				MessageBoxResult messageBoxResult = MessageBox.Show(App.ConfigText(1041), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
				if (messageBoxResult == MessageBoxResult.Yes)
				{
					WebConfigClient webConfigClient = new WebConfigClient();
					webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;
					try
					{
						WebConfigParam webConfigParam = new WebConfigParam();
						webConfigParam.CustomerID = App.UserSettings.WebConfig.CustomerID;
						webConfigParam.Login = App.WebConfigLogin.WebConfigUser.Login;
						// Unlike the other requests, this one also carries the logged-in user's
						// own UserID alongside User_UserID, which names the user to delete.
						webConfigParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
						webConfigParam.Password = App.WebConfigLogin.WebConfigUser.Password;
						webConfigParam.System_MAC = X.Sys.MAC;
						webConfigParam.AppToken = App.Token;
						webConfigParam.AppID = (int)App.Type;
						webConfigParam.User_UserID = @int;
						busy_indicator.IsBusy = true;
						App.DoEvents();
						string s = webConfigClient.DeleteUser(X.Json.SecureSerializeToString(webConfigParam, WebConfigConst.WEB_PARAM_PASSWORD));
						busy_indicator.IsBusy = false;
						WebConfigResult webConfigResult = X.Json.SecureDeserializeFromString<WebConfigResult>(s, WebConfigConst.WEB_RESULT_PASSWORD);
						if (webConfigResult == null || !webConfigResult.Result)
						{
							dgItems.ItemsSource = null;
							MessageBox.Show(App.ConfigText(1021), App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
						}
						else
						{
							// The delete reply carries the updated list, so the grid is filled
							// from it without a separate LoadUsers call, and the first row is
							// selected when any rows remain.
							dgItems.ItemsSource = webConfigResult.DataSet.Tables[0].DefaultView;
							if (dgItems.Items.Count > 0)
							{
								dgItems.SelectedIndex = 0;
							}
						}
					}
					catch (Exception ex)
					{
						busy_indicator.IsBusy = false;
						App.ReportException(ex);
					}
				}
			}
		}

		/// <summary>
		/// Refuses deletion when nothing is selected, when the selection is the logged-in user, or
		/// when the selected row has 0 in the second checked column while at most one listed row
		/// has 0 there. Example: with rows valued 0, 0 and 2 and a 0 row selected, the count is 2
		/// and deletion is allowed; with rows valued 0 and 2, the count is 1 and it is refused.
		/// </summary>
		private bool CanDeleteUser()
		{
			int @int = dgItems.GetInt("4A4B48454B47715750474453424C7048424C", -1);
			if (@int == -1)
			{
				return false;
			}
			if (@int == App.WebConfigLogin.WebConfigUser.UserID)
			{
				return false;
			}
			// A nonzero value here skips the count entirely and allows deletion.
			int int2 = dgItems.GetInt("504342455750474453424C7066474C5142", 0);
			if (int2 == 0)
			{
				int num = 0;
				foreach (DataRowView item in dgItems.Items)
				{
					if (Convert.ToInt32(item["504342455750474453424C7066474C5142"]) == 0)
					{
						num++;
					}
				}
				if (num <= 1)
				{
					return false;
				}
			}
			return true;
		}

		private void LoadUserKiosksAndGroups()
		{
			// Runs on every selection change, so each selection costs one server round trip. When
			// no row is selected nothing is fetched, and the kiosk and group grids keep their
			// previous contents.
			int @int = dgItems.GetInt("4A4B48454B47715750474453424C7048424C", -1);
			if (@int != -1)
			{
				WebConfigClient webConfigClient = new WebConfigClient();
				webConfigClient.Url = App.UserSettings.WebConfig.ServerUrl;
				try
				{
					WebConfigParam webConfigParam = new WebConfigParam();
					webConfigParam.CustomerID = App.UserSettings.WebConfig.CustomerID;
					webConfigParam.Login = App.WebConfigLogin.WebConfigUser.Login;
					webConfigParam.Password = App.WebConfigLogin.WebConfigUser.Password;
					webConfigParam.System_MAC = X.Sys.MAC;
					webConfigParam.AppToken = App.Token;
					webConfigParam.AppID = (int)App.Type;
					webConfigParam.User_UserID = @int;
					busy_indicator.IsBusy = true;
					App.DoEvents();
					string s = webConfigClient.GetKiosksAndGroupsInUserList(X.Json.SecureSerializeToString(webConfigParam, WebConfigConst.WEB_PARAM_PASSWORD));
					busy_indicator.IsBusy = false;
					WebConfigResult webConfigResult = X.Json.SecureDeserializeFromString<WebConfigResult>(s, WebConfigConst.WEB_RESULT_PASSWORD);
					if (webConfigResult == null || !webConfigResult.Result)
					{
						dgKiosks.ItemsSource = null;
						dgGroups.ItemsSource = null;
						MessageBox.Show(App.ConfigText(1021), App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					else
					{
						// Both tables are looked up by name in the same reply, one for each grid.
						dgKiosks.ItemsSource = webConfigResult.DataSet.Tables["4F514A4B425770504A48"].DefaultView;
						dgGroups.ItemsSource = webConfigResult.DataSet.Tables["4F514A4B425770504A47"].DefaultView;
					}
				}
				catch (Exception ex)
				{
					busy_indicator.IsBusy = false;
					App.ReportException(ex);
				}
			}
		}

		private void miExit_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void btnDeleteUser_Click(object sender, RoutedEventArgs e)
		{
			DeleteUser();
			// Buttons are refreshed after the delete because the list and the selection may have
			// changed.
			RefreshButtons();
		}

		private void btnAddUser_Click(object sender, RoutedEventArgs e)
		{
			AddUser();
			RefreshButtons();
		}

		private void dgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The details panel binds to the selected DataRowView; a null selection leaves it
			// without data, which matches the hidden state set by RefreshButtons.
			grid.DataContext = dgItems.SelectedItem;
			LoadUserKiosksAndGroups();
			RefreshButtons();
		}

		private void btnEditUser_Click(object sender, RoutedEventArgs e)
		{
			EditUser();
		}

		private void dgItems_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			EditUser();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.ScaleAndCenterOverOwner(0.9, 0.9);
		}

		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);
			// The first column is fixed at 300 units. The blocking data load happens here rather
			// than in the constructor or Loaded, so the window is already shown when the request
			// starts.
			mainGrid.ColumnDefinitions[0].Width = new GridLength(300.0);
			App.DoEvents();
			LoadUsers();
			App.DoEvents();
			RefreshButtons();
		}
	}
}
