/*
 * A modal WPF window for choosing how browsing data is deleted. The caller fills the radio buttons
 * and check boxes through BN_Options and BN_Elements, shows the dialog, and reads the same
 * properties back after OK. The labels come from App.ConfigText when the dialog is built. Each
 * getter rebuilds its value from the current control states, so the dialog keeps no copy of its
 * own.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class BrowsingHistoryOptionsDialog : Window
    {
        /// <summary>
        /// The chosen mode is whichever radio button is checked, read from the controls on every
        /// access.
        /// </summary>
        public BrowsingHistoryOptions BN_Options
        {
            get
            {
                // The buttons are tested in order: All, then AllEx, then Selected. If none is
                // checked, the result is None.
                if (this.rbAll.IsChecked == true)
                { return BrowsingHistoryOptions.All; }
                else if (this.rbAllEx.IsChecked == true)
                { return BrowsingHistoryOptions.AllEx; }
                else if (this.rbSelected.IsChecked == true)
                { return BrowsingHistoryOptions.Selected; }
                else
                { return BrowsingHistoryOptions.None; }
            }
            set
            {
                switch (value)
                {
                    case BrowsingHistoryOptions.All:
                        this.rbAll.IsChecked = true;
                        break;
                    case BrowsingHistoryOptions.AllEx:
                        this.rbAllEx.IsChecked = true;
                        break;
                    case BrowsingHistoryOptions.Selected:
                        this.rbSelected.IsChecked = true;
                        break;
                    // None, and any value not listed above, checks rbAll. Writing None and reading
                    // it back therefore gives All.
                    default:
                        this.rbAll.IsChecked = true;
                        break;
                }
            }
        }
        /// <summary>
        /// A flags value built from the five check boxes.
        /// </summary>
        public BrowsingHistorySelectedElements BN_Elements
        {
            get
            {
                BrowsingHistorySelectedElements elems = BrowsingHistorySelectedElements.None;
                // Each checked box ORs in its flag. For example, Cookies and History checked gives
                // Cookies | History, and no boxes checked gives None.
                if (this.chbCookies.IsChecked == true)
                { elems = elems | BrowsingHistorySelectedElements.Cookies; }
                if (this.chbFormData.IsChecked == true)
                { elems = elems | BrowsingHistorySelectedElements.FormData; }
                if (this.chbHistory.IsChecked == true)
                { elems = elems | BrowsingHistorySelectedElements.History; }
                if (this.chbPasswords.IsChecked == true)
                { elems = elems | BrowsingHistorySelectedElements.Passwords; }
                if (this.chbTempFiles.IsChecked == true)
                { elems = elems | BrowsingHistorySelectedElements.TemporaryInternetFiles; }
                return elems;
            }
            set
            {
                // Each box is checked only when its flag is fully present in the value, so None
                // clears all five boxes.
                this.chbCookies.IsChecked  = (value & BrowsingHistorySelectedElements.Cookies) == BrowsingHistorySelectedElements.Cookies;
                this.chbFormData.IsChecked = (value & BrowsingHistorySelectedElements.FormData) == BrowsingHistorySelectedElements.FormData;
                this.chbHistory.IsChecked = (value & BrowsingHistorySelectedElements.History) == BrowsingHistorySelectedElements.History;
                this.chbPasswords.IsChecked = (value & BrowsingHistorySelectedElements.Passwords) == BrowsingHistorySelectedElements.Passwords;
                this.chbTempFiles.IsChecked = (value & BrowsingHistorySelectedElements.TemporaryInternetFiles) == BrowsingHistorySelectedElements.TemporaryInternetFiles;
            }
        }
        /// <summary>
        /// Runs once per type, before the first use. LicenseManager.Validate throws a
        /// LicenseException when validation fails, so the dialog cannot be created then.
        /// </summary>
        static BrowsingHistoryOptionsDialog()
        {
            LicenseManager.Validate(typeof(BrowsingHistoryOptionsDialog));
        }
        public BrowsingHistoryOptionsDialog()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the named controls it labels exist
            // only after the XAML is loaded.
            InitializeStrings();
        }  
        public void InitializeStrings()
        {            
            // The configured title text is a format string, and the application title fills its
            // {0} placeholder.
            this.Title = String.Format(App.ConfigText("TXT_BrowsingDataDeletion_Title"), App.Title);
            this.btnCancel.Content = App.ConfigText("BTN_Cancel");
            this.btnOK.Content = App.ConfigText("BTN_OK");
            this.rbAll.Content = App.ConfigText("OPT_BrowsingDataDeletion_Mode1");
            this.rbAllEx.Content = App.ConfigText("OPT_BrowsingDataDeletion_Mode2");
            this.rbSelected.Content = App.ConfigText("OPT_BrowsingDataDeletion_Mode3");
            this.chbCookies.Content = App.ConfigText("OPT_BrowsingDataDeletion_Mode3_Cookies");
            this.chbFormData.Content = App.ConfigText("OPT_BrowsingDataDeletion_Mode3_FormData");
            this.chbHistory.Content = App.ConfigText("OPT_BrowsingDataDeletion_Mode3_History");
            this.chbPasswords.Content = App.ConfigText("OPT_BrowsingDataDeletion_Mode3_Passwords");
            this.chbTempFiles.Content = App.ConfigText("OPT_BrowsingDataDeletion_Mode3_TemporaryInternetFiles");
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without setting DialogResult, unlike OK.
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog also closes it, so OK needs
            // no separate Close call.
            this.DialogResult = true;
        }                                       
    }
}
