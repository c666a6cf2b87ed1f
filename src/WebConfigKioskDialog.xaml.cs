namespace LorroTra
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// The web configuration kiosk dialog.
	/// </summary>
	public partial class WebConfigKioskDialog : Window
	{
		/// <summary>
		/// Gets or sets the kiosk name.
		/// </summary>
		public string KioskName
		{
			get => this.txtName.Text;
			set => this.txtName.Text = value;
		}

		/// <summary>
		/// Gets or sets the kiosk information.
		/// </summary>
		public string KioskInfo
		{
			get => this.txtInfo.Text;
			set => this.txtInfo.Text = value;
		}

		/// <summary>
		/// Gets or sets the kiosk street.
		/// </summary>
		public string KioskStreet
		{
			get => this.txtStreet.Text;
			set => this.txtStreet.Text = value;
		}

		/// <summary>
		/// Gets or sets the kiosk city.
		/// </summary>
		public string KioskCity
		{
			get => this.txtCity.Text;
			set => this.txtCity.Text = value;
		}

		/// <summary>
		/// Gets or sets the kiosk country.
		/// </summary>
		public string KioskCountry
		{
			get => this.txtCountry.Text;
			set => this.txtCountry.Text = value;
		}

		/// <summary>
		/// Gets or sets the kiosk serial number.
		/// </summary>
		public string KioskSerial
		{
			get => this.txtSerial.Text;
			set => this.txtSerial.Text = value;
		}

		/// <summary>
		/// Initializes a web configuration kiosk dialog.
		/// </summary>
		public WebConfigKioskDialog()
		{
			this.InitializeComponent();
			this.InitializeStrings();
		}

		/// <summary>
		/// Initializes a web configuration kiosk dialog.
		/// </summary>
		/// <param name="owner">The owner of the web configuration kiosk dialog.</param>
		public WebConfigKioskDialog(Window owner) : this()
		{
			this.Owner = owner;
		}

		/// <summary>
		/// Initializes the strings of the web configuration kiosk dialog.
		/// </summary>
		private void InitializeStrings()
		{
			// The resource text is a format string whose first placeholder takes the application
			// title.
			this.Title = string.Format(App.ConfigText(StringResources.WebConfigKioskDialogTitle), App.Title);
			this.tbName.Text = App.ConfigText(StringResources.GenericName);
			this.tbInfo.Text = App.ConfigText(StringResources.CustomerCategoryContactPerson);
			this.tbStreet.Text = App.ConfigText(StringResources.CustomerCategoryStreet);
			this.tbCity.Text = App.ConfigText(StringResources.CustomerCategoryCity);
			this.tbCountry.Text = App.ConfigText(StringResources.CustomerCategoryCountry);
			this.tbSerial.Text = App.ConfigText(StringResources.WebConfigTextSerialNumber);
			this.btnCancel.Content = App.ConfigText(StringResources.CmdCancel);
			this.btnOK.Content = App.ConfigText(StringResources.CmdOK);
		}

		/// <summary>
		/// Occurs when clicking the OK button.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached.</param>
		/// <param name="e">The event data.</param>
		private void OnOkButtonClick(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the dialog and makes ShowDialog return true, so the
			// caller can read the kiosk properties.
			this.DialogResult = true;
		}

		/// <summary>
		/// Occurs when clicking the cancel button.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached.</param>
		/// <param name="e">The event data.</param>
		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// Closing without setting DialogResult makes ShowDialog return false, so callers treat
			// this as cancel.
			this.Close();
		}
	}
}
