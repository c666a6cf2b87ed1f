/*
 * Shows a modal window that lists the kiosks not yet in one group and lets the user pick several
 * of them. The second constructor sets the owner and group id. After the window first renders,
 * LoadKiosks sends the customer, login, machine MAC, app token and group id to the web
 * configuration service and binds the returned rows to the list. The caller reads SelectedKiosks
 * after ShowDialog returns true. A dialog built with the parameterless constructor keeps the group
 * id at -1 and loads nothing.
 */
namespace LorroTra
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using WebConfigWS;

    public partial class AddKioskToGroupDialog : Window
    {
        /// <summary>
        /// A value of -1 means no group was given, and LoadKiosks then returns without calling the
        /// service.
        /// </summary>
        private int groupId;

        public AddKioskToGroupDialog()
        {
            this.groupId = -1;
            this.InitializeComponent();
            this.ApplyTexts();
        }

        /// <summary>
        /// Chaining to the parameterless constructor builds the controls and applies the texts
        /// before the owner and group id are assigned.
        /// </summary>
        public AddKioskToGroupDialog(Window owner, int group_id) : this()
        {
            base.Owner = owner;
            this.groupId = group_id;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it and makes ShowDialog return true.
            // Cancel only closes, so ShowDialog returns false there.
            base.DialogResult = true;
        }

        private void ApplyTexts()
        {
            // The looked-up text is a format string, and App.Title fills its placeholder.
            base.Title = string.Format(App.ConfigText(Protection.StringTable.Get(46474)), App.Title);
            this.tbSelectKiosk.Text = App.ConfigText(Protection.StringTable.Get(46548));
            this.btnCancel.Content = App.ConfigText(Protection.StringTable.Get(1902));
            this.btnOK.Content = App.ConfigText(Protection.StringTable.Get(1860));
        }

        private void LoadKiosks()
        {
            if (this.groupId == -1)
            {
                return;
            }
            WebConfigClient client = new WebConfigClient();
            client.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int) App.Type;
                param.GroupID = this.groupId;
                // The request is encrypted with the parameter password and the response is
                // decrypted with the separate result password.
                string response = client.GetKiosksNotInGroupList(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(response, WebConfigConst.WEB_RESULT_PASSWORD);
                // A missing result or a false Result flag empties the list and shows an error box.
                // An exception from the call or from decoding is only reported and leaves the list
                // as it was.
                if (result == null || !result.Result)
                {
                    this.cbKiosks.ItemsSource = null;
                    MessageBox.Show(App.ConfigText(Protection.StringTable.Get(928)), App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    // Only the first table is bound, and SelectedKiosks reads an "id" column from
                    // its rows.
                    this.cbKiosks.ItemsSource = result.DataSet.Tables[0].DefaultView;
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // This runs after the window is visible, so the groupId set by the owning constructor
            // is already in place. The service call runs synchronously on the UI thread.
            this.LoadKiosks();
        }

        /// <summary>
        /// Collects the "id" value of each selected row in selection order. With nothing selected
        /// it returns an empty list.
        /// </summary>
        public List<int> SelectedKiosks
        {
            get
            {
                List<int> list = new List<int>();
                for (int i = 0; i < this.cbKiosks.SelectedItems.Count; i++)
                {
                    DataRowView view = this.cbKiosks.SelectedItems[i] as DataRowView;
                    list.Add(Convert.ToInt32(view["id"]));
                }
                return list;
            }
        }
    }
}
