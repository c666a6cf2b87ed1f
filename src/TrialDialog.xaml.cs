/*
 * Shows the trial notice dialog and reports through TrialResult how the user left it. Execute
 * builds the dialog, shows it modally and returns the result, which stays Error unless OK or a
 * successful registration sets it. On load, captions are filled from configuration texts, and the
 * trial lines and the OK button depend on the license state.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using LorroTra;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for TrialDialog.xaml
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class TrialDialog : Window
    {
        TrialDialogResult m_TrialResult = TrialDialogResult.Error;
        public TrialDialogResult TrialResult { get { return m_TrialResult; } }

        static TrialDialog()
        {
            LicenseManager.Validate(typeof(TrialDialog));
        }

        public TrialDialog()
        {
            UnlockLibLic.InitLicense();
            InitializeComponent();
            this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }

        public static TrialDialogResult Execute()
        {
            var dlg = new TrialDialog();
            dlg.ShowDialog();
            return dlg.TrialResult;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = String.Format(App.ConfigText(471), App.Title);
            tbInfo2.Text = App.ConfigText(473);
            btnRegistration.Content = App.ConfigText(478);
            btnBuy.Content = App.ConfigText(481);
            btnOK.Content = App.ConfigText(468);
            btnCancel.Content = App.ConfigText(469);

            tbInfo1.Text = "";
            tbTrialDays.Text = "";

            // Develop mode shows a fixed notice and leaves OK enabled. A day-based evaluation lock
            // shows the allowed and used days and enables OK only while the license can still run.
            // Any other state disables OK, so the user can only cancel, buy or register.
            if (App.IsDevelopMode)
            {
                tbInfo1.Text = "DEVELOPER VERZE CD LORROTRA";
                tbTrialDays.Text = "DEVELOPER VERZE CD LORROTRA";
            }
            else if (App.License.LIC_Evaluation_Lock_Enabled && App.License.LIC_Evaluation_Type == EvaluationType.Trial_Days)
            {
                tbInfo1.Text = String.Format(App.ConfigText(382), App.Title, App.License.LIC_Evaluation_Time);
                tbTrialDays.Text = String.Format(App.ConfigText(872), App.License.LIC_Evaluation_Time_Current, App.License.LIC_Evaluation_Time);
                btnOK.IsEnabled = App.License.CanRun;
            }
            else
            {
                btnOK.IsEnabled = false;
            }
        }

        void btnOK_Click(object sender, RoutedEventArgs e)
        {
            m_TrialResult = TrialDialogResult.OK;
            this.DialogResult = true;
        }

        /// <summary>
        /// Closing this way leaves TrialResult at Error.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            App.BuyApp();
        }

        private void btnRegistration_Click(object sender, RoutedEventArgs e)
        {
            // A successful registration reports Restart and closes the dialog; a failed one leaves
            // the dialog open with TrialResult unchanged.
            if (App.RegisterApp(this))
            {
                m_TrialResult = TrialDialogResult.Restart;
                this.DialogResult = false;
            }
        }
    }
}
