/*
 * Manages web-configured groups in a two-pane window: the left grid lists groups fetched from a
 * remote web service, and selecting one binds the detail panel and loads that group's kiosks into
 * the right grid. Each server call follows one pattern: build a WebConfigParam from user settings
 * and login data, serialize it with the parameter password, call WebConfigClient synchronously,
 * then deserialize the reply with the result password and bind the first table of its DataSet. A
 * busy indicator covers each call. A failed result shows a configured error message, and
 * exceptions go to App.ReportException.
 */
using System;
using System.Data;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using LorroTra.WebConfigWS;
using Json = LorroTra.X.Json;

namespace LorroTra
{
  /// <summary>
  /// WebConfigGroupsDialog
  /// </summary>
  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public partial class WebConfigGroupsDialog
  {
    /// <summary>
    /// Validate the license.
    /// </summary>
    static WebConfigGroupsDialog()
    {
      LicenseManager.Validate(typeof(WebConfigGroupsDialog));
    }

    /// <summary>
    /// Constructor. Required for InitializeComponent() call.
    /// </summary>
    public WebConfigGroupsDialog()
    {
      InitializeComponent();
      InitializeStrings();
    }

    /// <summary>
    /// Constructor with owner.
    /// </summary>
    /// <param name="owner">Owner's window.</param>
    public WebConfigGroupsDialog(Window owner)
      : this()
    {
      Owner = owner;
    }

    /// <summary>
    /// Set the state of dialog buttons.
    /// </summary>
    public void RefreshButtons()
    {
      // Delete, edit and the detail panel all need a selected group. With none selected, both
      // buttons are disabled and the panel is hidden; Hidden, unlike Collapsed, still takes its
      // layout space.
      bool enabled = (dgItems.SelectedItem != null);

      btnDeleteGroup.IsEnabled = enabled;
      btnEditGroup.IsEnabled = enabled;
      grid.Visibility = (enabled) ? Visibility.Visible : Visibility.Hidden;
    }

    /// <summary>
    /// Initialize strings
    /// </summary>
    public void InitializeStrings()
    {
      Title = string.Format(App.ConfigText ("caption_web_config"), App.Title);

      colGroupID.Header = App.ConfigText("caption_web_config_group_id");
      colName.Header = App.ConfigText("caption_web_config_group_name");
      tbInfo.Text = App.ConfigText("tb_info");
      tbName.Text = App.ConfigText("tb_name");
      btnAddGroup.Label = App.ConfigText("btn_add");
      btnDeleteGroup.Label = App.ConfigText("btn_delete");
      btnRefreshGroups.Label = App.ConfigText("btn_refresh");
      btnEditGroup.Label = App.ConfigText("btn_edit");
      miExit.Header = App.ConfigText("main_exit");
      tabHome.Header = App.ConfigText("typical_actions");
      rgGroups.Header = App.ConfigText("caption_web_config_groups");
      busy_indicator.BusyContent = App.ConfigText("web_processing");
      colKioskID.Header = App.ConfigText("caption_web_config_kiosk_id");
      colKioskName.Header = App.ConfigText("caption_web_config_kiosk_name");
      tbKiosks.Text = App.ConfigText("caption_web_config_kiosk_list");
    }

    /// <summary>
    /// Refresh list.
    /// </summary>
    private void RefreshItems()
    {
      // Reloads the whole group list. On failure the grid is emptied, which also drops the current
      // selection.
      WebConfigClient wc = new WebConfigClient();

      wc.Url = App.UserSettings.WebConfig.ServerUrl;

      try
      {
        WebConfigParam param = new WebConfigParam();
        param.CustomerID = App.UserSettings.WebConfig.CustomerID;
        param.Login = App.WebConfigLogin.WebConfigUser.Login;
        param.Password = App.WebConfigLogin.WebConfigUser.Password;
        param.System_MAC = X.Sys.MAC;
        param.AppToken = App.Token;
        param.AppID = (int)App.Type;

        // The web call below blocks the UI thread, so App.DoEvents is called first to let the busy
        // indicator paint before the call starts.
        busy_indicator.IsBusy = true;
        App.DoEvents();

        string output = wc.GetGroupList(Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));

        busy_indicator.IsBusy = false;

        // A null deserialized result is handled the same way as Result being false.
        WebConfigResult result = Json.SecureDeserializeFromString<WebConfigResult>(output, WebConfigConst.WEB_RESULT_PASSWORD);

        if ((result == null) || (!result.Result))
        {
          dgItems.ItemsSource = null;

          MessageBox.Show(App.ConfigText("Web_Config_Error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }

        // Only the first table of the returned DataSet is shown. Its rows are later read by the
        // column name held in colGroupID.Tag and by the group_name and group_info columns.
        dgItems.ItemsSource = result.DataSet.Tables[0].DefaultView;
      }
      catch (Exception e)
      {
        // The indicator is reset here as well, because an exception thrown by the call skips the
        // reset after it.
        busy_indicator.IsBusy = false;
        App.ReportException(e);
      }
    }

    /// <summary>
    /// Process adding group.
    /// </summary>
    private void AddGroup ()
    {
      // This method makes no service call itself; -1 is passed as the starting ID. A non-negative
      // GroupID after OK is taken as the group to select: the list is reloaded and scanned by ID,
      // so a GroupID of 12 selects the row whose ID column holds 12.
      WebConfigGroupDialog dlg = new WebConfigGroupDialog(this, -1);

      if ((dlg.ShowDialog() == true) && (dlg.GroupID >= 0))
      {
        RefreshItems();

        bool ok;
        int id;

        foreach (DataRowView item in dgItems.Items)
        {
          id = Convert.ToInt32(item[colGroupID.Tag.ToString()]);

          ok = (dlg.GroupID == id);

          if (ok)
          {
            dgItems.SelectedItem = item;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Process editing group.
    /// </summary>
    private void EditGroup()
    {
      // -1 is the fallback passed to GetInt, and receiving it ends the edit without opening the
      // dialog.
      int id = DataGridExtensions.GetInt(dgItems, colGroupID.Tag.ToString(), -1);

      if (id == -1) return;

      // The dialog is pre-filled from the selected row's group_name and group_info columns, with
      // empty strings as defaults.
      WebConfigGroupDialog dlg = new WebConfigGroupDialog()
      {
        Owner = this,
        GroupID = id,
        GroupInfo = DataGridExtensions.GetString(dgItems, "group_info", ""),
        GroupName = DataGridExtensions.GetString(dgItems, "group_name", "")
      };

      // The update request is sent only when the dialog is confirmed.
      if (dlg.ShowDialog() != true) return;

      WebConfigClient wc = new WebConfigClient();

      wc.Url = App.UserSettings.WebConfig.ServerUrl;

      try
      {
        // Edit and delete requests also carry the acting user's UserID, while the list requests
        // send only login and password.
        WebConfigParam param = new WebConfigParam();
        param.CustomerID = App.UserSettings.WebConfig.CustomerID;
        param.Login = App.WebConfigLogin.WebConfigUser.Login;
        param.UserID = App.WebConfigLogin.WebConfigUser.UserID; // identifier of user that make this operation
        param.Password = App.WebConfigLogin.WebConfigUser.Password;
        param.System_MAC = X.Sys.MAC;
        param.AppToken = App.Token;
        param.AppID = (int)App.Type;

        param.GroupName = dlg.GroupName;
        param.GroupInfo = dlg.GroupInfo;
        param.GroupID = id; // to signal that this IS NOT add operation

        busy_indicator.IsBusy = true;
        App.DoEvents();

        // always use secure routines for web service calls!!!
        string output = wc.UpdateGroup(Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));

        busy_indicator.IsBusy = false;

        // always use secure routines for web service calls!!!
        WebConfigResult result = Json.SecureDeserializeFromString<WebConfigResult>(output, WebConfigConst.WEB_RESULT_PASSWORD);

        if ((result == null) || (!result.Result))
        {
          dgItems.ItemsSource = null;

          MessageBox.Show(App.ConfigText("Web_Config_Error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }

        // UpdateGroup returns the refreshed group list, which replaces the grid contents directly
        // without a separate RefreshItems call.
        dgItems.ItemsSource = result.DataSet.Tables[0].DefaultView;

        if (id == -1) return;

        bool ok;

        // Replacing ItemsSource loses the selection. The edited group is therefore found again by
        // its ID and reselected, which raises SelectionChanged and reloads its kiosks.
        foreach (DataRowView item in dgItems.Items)
        {
          ok = (id == Convert.ToInt32(item[colGroupID.Tag.ToString()]));

          if (ok)
          {
            dgItems.SelectedItem = item;
            break;
          }
        }
      }
      catch (Exception e)
      {
        busy_indicator.IsBusy = false;
        App.ReportException(e);
      }
    }

    /// <summary>
    /// Process deleting group.
    /// </summary>
    private void DeleteGroup()
    {
      int id = DataGridExtensions.GetInt(dgItems, colGroupID.Tag.ToString(), -1);

      if (id == -1) return;

      // The delete goes ahead only on an explicit Yes; No or closing the box returns without a
      // server call.
      MessageBoxResult res = MessageBox.Show(App.ConfigText("group_action_delete"), App.Title, MessageBoxButton.YesNo,MessageBoxImage.Question);

      if (res != MessageBoxResult.Yes) return;

      WebConfigClient wc = new WebConfigClient();

      wc.Url = App.UserSettings.WebConfig.ServerUrl;

      try
      {
        WebConfigParam param = new WebConfigParam();
        param.CustomerID = App.UserSettings.WebConfig.CustomerID;
        param.Login = App.WebConfigLogin.WebConfigUser.Login;
        param.UserID = App.WebConfigLogin.WebConfigUser.UserID; // identifier of user that make this operation
        param.Password = App.WebConfigLogin.WebConfigUser.Password;
        param.System_MAC = X.Sys.MAC;
        param.AppToken = App.Token;
        param.AppID = (int)App.Type;

        param.GroupID = id;

        busy_indicator.IsBusy = true;
        App.DoEvents();

        // always use secure routines for web service calls!!!
        string output = wc.DeleteGroup(Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));

        busy_indicator.IsBusy = false;

        // always use secure routines for web service calls!!!
        WebConfigResult result = Json.SecureDeserializeFromString<WebConfigResult>(output, WebConfigConst.WEB_RESULT_PASSWORD);

        if ((result == null) || (!result.Result))
        {
          dgItems.ItemsSource = null;

          MessageBox.Show(App.ConfigText("Web_Config_Error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }

        // The DeleteGroup reply holds the remaining groups. The first one is selected if any
        // remain; otherwise nothing is selected, and RefreshButtons in the click handler disables
        // the buttons.
        dgItems.ItemsSource = result.DataSet.Tables[0].DefaultView;

        if (dgItems.Items.Count > 0) dgItems.SelectedIndex = 0;
      }
      catch (Exception e)
      {
        busy_indicator.IsBusy = false;
        App.ReportException(e);
      }
    }

    /// <summary>
    /// Refresh kiosk list.
    /// </summary>
    private void RefreshKiosks()
    {
      // With no selected group, the method returns without touching dgKiosks, so the kiosk grid
      // keeps whatever rows it last held.
      int id = DataGridExtensions.GetInt(dgItems, colGroupID.Tag.ToString(), -1);

      if (id == -1) return;

      WebConfigClient wc = new WebConfigClient();

      wc.Url = App.UserSettings.WebConfig.ServerUrl;

      try
      {
        WebConfigParam param = new WebConfigParam();
        param.CustomerID = App.UserSettings.WebConfig.CustomerID;
        param.Login = App.WebConfigLogin.WebConfigUser.Login;
        param.Password = App.WebConfigLogin.WebConfigUser.Password;
        param.System_MAC = X.Sys.MAC;
        param.AppToken = App.Token;
        param.AppID = (int)App.Type;

        param.GroupID = id;

        busy_indicator.IsBusy = true;
        App.DoEvents();

        // always use secure routines for web service calls!!!
        string output = wc.GetKiosksInGroupList(Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));

        busy_indicator.IsBusy = false;

        // always use secure routines for web service calls!!!
        WebConfigResult result = Json.SecureDeserializeFromString<WebConfigResult>(output, WebConfigConst.WEB_RESULT_PASSWORD);

        if ((result == null) || (!result.Result))
        {
          // Only the kiosk grid is cleared on failure; the group list and its selection stay as
          // they were.
          dgKiosks.ItemsSource = null;

          MessageBox.Show(App.ConfigText("Web_Config_Error"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }

        dgKiosks.ItemsSource = result.DataSet.Tables[0].DefaultView;
      }
      catch (Exception e)
      {
        busy_indicator.IsBusy = false;
        App.ReportException(e);
      }
    }

    /// <summary>
    /// Load items and refresh buttons.
    /// </summary>
    /// <param name="e">Input event arguments.</param>
    protected override void OnContentRendered(EventArgs e)
    {
      base.OnContentRendered(e);

      // Fixes the left pane at 300 device-independent pixels before the first load.
      mainGrid.ColumnDefinitions[0].Width = new GridLength(300);

      // Loading runs after the content has rendered, so the window is already on screen while the
      // blocking group request runs. DoEvents lets the layout change and the indicator appear
      // first.
      App.DoEvents();
      RefreshItems ();

      App.DoEvents();
      RefreshButtons();
    }

    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void btnDeleteGroup_Click(object sender, RoutedEventArgs e)
    {
      DeleteGroup();
      // Buttons are refreshed after the operation because deleting may have changed the selection
      // or left the grid empty.
      RefreshButtons();
    }

    private void btnAddGroup_Click(object sender, RoutedEventArgs e)
    {
      AddGroup();
      // After an add the selection may now point to the new group, so the button state is
      // recomputed.
      RefreshButtons();
    }

    private void btnEditGroup_Click(object sender, RoutedEventArgs e)
    {
      EditGroup();
    }

    private void btnRefreshGroups_Click(object sender, RoutedEventArgs e)
    {
      RefreshItems();
      RefreshButtons();
    }

    private void dgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Binds the detail panel to the selected DataRowView, or to null when the selection was
      // cleared. The kiosks for that group are then loaded and the button state updated.
      grid.DataContext = dgItems.SelectedItem;

      RefreshKiosks();

      RefreshButtons();
    }

    private void dgItems_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // A double-click anywhere on the grid opens the editor for the currently selected row. With
      // no selection, EditGroup returns at its ID check.
      EditGroup();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      this.ScaleAndCenterOverOwner (0.9, 0.9);
    }

    private void btnRefreshKiosks_Click(object sender, RoutedEventArgs e)
    {
      // Reloads only the kiosks of the current group, leaving the group list as it is.
      RefreshKiosks();
    }
  }
}
