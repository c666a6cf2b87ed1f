/*
 * A modal WPF dialog that asks where an export should go (a file path, LAN kiosks or web kiosks)
 * and exposes the choice through read-only properties for the caller to read after ShowDialog
 * returns true. OnContentRendered reads App.ConfigMode, fills and shows the matching kiosk list,
 * and hides target items that cannot be used. Changes to the target combo, the path box or the
 * kiosk lists all lead to EnableExport, which turns the Export button on only when the selected
 * target has usable input. Export sets DialogResult, and Cancel closes without setting it.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using LorroTra.X;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for SelectExportTargetDialog.xaml
    /// </summary>
    [License(LicenseType.Trial, "SelectExportTargetDialog", true,  3, 10, 2016, PublicKey = 
"<RSAKeyValue>PLACEHOLDER_LICENSE_KEY</RSAKeyValue>")]
    public partial class SelectExportTargetDialog : Window
    {
        public bool IsToFile { get { return cbTarget.SelectedItem == cbiTargetFile; } }
        public bool IsToLanKiosks { get { return cbTarget.SelectedItem == cbiTargetLan; } }
        public bool IsToWebKiosks { get { return cbTarget.SelectedItem == cbiTargetWeb; } }
        /// <summary>
        /// Returns the path text as typed, and EnableExport only checks that it is not blank.
        /// </summary>
        public string FilePath { get { return txtFile.Text; } }
        /// <summary>
        /// Builds a new list on each read from the checked items, skipping any item that is not a
        /// LanKiosk and adding the result of Json.Clone for each one that is.
        /// </summary>
        public List<LanKiosk> SelectedLanKiosks
        {
            get
            {
                var kiosks = new List<LanKiosk>();

                foreach (var i in chblKiosks.SelectedItems)
                    if (i is LanKiosk) kiosks.Add(Json.Clone<LanKiosk>(i as LanKiosk));

                return kiosks;
            }
        }
        /// <summary>
        /// Splits SelectedValue on every character of the list's Delimiter and keeps only the
        /// pieces that parse as integers, so with a comma delimiter "3,7,x" gives [3, 7]. A blank
        /// SelectedValue gives an empty list.
        /// </summary>
        public List<int> SelectedWebKiosks
        {
            get
            {
                var kiosks = new List<int>();

                if (!string.IsNullOrWhiteSpace(chblWebKiosks.SelectedValue))
                {
                    var kss = chblWebKiosks.SelectedValue.Split(chblWebKiosks.Delimiter.ToCharArray());
                    int i = -1;
                    foreach (var s in kss)
                        if (int.TryParse(s, out i)) kiosks.Add(i);
                }

                return kiosks;
            }
        }
        /// <summary>
        /// IsChecked is nullable, so reading Value throws if the check box is ever in its
        /// indeterminate state.
        /// </summary>
        public bool ShowMessageBar { get { return chbShowMessageBar.IsChecked.Value; } }
        public int MessageBarTimeout { get { return txtMessageBarTimeout.Value; } }

        public bool ExportUserFiles { get { return chbExportUserFiles.IsChecked.Value; } set { chbExportUserFiles.IsChecked = value; } }

        /// <summary>
        /// Text runs after InitializeComponent because it writes into the named controls that call
        /// creates.
        /// </summary>
        public SelectExportTargetDialog()
        {
            InitializeComponent();

            Text();

            chbShowMessageBar.IsChecked = true;
            // The default countdown is 15, which the timeout's unit label describes as seconds.
            txtMessageBarTimeout.Value = 15;
            // The window's height follows its content while its width stays as set.
            SizeToContent = SizeToContent.Height;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void cbTarget_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CheckSelectTarget();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void txtFile_ModifyDataEvent(object sender, RoutedEventArgs e)
        {
            EnableExport();
        }

        private void chblKiosks_ItemSelectionChanged(object sender, Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs e)
        {
            EnableExport();
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Unlike the LAN list, this handler reruns CheckSelectTarget, which refreshes visibility
        /// and then calls EnableExport.
        /// </summary>
        private void chblWebKiosks_ItemSelectionChanged(object sender, Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs e)
        {
            CheckSelectTarget();
        }

        /// <summary>
        /// The file target needs a non-blank path, and each kiosk target needs at least one checked
        /// kiosk. With no recognised selection the button stays disabled.
        /// </summary>
        void EnableExport()
        {
            if (cbTarget.SelectedItem == cbiTargetFile)
            {
                this.btnExport.IsEnabled = string.IsNullOrWhiteSpace(txtFile.Text) == false;
            }
            else if (cbTarget.SelectedItem == cbiTargetLan)
            {
                this.btnExport.IsEnabled = chblKiosks.SelectedItems.Count > 0;
            }
            else if (cbTarget.SelectedItem == cbiTargetWeb)
            {
                this.btnExport.IsEnabled = chblWebKiosks.SelectedItems.Count > 0;
            }
            else
            {
                this.btnExport.IsEnabled = false;
            }
        }

        void Text()
        {
            // The localized title is a format string whose {0} receives App.Title.
            this.Title = string.Format(App.ConfigText("Kiosk_Select_Export_Target_Title"), App.Title);
            tbSelectTarget.Text = App.ConfigText("Select_Export_Target");
            cbiTargetFile.Content = App.ConfigText("Select_File");
            cbiTargetLan.Content = App.ConfigText("Lan_Kiosks");
            cbiTargetWeb.Content = App.ConfigText("Web_Kiosks");
            tbFile.Text = App.ConfigText("File");
            tbKiosk.Text = App.ConfigText("Kiosk");
            btnCancel.Content = App.ConfigText("Cancel");
            btnExport.Content = App.ConfigText("Export");

            chbShowMessageBar.Content = App.ConfigText("Show_Message");
            tbMessageBarTimeout.Text = App.ConfigText("Message_Bar_Auto_Close_Countdown");
            tbMessageBarTimeoutUnit.Text = App.ConfigText("Seconds");
            chbExportUserFiles.Content = App.ConfigText("Export_User_Files_To_Kiosk");
        }

        /// <summary>
        /// Both kiosk targets show the same spKiosk panel. Which list inside it is visible was
        /// already fixed by the config mode in OnContentRendered. If no target is selected,
        /// visibility is left as it is.
        /// </summary>
        void CheckSelectTarget()
        {
            if (cbTarget.SelectedItem == cbiTargetFile)
            {
                tbFile.Visibility = Visibility.Visible;
                txtFile.Visibility = Visibility.Visible;

                spKiosk.Visibility = Visibility.Collapsed;
            }
            else if (cbTarget.SelectedItem == cbiTargetLan)
            {
                tbFile.Visibility = Visibility.Collapsed;
                txtFile.Visibility = Visibility.Collapsed;

                spKiosk.Visibility = Visibility.Visible;
            }
            else if (cbTarget.SelectedItem == cbiTargetWeb)
            {
                tbFile.Visibility = Visibility.Collapsed;
                txtFile.Visibility = Visibility.Collapsed;

                spKiosk.Visibility = Visibility.Visible;
            }

            EnableExport();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // Everything starts collapsed so that only the controls for the current config mode
            // and chosen target are shown.
            txtFile.Visibility = Visibility.Collapsed;
            tbFile.Visibility = Visibility.Collapsed;
            spKiosk.Visibility = Visibility.Collapsed;
            chblKiosks.Visibility = Visibility.Collapsed;
            chblWebKiosks.Visibility = Visibility.Collapsed;

            if (App.ConfigMode == ConfigMode.Lan)
            {
                chblKiosks.Visibility = Visibility.Visible;

                if (File.Exists(App.LanKiosksFilePath))
                {
                    // Only enabled kiosks are listed. If the file is missing, the list stays empty
                    // and the LAN target is hidden below.
                    var l = Json.Deserialize<LanKioskCollection>(App.LanKiosksFilePath);

                    var eks = from k in l
                              where k.Enabled
                              select k;
                    chblKiosks.ItemsSource = eks;
                }

                cbiTargetLan.Visibility = chblKiosks.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

                cbiTargetWeb.Visibility = Visibility.Collapsed;

                // A change of selected index raises SelectionChanged, which runs CheckSelectTarget
                // to show the matching inputs.
                cbTarget.SelectedIndex = 0;
            }
            else if(App.ConfigMode == ConfigMode.Web)
            {
                // Observers get neither kiosk target and no preselected item. Only the file item
                // stays offered.
                if(App.WebConfigLogin.WebConfigUser.UserType == WebConfigUserType.Observer)
                {
                    chblWebKiosks.Visibility = Visibility.Collapsed;

                    cbiTargetWeb.Visibility = Visibility.Collapsed;
                    cbiTargetLan.Visibility = Visibility.Collapsed;
                }
                else
                {
                    chblWebKiosks.Visibility = Visibility.Visible;
                    WebConfigMethods.ReadKioskList(busy_indicator, chblWebKiosks);

                    // The web target is offered only if the list has items once ReadKioskList
                    // returns.
                    cbiTargetWeb.Visibility = chblWebKiosks.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
                    cbiTargetLan.Visibility = Visibility.Collapsed;

                    cbTarget.SelectedIndex = 0;
                }
            }

            // This runs last so the Export button matches whatever target ends up selected, and
            // stays disabled if there is none.
            EnableExport();
        }
    }
}
