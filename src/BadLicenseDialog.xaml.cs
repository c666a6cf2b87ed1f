/*
 * Shows a modal dialog whose texts come from configured format strings filled with the app title,
 * the release date and the license's end-of-upgrade date. OK closes it with a true result, and the
 * link opens a mail message to the support address.
 */
namespace LorroTra
{
	using System;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Automation.Provider;
	using System.Windows.Controls;
	using System.ComponentModel;
	using System.ComponentModel.Design;

	/// <summary>
	/// Interaction logic for BadLicenseDialog.xaml
	/// </summary>
	public partial class BadLicenseDialog : Window
	{
		public BadLicenseDialog()
		{
			InitializeComponent();

			// The height follows the content, so longer formatted texts make the window taller
			// instead of being clipped.
			SizeToContent = SizeToContent.Height;
		}

		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			InitializeStrings();
		}

		void btnOK_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		void LinkLabelCtrl_LinkClicked(object sender, RoutedEventArgs e)
		{
			string mailto = "mailto:" + C.App.SupportEmail; // Mailto: Syntax

			Process.Start(mailto);
		}

		public void InitializeStrings()
		{
			Title = App.Title;

			tbHeader.Text = String.Format(App.ConfigText("tbHeader"), App.Title);
			tbInfo.Text = String.Format(App.ConfigText("tbInfo"), App.Title, App.ReleaseDate.ToShortDateString(), App.License.EndUpgradeDateTime.ToShortDateString());
			tbSupport.Text = App.ConfigText("tbSupport");
			llcSupport.Text = C.App.SupportEmail;
		}

		public static void Execute()
		{
			BadLicenseDialog dlg = new BadLicenseDialog();

			dlg.ShowDialog();
		}
	}
}
