using System.Windows;

using System.Windows.Controls;


namespace LorroTra
{
    public partial class AboutDialog : System.Windows.Window, IPopupWindow
    {
        public AboutDialog()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it replaces any SizeToContent value from the XAML
            // and the window grows to fit whichever optional text blocks end up visible.
            this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this._InitWindow();

            tbAppTitle.Text = App.Title;

            // Every branch below sets the Visibility of the serial, company, user and trial
            // blocks, so what is shown does not depend on their XAML defaults.
            if (App.License.IsValidLicense)
            {
                tbLicenseStatus.Text = App.ConfigText("Program license has been registered!");

                tbSerialNumber.Text = string.Format(App.ConfigText("License serial number {0}"), App.License.SerialNumber);
                tbSerialNumber.Visibility = Visibility.Visible;


                // The company and user lines appear only when their values are non-empty.
                // Otherwise they are collapsed, so no empty labelled line is left.
                if (!X.String.IsEmpty(App.License.ShareIt_Company))
                {
                    tbCompane.Text = string.Format(App.ConfigText("License company {0}"), App.License.ShareIt_Company);
                    tbCompane.Visibility = Visibility.Visible;
                }
                else
                {
                    tbCompane.Visibility = Visibility.Collapsed;
                }


                if (!X.String.IsEmpty(App.License.UserName))
                {
                    tbUserName.Text = string.Format(App.ConfigText("License user name {0}"), App.License.UserName);
                    tbUserName.Visibility = Visibility.Visible;
                }
                else
                {
                    tbUserName.Visibility = Visibility.Collapsed;
                }

                tbTrialInfo.Visibility = Visibility.Collapsed;
            }
            else
            {
                tbLicenseStatus.Text = App.ConfigText("Program is not registered. You can apply for a license on our web site http://www.nortatec.example");

                // Trial details appear only when the evaluation lock is on and the evaluation type
                // is Trial_Days. For example, with LIC_Evaluation_Time_Current 31 and
                // LIC_Evaluation_Time 30 the placeholders produce "31/30". Any other unregistered
                // state shows just the status line.
                if (App.License.LIC_Evaluation_Lock_Enabled && App.License.LIC_Evaluation_Type == EvaluationType.Trial_Days)
                {
                    tbTrialInfo.Text = string.Format(App.ConfigText("Trial has expired. {0}/{1}"), App.License.LIC_Evaluation_Time_Current, App.License.LIC_Evaluation_Time);
                    tbTrialInfo.Visibility = Visibility.Visible;

                    tbSerialNumber.Visibility = Visibility.Collapsed;
                    tbUserName.Visibility = Visibility.Collapsed;
                    tbCompane.Visibility = Visibility.Collapsed;
                }
                else
                {
                    tbTrialInfo.Visibility = Visibility.Collapsed;
                    tbSerialNumber.Visibility = Visibility.Collapsed;
                    tbUserName.Visibility = Visibility.Collapsed;
                    tbCompane.Visibility = Visibility.Collapsed;
                }
            }
        }


        void _InitWindow()
        {
            this.Title = string.Format(App.ConfigText("About {0}"), App.Title);

            tbCopyright.Text = App.ConfigText("Copyright (C) Nortatec Ltd. 2012");
            tbRightsReserved.Text = App.ConfigText("All rights reserved.");
            tbCopyrightInfo.Text = App.ConfigText("Contacts: e-mail <info@nortatec.example>, web <http://www.nortatec.example>"); ;

            this.btnOK.Content = App.ConfigText("Ok");
            tbAppVersion.Text = string.Format(App.ConfigText("Version {0}"), App.Version);
        }


        public static bool Execute(Window owner)
        {
            AboutDialog wnd = new AboutDialog();
            wnd.Owner = owner;

            // Returns true only when OK was clicked. Closing the window any other way leaves
            // DialogResult unset, so ShowDialog reports false.
            return (bool)wnd.ShowDialog();
        }

        #region IPopupWindow Members

        public void KillWindow()
        {
            this.Close();
        }

        #endregion
    }
}
