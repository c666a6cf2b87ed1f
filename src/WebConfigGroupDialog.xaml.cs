/*
 * Runs a modal window for editing one kiosk group held by a remote web configuration service: its
 * name, its description and its member kiosks. Each server operation builds a WebConfigParam from
 * the user settings and the current web login, serializes it with WEB_PARAM_PASSWORD, makes one
 * blocking WebConfigClient call and reads a WebConfigResult back with WEB_RESULT_PASSWORD. Most
 * operations show an error box when that result is null or its Result is false. When the window
 * first renders with GroupID -1, a blank group is created on the server, and then its data and
 * kiosks are loaded. OK saves the text boxes and closes only on success, while Cancel first
 * deletes the group if the dialog was opened for a new one.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.ComponentModel;
using System.Linq;

using LorroTra.WebConfigWS;

using LorroTra.X;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))] public partial class WebConfigGroupDialog : Window, IComponentConnector {
   
     /// <summary>
     /// License check runs once per type, before the first instance is built.
     /// LicenseManager.Validate throws if the licence provider rejects the type, so no
     /// dialog can be created without a valid license. The parameterless constructor leaves
     /// isNewGroup false, so only the owner constructor can mark a group for deletion on Cancel.
     /// </summary>
     bool isNewGroup=false; int groupId=-1;public string GroupName { get { return txtName.Text; } set { txtName.Text = value; } }public string GroupInfo { get { return txtInfo.Text; } set { txtInfo.Text = value; } }public int GroupID { get { return groupId; } set { groupId = value; } }static WebConfigGroupDialog() { LicenseManager.Validate(typeof(WebConfigGroupDialog)); }public WebConfigGroupDialog() { isNewGroup = false; GroupID = -1;  InitializeComponent();  WebConfigGroupDialog_Init(); }public WebConfigGroupDialog(Window owner,int group_id)
            : this() { Owner = owner;
            // A negative id marks the dialog as working on a group that does not exist yet.
            // OnContentRendered creates the group when the id is -1, and btnCancel_Click deletes
            // it again because isNewGroup is set here.
            GroupID = group_id;if (group_id<0)isNewGroup = true;
            }void WebConfigGroupDialog_Init()
            {
                // Captions come from App.ConfigText lookups by key. The title text is used as a
                // format string with App.Title as its one argument.
                Title = string.Format(App.ConfigText("$web_config_group_info_title"), App.Title);
                tbName.Text = App.ConfigText("$name");
                tbInfo.Text = App.ConfigText("$description");

                btnCancel.Content = App.ConfigText("$cancel");
                btnOK.Content = App.ConfigText("$ok");

               // These two controls take Text rather than Content like OK and Cancel, so their
               // type is not a plain WPF Button.
               btnAddKiosk.Text = App.ConfigText("$web_config_group_btn_add_kiosk");
               btnDeleteKiosk.Text = App.ConfigText("$web_config_group_btn_delete_kiosk");

               colKioskName.Header = App.ConfigText("$web_config_group_col_kiosk_name");
               tbKiosks.Text = App.ConfigText("$web_config_group_kiosks");

            }
        public void RefreshKioskButtons()
        {
            // The delete button can be used only while a grid row is selected, so
            // DeleteKioskFromGroup normally runs with a row to read.
            btnDeleteKiosk.IsEnabled = (dgKiosks.SelectedItem != null);
        }

        void AddKiosksToGroup()
        {
            // Kiosks can only be attached to a group that has a server id. -1 means creation
            // failed or has not run yet.
            if (GroupID == -1) return;
            AddKioskToGroupDialog dlg = new AddKioskToGroupDialog(this, GroupID);
            // Nothing is sent unless the picker dialog returns true. Cancelling or closing it
            // leaves the list untouched.
            if (dlg.ShowDialog() != true) return;
            // Each operation builds its own client and reads the server URL from the user settings
            // at call time, so a changed URL applies to the next call.
            WebConfigClient ws = new WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            
            try
            {
                // The request carries the customer, the logged-in web user's login, id and
                // password, Sys.MAC, the app token and App.Type as an integer, plus the group id.
                WebConfigParam webParam = new WebConfigParam();
                webParam.CustomerID  = App.UserSettings.WebConfig.CustomerID;
                webParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                webParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                webParam.Password = App.WebConfigLogin.WebConfigUser.Password;
                webParam.System_MAC = Sys.MAC;
                webParam.AppToken = App.Token;
                webParam.AppID = (int)App.Type;
                webParam.GroupID = GroupID;
                webParam.KiosksID= Json.Clone( dlg.SelectedKiosks);
            // IsBusy is set before the blocking web call, and DoEvents is called in between so the
            // indicator can appear. The flag is reset when the call returns or throws.
            busy_indicator.IsBusy = true; App.DoEvents(); 
                string json_result = ws.AddKioskInGroup(X.Json.SecureSerializeToString(webParam, WebConfigConst.WEB_PARAM_PASSWORD));
            busy_indicator.IsBusy = false;
                    // The reply is read with the result constant, which is separate from the
                    // request constant used above.
                    WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(json_result, WebConfigConst.WEB_RESULT_PASSWORD);
                    // On failure the grid is cleared, so it shows no kiosks until a later
                    // successful call fills it again.
                    if ((result == null) || (!result.Result))
                    {
                dgKiosks.ItemsSource = null;
                        MessageBox.Show(App.ConfigText("$web_config_operation_failed"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                      
                      // The first table of the returned DataSet becomes the grid's source, so the
                      // list is replaced without a separate LoadGroupKiosks call.
                      dgKiosks.ItemsSource = result.DataSet.Tables[0].DefaultView;
                 
                    }
            }
            catch (Exception ex)
            {
            busy_indicator.IsBusy = false;
            App.ReportException(ex);
            }

        }
        void DeleteKioskFromGroup()
        {
            if (GroupID == -1) return;
            // Reads the id column of the selected row. A value of -1 counts as no usable kiosk,
            // and the method stops before asking for confirmation.
            int kiosk_id = dgKiosks.GetInt("id", -1);
            if (kiosk_id == -1) return;
            // Only a Yes answer proceeds. Any other answer leaves the group unchanged on the
            // server.
            MessageBoxResult res=MessageBox.Show(App.ConfigText("$confirm_web_config_delete_kiosk_from_group"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (res != MessageBoxResult.Yes) return;
            WebConfigClient ws = new WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;

            try
            {
                WebConfigParam webParam = new WebConfigParam();
            webParam.CustomerID  = App.UserSettings.WebConfig.CustomerID;
            webParam.Login = App.WebConfigLogin.WebConfigUser.Login;
            webParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
            webParam.Password = App.WebConfigLogin.WebConfigUser.Password;
            webParam.System_MAC = Sys.MAC;
                webParam.AppToken = App.Token;
                webParam.AppID = (int)App.Type;
            webParam.GroupID = GroupID;
            webParam.KioskID = kiosk_id;
            busy_indicator.IsBusy = true; App.DoEvents(); 
                // The request names a single kiosk through KioskID, unlike the add call, which
                // sends KiosksID.
                string json_result = ws.DeleteKioskInGroup(X.Json.SecureSerializeToString(webParam, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(json_result, WebConfigConst.WEB_RESULT_PASSWORD);
                if ((result == null) || (!result.Result))
                {
                    // As in the add path, a failed reply empties the grid instead of keeping the
                    // old rows.
                    dgKiosks.ItemsSource = null;
                    MessageBox.Show(App.ConfigText("$web_config_operation_failed"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    dgKiosks.ItemsSource = result.DataSet.Tables[0].DefaultView;
                    // The first remaining row is selected after a deletion, which raises
                    // SelectionChanged and keeps the delete button enabled for the next removal.
                    // An empty list leaves nothing selected.
                    if (dgKiosks.Items.Count > 0)
                        dgKiosks.SelectedIndex = 0;
                
                }
            }
            catch (Exception ex)
            {
            busy_indicator.IsBusy = false;
            App.ReportException(ex);
            }

        }
        void LoadGroupKiosks()
        {
            // Returns at once when no group id is known, as after a failed CreateGroup.
            if (GroupID == -1) return;
            WebConfigClient ws = new WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            
            try
            {
                WebConfigParam webParam = new WebConfigParam();
                webParam.CustomerID  = App.UserSettings.WebConfig.CustomerID;
                webParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                webParam.Password = App.WebConfigLogin.WebConfigUser.Password;
                webParam.System_MAC = Sys.MAC;
                webParam.AppToken = App.Token;
                webParam.AppID = (int)App.Type;
                webParam.GroupID = GroupID;
            busy_indicator.IsBusy = true; App.DoEvents(); 
                string json_result = ws.GetKiosksInGroupList(X.Json.SecureSerializeToString(webParam, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(json_result, WebConfigConst.WEB_RESULT_PASSWORD);
                    if ((result == null) || (!result.Result))
                    {
                dgKiosks.ItemsSource = null;
                        MessageBox.Show(App.ConfigText("$web_config_operation_failed"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                      
                      // The grid binds to the table's DefaultView, so the rows show in whatever
                      // order the server returned them.
                      dgKiosks.ItemsSource = result.DataSet.Tables[0].DefaultView;
                 
                    }
            }
            catch (Exception ex)
            {
            busy_indicator.IsBusy = false;
            App.ReportException(ex);
            }

        }
        /// <summary>
        /// Creates an empty group on the server and returns its id, or -1 after any failure.
        /// OnContentRendered stores that value straight into GroupID.
        /// </summary>
        int CreateGroup()
        {
            WebConfigClient ws = new WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;

            try
            {
                WebConfigParam webParam = new WebConfigParam();
                webParam.CustomerID = App.UserSettings.WebConfig.CustomerID;
                webParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                webParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                webParam.Password = App.WebConfigLogin.WebConfigUser.Password;

                webParam.System_MAC = Sys.MAC;
                webParam.AppToken = App.Token;
                webParam.AppID = (int)App.Type;
                // Name and info are sent empty. The user's text reaches the server only through
                // SaveGroup when OK is clicked.
                webParam.GroupName = "";
                webParam.GroupInfo = ""; busy_indicator.IsBusy = true; App.DoEvents();
                string json_result = ws.AddGroup(X.Json.SecureSerializeToString(webParam, WebConfigConst.WEB_PARAM_PASSWORD));
            busy_indicator.IsBusy = false;
                
            WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(json_result, WebConfigConst.WEB_RESULT_PASSWORD);
            

                    if ((result == null) || (!result.Result))
                    {
                        // A dedicated message is shown when ExceptionMessage contains this marker.
                        // Null results and messages without the marker get the generic failure
                        // text.
                        if ((result != null) && (result.ExceptionMessage != null) && result.ExceptionMessage.Contains("<CE type=\"Item\">")) //group creation max allowed quota
                            MessageBox.Show(App.ConfigText("$web_config_add_group_max_allowed_reached"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        else
                        MessageBox.Show(App.ConfigText("$web_config_operation_failed"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        return -1;

                    }
                    
                    // This line is reached only when Result is true, so result is not null here.
                    return result.GroupID;
            }
            catch (Exception ex)
            {
            busy_indicator.IsBusy = false;
            App.ReportException(ex);  return -1;
            }

        }

        void LoadGroupData()
        {
           
         WebConfigClient ws = new WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            // The fields are cleared before the call, so after any failure the dialog shows an
            // empty name and description rather than earlier text.
            txtInfo.Text = "";
            txtName.Text = "";
            try
            {
                WebConfigParam webParam = new WebConfigParam();
                webParam.CustomerID  = App.UserSettings.WebConfig.CustomerID;
                webParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                webParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                webParam.Password = App.WebConfigLogin.WebConfigUser.Password;

                webParam.System_MAC = Sys.MAC;
                webParam.AppToken = App.Token;
                webParam.AppID = (int)App.Type;
                webParam.GroupID = GroupID;
            busy_indicator.IsBusy = true; App.DoEvents(); 
                // The group id sent here may be -1 when CreateGroup failed, because
                // OnContentRendered calls this method without checking the id.
                string json_result = ws.GetGroupData(X.Json.SecureSerializeToString(webParam, WebConfigConst.WEB_PARAM_PASSWORD));
            busy_indicator.IsBusy = false;
                
            WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(json_result, WebConfigConst.WEB_RESULT_PASSWORD);
            

                    if ((result == null) || (!result.Result))
                    {
                        if ((result != null) && (result.ExceptionMessage != null) && result.ExceptionMessage.Contains("<CE type=\"Item\">"))
                            MessageBox.Show(App.ConfigText("$web_config_add_group_max_allowed_reached"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        else
                        MessageBox.Show(App.ConfigText("$web_config_operation_failed"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;

                    }
                    else
                    {
                      // Fields are filled only when a GroupData table with at least one row
                      // exists. Otherwise they stay empty and no error is shown.
                      if (  (result.DataSet!= null) && (result.DataSet.Tables.Contains("GroupData"))&& (result.DataSet.Tables["GroupData"].Rows.Count>0))
                      {
                       DataRow r=result.DataSet.Tables["GroupData"].Rows[0];
                      // Convert.ToString turns DBNull into an empty string, so a missing name or
                      // description shows as blank rather than throwing.
                      txtInfo.Text = Convert.ToString(r["Group_Info"]);
                      txtName.Text = Convert.ToString(r["Group_Name"]);
                      }
                 
                    }   
            
            
            }
            catch (Exception ex)
            {
            busy_indicator.IsBusy = false;
            App.ReportException(ex);
            }

        }

        /// <summary>
        /// Set to true only by SaveGroup after the server accepts the update, and never set back to
        /// false. btnOK_Click reads it to decide whether to close.
        /// </summary>
        bool groupSaved = false;
        /// <summary>
        /// Sends the current text boxes as the group's name and info. Empty strings are sent as
        /// they are. Failures are shown to the user, and groupSaved stays false.
        /// </summary>
        void SaveGroup()
        {
           WebConfigClient ws = new WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            
            
            try
            {
                WebConfigParam webParam = new WebConfigParam();
                webParam.CustomerID  = App.UserSettings.WebConfig.CustomerID;
                webParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                webParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                webParam.Password = App.WebConfigLogin.WebConfigUser.Password;

                webParam.System_MAC = Sys.MAC;
                webParam.AppToken = App.Token;
                webParam.AppID = (int)App.Type;
                webParam.GroupInfo = txtInfo.Text;
                webParam.GroupName = txtName.Text;
                // The update targets GroupID, which for a new group is the id CreateGroup returned
                // when the window first rendered.
                webParam.GroupID = GroupID;

            busy_indicator.IsBusy = true; App.DoEvents(); 
                string json_result = ws.UpdateGroup(X.Json.SecureSerializeToString(webParam, WebConfigConst.WEB_PARAM_PASSWORD));
            busy_indicator.IsBusy = false;
                
            WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(json_result, WebConfigConst.WEB_RESULT_PASSWORD);
            

                    // Any rejected update returns here before groupSaved is set, so the dialog
                    // stays open.
                    if ((result == null) || (!result.Result))
                    {
                        if ((result != null) && (result.ExceptionMessage != null) && result.ExceptionMessage.Contains("<CE type=\"Item\">"))
                            MessageBox.Show(App.ConfigText("$web_config_add_group_max_allowed_reached"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        else
                        MessageBox.Show(App.ConfigText("$web_config_operation_failed"), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;

                    }
            
            groupSaved = true;
            }
            catch (Exception ex)
            {
            busy_indicator.IsBusy = false;
            App.ReportException(ex);
            }

        }

      /// <summary>
      /// Setting DialogResult closes the dialog. After a failed SaveGroup it stays open, so the
      /// user can try again or cancel.
      /// </summary>
      private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            SaveGroup();
            if (!groupSaved) return;
            DialogResult = true;
        }

       private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only a group this dialog was opened to create is deleted, so cancelling while
            // editing an existing group leaves that group on the server. The window closes whether
            // or not the delete succeeds.
            if (isNewGroup)
            {
                /*delete new group*/
                WebConfigClient ws = new WebConfigClient();
                ws.Url = App.UserSettings.WebConfig.ServerUrl;

                try
                {
                    WebConfigParam webParam = new WebConfigParam();
                    webParam.CustomerID  = App.UserSettings.WebConfig.CustomerID;
                    webParam.Login = App.WebConfigLogin.WebConfigUser.Login;
                    webParam.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                    webParam.Password = App.WebConfigLogin.WebConfigUser.Password;

                    webParam.System_MAC = Sys.MAC;
                    webParam.AppToken = App.Token;
                    webParam.AppID = (int)App.Type;
                    webParam.GroupID = GroupID;
                busy_indicator.IsBusy = true; App.DoEvents(); 
                // The delete reply is parsed but no message is shown for it, so the user sees an
                // error only when the call throws.
                string json_result = ws.DeleteGroup(X.Json.SecureSerializeToString(webParam, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(json_result, WebConfigConst.WEB_RESULT_PASSWORD);
            
                }
                catch (Exception ex)
                {
                App.ReportException(ex);
                }
                
            }
            // Closing without setting DialogResult makes ShowDialog return false to the caller.
            Close();
        }

      private void dgKiosks_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
          // Keeps the delete button in step with the grid's current selection.
          RefreshKioskButtons();
      }

      private void btnAddKiosk_Click(object sender, RoutedEventArgs e)
      {
          // After a successful add the grid is rebound, and the delete button then follows
          // whatever selection the grid reports.
          AddKiosksToGroup();
      }

      private void btnDeleteKiosk_Click(object sender, RoutedEventArgs e)
      {
          DeleteKioskFromGroup();
      }

      /// <summary>
      /// Server work starts once the window's content has first been drawn, so the busy indicator
      /// can show during the calls. If the id is -1, a blank group is created and its id, or -1 on
      /// failure, is stored before loading. With -1, LoadGroupKiosks returns at once.
      /// </summary>
      protected override void OnContentRendered(EventArgs e)
      {
          base.OnContentRendered(e);
          if (GroupID == -1)
              GroupID = CreateGroup();
          LoadGroupData();
          LoadGroupKiosks();
      }
            }
}
