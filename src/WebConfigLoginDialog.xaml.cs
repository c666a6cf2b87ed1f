/*
 * Runs a login dialog for the web configuration service. The login handler writes the entered
 * customer ID, custom server and server choice into the shared user settings, then calls the
 * service with a serialized parameter object. On success it saves the settings and closes with a
 * true result, and the returned user and customer parameters stay readable through the public
 * properties. The constructor snapshots the earlier settings so a failed attempt can restore them
 * in memory. OnContentRendered fills the controls from those settings.
 */
using System;
using System.Windows;
using LorroTra.X;
using LorroTra.WebConfigWS;

namespace LorroTra
{
	public partial class WebConfigLoginDialog : Window
	{
		#region Variables
		/// <summary>
		/// Counts failed logins. A failure closes the dialog only when the count exceeds
		/// C.App.MaxWebConfigLoginAttempts; with a maximum of 3, the fourth failure closes it.
		/// </summary>
		private int _attemps = 0;
		private string _customerID = null;
		private string _customServer = null;
		private WebConfigServer _serverType = WebConfigServer.None;
		private WebConfigCustomer _webConfigCustomerParams = null;
		#endregion

		#region Properties
		public WebConfigUser WebConfigUserParams { get; set; }
		public WebConfigCustomer WebConfigCustomerParams { get { if (_webConfigCustomerParams == null) _webConfigCustomerParams = new WebConfigCustomer(); return _webConfigCustomerParams; } set { _webConfigCustomerParams = value; } }
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor method
		/// </summary>
		public WebConfigLoginDialog()
		{
			// This call is required by the designer.
			InitializeComponent();

			// Fill variables to save changes
			_customerID = App.UserSettings.WebConfig.CustomerID;
			_customServer = App.UserSettings.WebConfig.CustomServer;
			_serverType = App.UserSettings.WebConfig.ServerType;

			// Nullify user values
			WebConfigUserParams = null;
			// Assigning null makes the getter build a new empty object on the next read, so
			// reading WebConfigCustomerParams never yields null, unlike WebConfigUserParams.
			WebConfigCustomerParams = null;
		}
		#endregion

		#region Events
		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);

			InitializeStrings();

			// Fill selected server
			if (App.UserSettings.WebConfig.ServerType == WebConfigServer.Custom) rbServerCustom.IsChecked = true;
			else if (App.UserSettings.WebConfig.ServerType == WebConfigServer.WelroFen) rbServerWelroFen.IsChecked = true;

			// Fill settings with last saved data
			txtCustomerID.Text = App.UserSettings.WebConfig.CustomerID;
			txtCustomServer.Text = App.UserSettings.WebConfig.CustomServer;
			RefreshControls();
		}

		private void btnLogin_Click(object sender, RoutedEventArgs e)
		{
			// Show wait cursor
			Cursor = System.Windows.Input.Cursors.Wait;

			// Update settings
			App.UserSettings.WebConfig.CustomerID = txtCustomerID.Text;
			App.UserSettings.WebConfig.CustomServer = txtCustomServer.Text;
			// If neither radio button is checked, ServerType keeps its earlier value.
			if (rbServerCustom.IsChecked.Value) App.UserSettings.WebConfig.ServerType = WebConfigServer.Custom;
			else if (rbServerWelroFen.IsChecked.Value) App.UserSettings.WebConfig.ServerType = WebConfigServer.WelroFen;

			// Create web service client
			WebConfigClient client = new WebConfigClient();
			// ServerUrl is read only after the new server choice has been stored in the settings
			// above.
			client.Url = App.UserSettings.WebConfig.ServerUrl;

			// Login result
			bool loginSucceed = false;

			try
			{
				// Create parameters
				WebConfigParam param = new WebConfigParam();
				param.CustomerID = App.UserSettings.WebConfig.CustomerID;
				param.Login = txtUser.Text;
				param.Password = txtPassword.Password;

				// Fill system parameters
				param.System_MAC = Sys.MAC;
				param.AppToken = App.Token;
				param.AppID = (int)App.Type;

				// Try login system and retrieve parameters
				string sResult = client.Login(X.Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
				WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(sResult, WebConfigConst.WEB_RESULT_PASSWORD);
				// Any exception from the call or the deserialization goes to the catch block and
				// counts as a failed attempt.
				loginSucceed = result.Result;
				WebConfigUserParams = Json.Clone<WebConfigUser>(result.WebConfigUser);
				WebConfigCustomerParams = Json.Clone<WebConfigCustomer>(result.WebConfigCustomer);
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
				loginSucceed = false;
			}

			// Reset cursor
			Cursor = System.Windows.Input.Cursors.Arrow;

			// Check if no error ocurred
			if (loginSucceed == true)
			{
				// Save user settings
				App.UserSettings.Write();

				// Close dialog
				DialogResult = true;
			}
			else
			{
				// Increment attemps
				_attemps++;

				// Rollback previous saved settings
				App.UserSettings.WebConfig.CustomerID = _customerID;
				// Puts back the values saved in the constructor, so the settings in memory match
				// their state before this attempt.
				App.UserSettings.WebConfig.CustomServer = _customServer;
				App.UserSettings.WebConfig.ServerType = _serverType;

				// Check attemps
				if (_attemps > C.App.MaxWebConfigLoginAttempts)
				{
					// Close runs here without setting DialogResult, so ShowDialog returns false.
					MessageBox.Show(App.ConfigText(46680), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
					Close();
				}
				else MessageBox.Show(App.ConfigText(46784), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
		#endregion

		#region Public Methods
		public void InitializeStrings()
		{
			Title = string.Format(App.ConfigText(46892), App.Title);
			tbServer.Text = App.ConfigText(46964);
			rbServerWelroFen.Content = App.ConfigText(47048);
			tbUser.Text = App.ConfigText(47138);
			tbPassword.Text = App.ConfigText(47182);
			tbCustomerID.Text = App.ConfigText(47234);
			btnCancel.Content = App.ConfigText(1944);
			btnLogin.Content = App.ConfigText(47326);
			expRemoteSettings.Header = App.ConfigText(47374);
		}

		public void RefreshControls()
		{
			// The custom server box is editable only while its radio button is checked.
			// btnServer_Click reruns this check.
			txtCustomServer.IsEnabled = rbServerCustom.IsChecked.Value;
		}
		#endregion

		private void btnServer_Click(object sender, RoutedEventArgs e)
		{
			RefreshControls();
		}
	}
}
