/*
 * Modal dialog for choosing an import source: a file path, a kiosk from the LAN list, or a kiosk
 * from the web list. After first render it hides every input, offers only the source entries that
 * fit App.ConfigMode, fills that mode's kiosk list and preselects the first source. Changing the
 * source shows the matching inputs. Every change of source, kiosk or file text runs CheckReady,
 * which enables Import only when the chosen source has a usable value. Execute returns the closed
 * window after Import, and the caller reads the source flags and the FilePath, LanKiosk or
 * WebKioskID value from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;

namespace LorroTra
{
    ///<summary>
    /// Interaktionslogik für SelectImportSourceDialog.xaml
    ///</summary>
    public partial class SelectImportSourceDialog : Window
    {
        public bool IsFromFile
        {
            // Compares against the item instance itself; with no selection this is false.
            get { return (cbSource.SelectedItem == cbiSourceFile); }
        }
        public bool IsFromKiosk
        {
            // LAN and web both count as kiosk import; callers tell them apart through LanKiosk and
            // WebKioskID.
            get { return (cbSource.SelectedItem == cbiSourceLan || cbSource.SelectedItem == cbiSourceWeb); }
        }

        public string FilePath
        {
            // Resolved by App.GetAbsoluteFilePath, while CheckReady tests the raw typed text.
            get { return App.GetAbsoluteFilePath(txtFile.Text); }
        }
        public LanKiosk LanKiosk
        {
            // Yields null when nothing is selected, otherwise the selected kiosk passed through
            // X.Json.Clone.
            get { return (cbLanKiosks.SelectedItem == null) ? null : LorroTra.X.Json.Clone<LanKiosk>(cbLanKiosks.SelectedItem as LanKiosk); }
        }
        public int WebKioskID
        {
            // Gives -1 for an empty list or no selection; otherwise SelectedValue goes through
            // Convert.ToInt32, e.g. 12 gives 12.
            get { return (cbWebKiosks.Items.Count<1) ? -1 : (cbWebKiosks.SelectedValue == null) ? -1 : Convert.ToInt32(cbWebKiosks.SelectedValue); }
        }

        public bool ImportUserFiles
        {
            // Reading .Value throws InvalidOperationException if the checkbox is in its
            // indeterminate (null) state.
            get { return chbImportUserFiles.IsChecked.Value; }
            set { chbImportUserFiles.IsChecked = value; }
        }

        public SelectImportSourceDialog()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the named elements exist only after it.
            SetTexts();
        }
        
        private void SetTexts()
        {
            // The configured text serves as a format string, with App.Title filling its {0}
            // placeholder.
            Title = string.Format(App.ConfigText(StringResources.ImportWindow), App.Title);
            
            tbSelectSource.Text = App.ConfigText(StringResources.ImportWindowSelectSource);
            cbiSourceFile.Content = App.ConfigText(StringResources.ImportWindowSource1);
            cbiSourceLan.Content = App.ConfigText(StringResources.ImportWindowSource2);
            cbiSourceWeb.Content = App.ConfigText(StringResources.ImportWindowSource3);
            tbFile.Text = App.ConfigText(StringResources.ImportWindowSourceFile);
            tbKiosk.Text = App.ConfigText(StringResources.ImportWindowSourceInd);
            chbImportUserFiles.Content = App.ConfigText(StringResources.ImportUserFilesCB);
            
            btnCancel.Content = App.ConfigText(StringResources.TextCancel);
            btnImport.Content = App.ConfigText(StringResources.TextOK);
        }

        // check if import ready
        private void CheckReady()
        {
            // Starts false, so a selection matching no source branch, including no selection,
            // leaves Import disabled.
            bool isReady = false;

            // file
            if (cbSource.SelectedItem == cbiSourceFile)
            {
                isReady = LorroTra.X.IO.FileExists(txtFile.Text);
            }
            // lan
            else if (cbSource.SelectedItem == cbiSourceLan)
            {
                // The kiosk list needs items and a selection before Import is allowed.
                isReady = (cbLanKiosks.Items.Count > 0 && cbLanKiosks.SelectedIndex != -1);
            }
            // web
            else if (cbSource.SelectedItem == cbiSourceWeb)
            {
                isReady = (cbWebKiosks.Items.Count > 0 && cbWebKiosks.SelectedIndex != -1);
            }

            // set button
            btnImport.IsEnabled = isReady;
        }



        // -- Methods

        public static SelectImportSourceDialog Execute(Window owner)
        {
            SelectImportSourceDialog window = new SelectImportSourceDialog();
            window.Owner = owner;
            // The closed window is handed back when Import was pressed, so the caller reads the
            // chosen source from it; null means cancelled.
            return window.ShowDialog() == true ? window : null;
        }



        // -- Interface events

        // loaded
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
        // cancel
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window, so ShowDialog returns false and
            // Execute returns null.
            DialogResult = false;
        }
        // source combo
        private void cbSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // file
            if (cbSource.SelectedItem == cbiSourceFile)
            {
                txtFile.Visibility = Visibility.Visible;
                tbFile.Visibility = Visibility.Visible;
                
                cbLanKiosks.Visibility = Visibility.Collapsed;
                cbWebKiosks.Visibility = Visibility.Collapsed;
                tbKiosk.Visibility = Visibility.Collapsed;
                // The user-files checkbox is shown only for the web source, but ImportUserFiles
                // keeps its value while hidden.
                chbImportUserFiles.Visibility = Visibility.Collapsed;
            }
            // lan
            else if (cbSource.SelectedItem == cbiSourceLan)
            {
                txtFile.Visibility = Visibility.Collapsed;
                tbFile.Visibility = Visibility.Collapsed;
                
                cbLanKiosks.Visibility = Visibility.Visible;
                cbWebKiosks.Visibility = Visibility.Collapsed;
                tbKiosk.Visibility = Visibility.Visible;
                chbImportUserFiles.Visibility = Visibility.Collapsed;
            }
            // web
            else if (cbSource.SelectedItem == cbiSourceWeb)
            {
                txtFile.Visibility = Visibility.Collapsed;
                tbFile.Visibility = Visibility.Collapsed;
                
                cbLanKiosks.Visibility = Visibility.Collapsed;
                cbWebKiosks.Visibility = Visibility.Visible;
                tbKiosk.Visibility = Visibility.Visible;
                chbImportUserFiles.Visibility = Visibility.Visible;
            }

            // Each source has its own readiness rule, so switching sources must re-evaluate the
            // button.
            CheckReady();
        }
        // import
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            // Reachable only while CheckReady has enabled the button; closes with true, so Execute
            // returns this window.
            DialogResult = true;
        }
        
        // kiosk combos
        private void cbLanKiosks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckReady();
        }
        private void cbWebKiosks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckReady();
        }

        // file changed
        private void txtFile_ModifyDataEvent(object sender, RoutedEventArgs e)
        {
            // Re-checks on each edit, so Import follows whether the typed file exists.
            CheckReady();
        }



        // -- Methods

        // on content
        protected override void OnContentRendered(EventArgs e)
        {
            // List loading happens here rather than in the empty Window_Loaded handler.
            base.OnContentRendered(e);
            
            // All inputs start hidden; the SelectionChanged handler reveals the set for the chosen
            // source.
            txtFile.Visibility = Visibility.Collapsed;
            cbLanKiosks.Visibility = Visibility.Collapsed;
            cbWebKiosks.Visibility = Visibility.Collapsed;

            tbFile.Visibility = Visibility.Collapsed;
            tbKiosk.Visibility = Visibility.Collapsed;

            // in lan mode preset lan lists
            if (App.ConfigMode == ConfigMode.Lan)
            {
                cbiSourceWeb.Visibility = Visibility.Collapsed;
                
                // A missing kiosk file leaves the LAN list empty, which hides the LAN source entry
                // below.
                if (File.Exists(App.LanKiosksFilePath))
                {
                    LanKioskCollection collection = LorroTra.X.Json.Deserialize<LanKioskCollection>(App.LanKiosksFilePath);
                    // Only kiosks with Enabled set are offered.
                    IEnumerable<LanKiosk> lanKiosks = collection
                        .Where(val => val.Enabled);
                    cbLanKiosks.ItemsSource = lanKiosks;
                }

                cbiSourceLan.Visibility = (cbLanKiosks.Items.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
            }
            // in web mode preset web controller list
            else if (App.ConfigMode == ConfigMode.Web)
            {
                cbiSourceLan.Visibility = Visibility.Collapsed;
                // The web entry's visibility is taken from the item count right after
                // ReadKioskList returns.
                WebConfigMethods.ReadKioskList(busy_indicator, cbWebKiosks);
                cbiSourceWeb.Visibility = (cbWebKiosks.Items.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
            }

            // preselect
            cbSource.SelectedIndex = 0;
            
            // Runs again so the button is correct even when the preselection raised no
            // SelectionChanged.
            CheckReady();
        }
   }
}
