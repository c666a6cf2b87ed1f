/*
 * Edits one user account of the web configuration service: it creates a placeholder account when
 * opened for a new user, loads the account's fields and its kiosk and group lists, and sends
 * changes back. Every server call builds a WebConfigParam with the signed-in administrator's
 * credentials, the customer id, the machine MAC and the app token. The request is serialized with
 * one key and the reply decoded with another. Calls run synchronously on the UI thread while the
 * busy overlay is shown. OnContentRendered starts the load sequence, the grid buttons change
 * memberships immediately, OK saves the form through UpdateUser, and Cancel deletes an account
 * created on open.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace LorroTra
{
    public partial class WebConfigUserDialog : Window
    {
        /// <summary>
        /// Holds -1 until the server assigns an id. Every kiosk and group method returns early
        /// while it is still -1, so a failed CreateUser leaves those operations inert.
        /// </summary>
        private int userId = -1;
        /// <summary>
        /// Set only by the constructor, from the id passed in. It stays true after CreateUser fills
        /// userId, which is what lets Cancel find and delete that fresh record.
        /// </summary>
        private bool isNewUser = false;
        /// <summary>
        /// Set only after UpdateUser reports success, and never reset, so btnOK_Click closes the
        /// dialog only once a save has gone through.
        /// </summary>
        private bool userSaved = false;
        /// <summary>
        /// Exposes the id after the dialog closes. A caller that opened it with a negative id can
        /// read the id the server assigned here, or -1 if creation failed.
        /// </summary>
        public int UserID {get { return userId;}}
        /// <summary>
        /// NoInlining keeps the JIT from folding this method into its callers; each method below
        /// carries the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebConfigUserDialog()
        {
            
            // InitializeComponent must run before LocalizeTexts, which writes to the named
            // controls it creates.
            InitializeComponent();
            LocalizeTexts();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebConfigUserDialog(Window owner, int user_id)
            : this()
        {
            
            // Setting Owner keeps this dialog above the owner window and lets a CenterOwner
            // startup location place it over that window.
            this.Owner = owner;
            this.userId = user_id;
            // Any negative id marks the dialog as creating a new user; a non-negative id is kept
            // and loaded as an existing account.
            if (user_id < 0) this.isNewUser = true;
        }

        /// <summary>
        /// Replaces each caption defined in XAML with the text App.ConfigText returns for it. For
        /// the window title the translated pattern receives App.Title through its {0} placeholder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalizeTexts()
        {
            // The Spanish literals are lookup keys for App.ConfigText. Changing the wording
            // changes the key, not just the displayed text.
            Title = string.Format(App.ConfigText("Configuración web de {0}"), App.Title);
            // Only the captions of the type items change here; their order in the combo box stays
            // as defined in XAML, and that order carries the type ids.
            cbiUserType_Administrator.Content = App.ConfigText("Administrator");
            cbiUserType_Manager.Content = App.ConfigText("Manager");
            cbiUserType_Observer.Content = App.ConfigText("Observer (only view)");
            tbFirstName.Text = App.ConfigText("Nombre");
            tbLastName.Text = App.ConfigText("Apellido");
            tbLogin.Text = App.ConfigText("Login");
            tbPassword.Text = App.ConfigText("Nueva clave");
            tbEmail.Text = App.ConfigText("Email");
            tbPhone.Text = App.ConfigText("Teléfono");
            tbInfo.Text = App.ConfigText("Info");
            tbUserType.Text = App.ConfigText("Tipo de usuario");
            tbInitDate.Text = App.ConfigText("F. Inicio");
            tbEndDate.Text = App.ConfigText("F. Final");
            chbUnlimitedTime.Content = App.ConfigText("S. Limite");
            chbAllKiosks.Content = App.ConfigText("Todo los Kioskos");
            btnCancel.Content = App.ConfigText("&Cancelar");
            btnOK.Content = App.ConfigText("&Aceptar");
            // These add and delete controls expose Text rather than Content. The same key serves
            // both the group and the kiosk buttons.
            btnAddGroup.Text = App.ConfigText("Agregar");
            btnDeleteGroup.Text = App.ConfigText("Eliminar");
            btnAddKiosk.Text = App.ConfigText("Agregar");
            btnDeleteKiosk.Text = App.ConfigText("Eliminar");
            // Both grids title their name column with the same key.
            colGroupName.Header = App.ConfigText("Nombre");
            colKioskName.Header = App.ConfigText("Nombre");
            tiKiosksAndGroups.Header = App.ConfigText("Kioskos y Grupos");
            tiUser.Header = App.ConfigText("Usuario");
        }

        /// <summary>
        /// Enables the kiosk delete button only while a grid row is selected. It is called on
        /// selection change and after each add or delete, because rebinding the grid can change or
        /// drop the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateKioskButtons()
        {
            btnDeleteKiosk.IsEnabled = dgKiosks.SelectedItem != null;
        }
        /// <summary>
        /// Same rule as UpdateKioskButtons, applied to the group grid and its delete button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateGroupButtons()
        {
            btnDeleteGroup.IsEnabled = dgGroups.SelectedItem != null;
        }

        /// <summary>
        /// Lets the user pick kiosks in AddKioskToUserDialog and sends them to AddKioskInUser. The
        /// kiosk grid is then rebound to the first table of the reply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddKiosks()
        {

            if (userId == -1) return;
            var w_add_kiosk = new AddKioskToUserDialog(this, userId);
            // Closing the picker with anything other than OK ends the operation without a server
            // call.
            if (!w_add_kiosk.ShowDialog().GetValueOrDefault()) return;

            // A new client is made for each call and pointed at the server URL from the user
            // settings, so a changed setting applies to the next call. These two lines sit outside
            // the try, so a failure here is not caught by this method.
            LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            // The try covers building the request, the call and the reply handling. Any exception
            // clears the overlay and goes to App.ReportException, leaving the grid as it was.
            try
            {

                var param = new WebConfigParam();
                // CustomerID comes from the local settings, not from the signed-in administrator.
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                // The Login, UserID and Password fields identify the administrator making the
                // call, not the user being edited. The edited user travels in the User_* fields.
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                // The machine MAC, the app token and the numeric app type go into every request
                // built in this class.
                param.System_MAC = LorroTra.X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;


                param.User_UserID = userId;
                // The selection is cloned into a separate list before it goes into the request, so
                // the request does not hold the picker's own list.
                param.User_KiosksID = LorroTra.X.Json.Clone<List<int>>(w_add_kiosk.SelectedKiosks);
                // The busy overlay is set and App.DoEvents is pumped before the web call. The call
                // is synchronous on the UI thread, so without the pump the overlay would not paint
                // until the call returned.
                busy_indicator.IsBusy = true;
                App.DoEvents();
                
                // The request is protected with WEB_PARAM_PASSWORD and the reply is decoded with
                // WEB_RESULT_PASSWORD. The two directions use separate constants.
                string result_str = ws.AddKioskInUser(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                // The overlay is cleared as soon as the call returns, before decoding. An
                // exception from the call itself reaches the catch, which clears it instead.
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                // A null reply and a reply with Result false take the same path.
                if (result == null || !result.Result)
                {
                    
                    // On a failed reply the grid is emptied rather than left stale. It then shows
                    // nothing until the next successful call.
                    dgKiosks.ItemsSource = null;
                    // The same generic message covers every failure here. The reply's
                    // ExceptionMessage is not inspected, unlike in CreateUser and SaveUser.
                    MessageBox.Show(App.ConfigText("Error de comunicaciones, inténtelo más tarde."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // If the reply has no DataSet or no tables, this line throws and the catch reports
                // it, leaving the grid's previous source in place.
                dgKiosks.ItemsSource = result.DataSet.Tables[0].DefaultView;
                return;
            }
            catch (Exception ex) { busy_indicator.IsBusy = false; App.ReportException(ex); return; }
        }
        /// <summary>
        /// Removes the selected kiosk from the user through DeleteKioskInUser after a Yes/No
        /// confirmation, then rebinds the grid from the reply. The id comes from the selected row's
        /// Kiosk_ID column, so the button only has an effect with a row selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteKiosk()
        {

            if (userId == -1) return;
            // A missing selection or column yields -1, which stops the operation before any
            // prompt.
            int @id = dgKiosks.GetInt("Kiosk_ID", -1);
            if (@id == -1) return;
            MessageBoxResult msg_result = MessageBox.Show(App.ConfigText("¿Estas seguro que desea cancelar la referencia a este Kiosko?"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            // Any answer but Yes stops here, before a client is made.
            if (msg_result != MessageBoxResult.Yes) return;
            LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {

                var param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = LorroTra.X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;


                param.User_UserID = userId;
                // User_KioskID carries the single id being removed, while AddKiosks sends a list
                // in User_KiosksID.
                param.User_KioskID = id;
                busy_indicator.IsBusy = true;
                App.DoEvents();

                string result_str = ws.DeleteKioskInUser(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                if (result == null || !result.Result)
                {
                    dgKiosks.ItemsSource = null;
                    MessageBox.Show(App.ConfigText("Error de comunicaciones, inténtelo más tarde."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                else
                {
                    dgKiosks.ItemsSource = result.DataSet.Tables[0].DefaultView;
                    // After the rebind the first remaining row is selected, so the delete button
                    // stays usable for repeated removals.
                    if (dgKiosks.Items.Count > 0) dgKiosks.SelectedIndex = 0;
                }

            }
            catch (Exception ex) { busy_indicator.IsBusy = false; App.ReportException(ex); return; }
        }
        /// <summary>
        /// Same flow as AddKiosks, but with the group picker, AddGroupInUser and the group grid.
        /// The selection travels in User_GroupsID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddGroups()
        {

            if (userId == -1) return;
            var w_add_groups = new AddGroupsToUserDialog(this, userId);
            if (!w_add_groups.ShowDialog().GetValueOrDefault()) return;

            LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {

                var param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = LorroTra.X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;


                param.User_UserID = userId;
                param.User_GroupsID = LorroTra.X.Json.Clone<List<int>>(w_add_groups.SelectedGroups);
                busy_indicator.IsBusy = true;
                App.DoEvents();
                
                string result_str = ws.AddGroupInUser(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                if (result == null || !result.Result)
                {
                    
                    dgGroups.ItemsSource = null;
                    MessageBox.Show(App.ConfigText("Error de comunicaciones, inténtelo más tarde."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                dgGroups.ItemsSource = result.DataSet.Tables[0].DefaultView;
                return;
            }
            catch (Exception ex) { busy_indicator.IsBusy = false; App.ReportException(ex); return; }
        }
        /// <summary>
        /// Same flow as DeleteKiosk for the group grid. It reads Group_ID from the selected row,
        /// asks for confirmation, calls DeleteGroupInUser and rebinds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteGroup()
        {

            if (userId == -1) return;
            int @id = dgGroups.GetInt("Group_ID", -1);
            if (@id == -1) return;
            MessageBoxResult msg_result = MessageBox.Show(App.ConfigText("¿Estas seguro que desea cancelar la referencia a este grupo?"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (msg_result != MessageBoxResult.Yes) return;
            LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {

                var param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = LorroTra.X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;


                param.User_UserID = userId;
                param.User_GroupID = id;
                busy_indicator.IsBusy = true;
                App.DoEvents();

                string result_str = ws.DeleteGroupInUser(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                if (result == null || !result.Result)
                {
                    dgGroups.ItemsSource = null;
                    MessageBox.Show(App.ConfigText("Error de comunicaciones, inténtelo más tarde."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                else
                {
                    dgGroups.ItemsSource = result.DataSet.Tables[0].DefaultView;
                    // Selects the first remaining group after the rebind, as DeleteKiosk does for
                    // kiosks.
                    if (dgGroups.Items.Count > 0) dgGroups.SelectedIndex = 0;
                }

            }
            catch (Exception ex) { busy_indicator.IsBusy = false; App.ReportException(ex); return; }
        }

        /// <summary>
        /// Fetches both lists in one GetKiosksAndGroupsInUserList call. The add and delete replies
        /// are read by position, but this reply is read by table name, so it must carry tables
        /// named Kiosks and Groups. A missing name makes the indexer return null, and the
        /// DefaultView access then throws into the catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadKiosksAndGroups()
        {
            if (userId == -1) return;

            LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {

                var param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = LorroTra.X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;


                param.User_UserID = userId;
                busy_indicator.IsBusy = true;
                App.DoEvents();

                string result_str = ws.GetKiosksAndGroupsInUserList(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                if (result == null || !result.Result)
                {
                    
                    // On failure both grids are emptied together, since one reply feeds both.
                    dgKiosks.ItemsSource = null;
                    dgGroups.ItemsSource = null;
                    MessageBox.Show(App.ConfigText("Error de comunicaciones, inténtelo más tarde."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // If the Kiosks table binds but Groups is missing, the kiosk grid keeps its new
                // rows while the group grid keeps its old source.
                dgKiosks.ItemsSource = result.DataSet.Tables["Kiosks"].DefaultView;
                dgGroups.ItemsSource = result.DataSet.Tables["Groups"].DefaultView;


                return;
            }
            catch (Exception ex) { busy_indicator.IsBusy = false; App.ReportException(ex); return; }
        }
        /// <summary>
        /// Asks AddUser for a blank account and returns the id from the reply, or -1 on any
        /// failure, so the caller can store the result straight into userId. Because the account
        /// exists before the form is filled, the kiosk and group calls have an id to work with
        /// right away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CreateUser()
        {

            LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {

                var param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = LorroTra.X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;


                // The blank fields are placeholders that SaveUser overwrites with the form values.
                param.User_Email = "";
                // Both dates get the current local time, and LoadUserData then reads them back
                // into the two pickers.
                param.User_EndDate = DateTime.Now;
                param.User_FirstName = "";
                param.User_Info = "";
                param.User_InitDate = DateTime.Now;
                param.User_LastName = "";
                param.User_Login = "";
                param.User_Password = "";
                param.User_Phone = "";
                param.User_UnlimitedTime = true;
                // 2 is the index of the Observer item in cbUserType. The type id sent to the
                // server is always the combo box index, so a new user starts as Observer.
                param.User_UserTypeID = 2;
                param.User_AllKiosks = false;
                busy_indicator.IsBusy = true;
                App.DoEvents();

                string result_str = ws.AddUser(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                if (result == null || !result.Result)
                {
                    // A duplicate login is recognised only by this text inside the server's
                    // exception message. Any other failure is reported as a communication error.
                    if (result != null && result.ExceptionMessage != null && result.ExceptionMessage.Contains("Violation of UNIQUE KEY constraint"))
                        MessageBox.Show(App.ConfigText("Login en uso. Existe otro usuario con el mismo login."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                        MessageBox.Show(App.ConfigText("Error de comunicaciones, inténtelo más tarde."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    // -1 doubles as the failure marker, the same value userId holds before
                    // creation.
                    return -1;
                }

                // The new id is taken from the reply object's UserID, not from its DataSet.
                return result.UserID;

            }
            catch (Exception ex) { busy_indicator.IsBusy = false; App.ReportException(ex); return -1; }
        }
        /// <summary>
        /// Resets every field to a default first, then fills the fields from the User table of the
        /// GetUserData reply. Because of the reset, a failed call or an empty reply leaves a blank
        /// form with Observer selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadUserData()
        {

            LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            txtInfo.Text = "";
            txtEmail.Text = "";
            txtFirstName.Text = "";
            txtLastName.Text = "";
            txtLogin.Text = "";
            txtPhone.Text = "";
            // The password box is cleared here and never filled from the reply, so it holds only
            // what the user types. SaveUser sends whatever it holds, including an empty string.
            pbPassword.Password = "";
            chbAllKiosks.IsChecked = false;
            chbUnlimitedTime.IsChecked = false;
            dtpEndDate.Value = DateTime.Now;
            dtpInitDate.Value = DateTime.Now;
            // Observer is chosen by item, the same type CreateUser gives a new account.
            cbUserType.SelectedItem = cbiUserType_Observer;
            try
            {

                var param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = LorroTra.X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;


                param.User_UserID = userId;
                busy_indicator.IsBusy = true;
                App.DoEvents();

                string result_str = ws.GetUserData(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                if (result == null || !result.Result)
                {
                    // This load path uses the same duplicate login check as the create and save
                    // paths, so the same two messages can appear here.
                    if (result != null && result.ExceptionMessage != null && result.ExceptionMessage.Contains("Violation of UNIQUE KEY constraint"))
                        MessageBox.Show(App.ConfigText("Login en uso. Existe otro usuario con el mismo login."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                        MessageBox.Show(App.ConfigText("Error de comunicaciones, inténtelo más tarde."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }


                // The fields are filled only when a "User" table with at least one row comes back.
                // Only the first row is used.
                if (result.DataSet != null && result.DataSet.Tables.Contains("User") && result.DataSet.Tables["User"].Rows.Count > 0)
                {
                    DataRow row = result.DataSet.Tables["User"].Rows[0];
                    // Convert.ToString turns a DBNull column into an empty string, so blank text
                    // columns load as empty. The Convert calls for flags, dates and the type throw
                    // on DBNull, and the catch reports that, while fields already set keep their
                    // loaded values.
                    txtInfo.Text = Convert.ToString(row["Info"]);
                    txtEmail.Text = Convert.ToString(row["Email"]);
                    txtFirstName.Text = Convert.ToString(row["Firstname"]);
                    txtLastName.Text = Convert.ToString(row["Lastname"]);
                    txtLogin.Text = Convert.ToString(row["Login"]);
                    txtPhone.Text = Convert.ToString(row["Phone"]);
                    chbAllKiosks.IsChecked = Convert.ToBoolean(row["All_Kiosks"]);
                    chbUnlimitedTime.IsChecked = Convert.ToBoolean(row["Unlimited_Time"]);
                    dtpEndDate.Value = Convert.ToDateTime(row["End_Date"]);
                    dtpInitDate.Value = Convert.ToDateTime(row["Init_Date"]);
                    // UserType_ID is used directly as the combo box index. The item order
                    // Administrator, Manager, Observer must therefore match the server ids 0, 1
                    // and 2.
                    cbUserType.SelectedIndex = Convert.ToInt32(row["UserType_ID"]);
                    
                }




            }
            catch (Exception ex) { busy_indicator.IsBusy = false; App.ReportException(ex); return; }
        }
        /// <summary>
        /// Sends every form field to UpdateUser for userId and sets userSaved only when the reply
        /// reports success. Each failure path returns with userSaved unchanged, so btnOK_Click
        /// keeps the dialog open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveUser()
        {

            LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
            ws.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {

                var param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = LorroTra.X.Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;


                param.User_Email = txtEmail.Text;
                // .Value on the nullable picker value throws if the picker has been cleared. That
                // exception is caught and reported below.
                param.User_EndDate = dtpEndDate.Value.Value;
                param.User_FirstName = txtFirstName.Text;
                param.User_Info = txtInfo.Text;
                param.User_InitDate = dtpInitDate.Value.Value;
                param.User_LastName = txtLastName.Text;
                param.User_Login = txtLogin.Text;
                param.User_Password = pbPassword.Password;
                param.User_Phone = txtPhone.Text;
                // The casts assume two-state checkboxes, whose IsChecked is never null.
                param.User_UnlimitedTime = (bool)chbUnlimitedTime.IsChecked;
                // Index 0 is Administrator, 1 is Manager and 2 is Observer, the same mapping
                // LoadUserData reads back.
                param.User_UserTypeID = cbUserType.SelectedIndex;
                param.User_AllKiosks = (bool)chbAllKiosks.IsChecked;
                param.User_UserID = userId;
                busy_indicator.IsBusy = true;
                App.DoEvents();

                string result_str = ws.UpdateUser(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                busy_indicator.IsBusy = false;
                WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                if (result == null || !result.Result)
                {
                    // When the save collides with another user's login, the specific message is
                    // shown. The form stays open, so the login can be changed and OK pressed
                    // again.
                    if (result != null && result.ExceptionMessage != null && result.ExceptionMessage.Contains("Violation of UNIQUE KEY constraint"))
                        MessageBox.Show(App.ConfigText("Login en uso. Existe otro usuario con el mismo login."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                        MessageBox.Show(App.ConfigText("Error de comunicaciones, inténtelo más tarde."), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }


                userSaved = true;
            }
            catch (Exception ex) { busy_indicator.IsBusy = false; App.ReportException(ex); return; }
        }
        /// <summary>
        /// Closes with a true DialogResult only after SaveUser succeeds. On failure the user stays
        /// in the dialog with the edits intact.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {

            SaveUser();
            if (!userSaved) return;
            // Setting DialogResult closes the dialog.
            DialogResult = true;
            
        }
        /// <summary>
        /// Closes the dialog without saving. When the dialog was opened for a new user, it first
        /// calls DeleteUser with the current userId; an exception there is reported but does not
        /// stop the close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            
            // A user created when this dialog opened is deleted again on Cancel. That way an
            // abandoned dialog does not leave a blank account on the server.
            if (isNewUser)
            {

                LorroTra.WebConfigWS.WebConfigClient ws = new LorroTra.WebConfigWS.WebConfigClient();
                ws.Url = App.UserSettings.WebConfig.ServerUrl;
                try
                {

                    var param = new WebConfigParam();
                    param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                    param.Login = App.WebConfigLogin.WebConfigUser.Login;
                    param.UserID = App.WebConfigLogin.WebConfigUser.UserID;
                    param.Password = App.WebConfigLogin.WebConfigUser.Password;
                    param.System_MAC = LorroTra.X.Sys.MAC;
                    param.AppToken = App.Token;
                    param.AppID = (int)App.Type;


                    param.User_UserID = userId;
                    busy_indicator.IsBusy = true;
                    App.DoEvents();

                    string result_str = ws.DeleteUser(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                    busy_indicator.IsBusy = false;
                    // The delete reply is decoded but not checked. The dialog closes whichever way
                    // it went.
                    WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(result_str, WebConfigConst.WEB_RESULT_PASSWORD);
                }
                catch (Exception ex) { App.ReportException(ex); }
            }

            // Close leaves DialogResult unset, so ShowDialog returns false to the caller.
            Close();
        }
        /// <summary>
        /// Does nothing; the loading work is done in OnContentRendered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Keeps the delete button in step whenever the kiosk grid's selection changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgKiosks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateKioskButtons();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateGroupButtons();
        }
        /// <summary>
        /// The button state is refreshed after the add whether or not it succeeded, since a failed
        /// reply empties the grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddKiosk_Click(object sender, RoutedEventArgs e)
        {
            AddKiosks();
            UpdateKioskButtons();
        }
        /// <summary>
        /// DeleteKiosk selects the first remaining row, so this usually leaves the button enabled;
        /// an emptied grid disables it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDeleteKiosk_Click(object sender, RoutedEventArgs e)
        {
            DeleteKiosk();
            UpdateKioskButtons();
        }
        /// <summary>
        /// Same refresh after a group add as for kiosks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddGroup_Click(object sender, RoutedEventArgs e)
        {
            AddGroups();
            UpdateGroupButtons();
        }
        /// <summary>
        /// Same refresh after a group delete; an emptied group grid disables the button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDeleteGroup_Click(object sender, RoutedEventArgs e)
        {
            DeleteGroup();
            UpdateGroupButtons();
        }
        /// <summary>
        /// Runs the load sequence after the window has first rendered, so the busy overlay set by
        /// each call can be seen while the synchronous requests run. The order matters: CreateUser
        /// must set userId before the own-account check and the two loads use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]


        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // For a new user, userId becomes the server id here, or stays -1 if creation failed.
            if (userId == -1) userId = CreateUser();

            // An administrator editing their own account cannot change its type, so they cannot
            // change their own role through this form.
            if (App.WebConfigLogin.WebConfigUser.UserID == userId)
            {
                // Disabling keeps the current selection, and SaveUser still sends that selection
                // as the type id.
                cbUserType.IsEnabled = false;
            }

            // User data loads before the lists. Both calls return at once when userId is -1.
            LoadUserData();
            // Kiosks and groups load last. Their grids stay empty if this call returns early or
            // fails.
            LoadKiosksAndGroups();

            
        }
    }
}
