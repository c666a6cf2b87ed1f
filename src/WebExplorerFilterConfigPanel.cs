/*
 * Edits the web explorer filter settings through working copies held by the panel.
 * InitializeControls fills the controls and the two item lists from App.Settings, and
 * UpdateSettings writes them back, replacing both stored lists. Between those calls, the grid is
 * bound to whichever list matches the selected filter method, and rows are added or deleted there.
 * Every edit, list change or option toggle calls RaiseModifySettingsEvent. InitializeControls sets
 * CanRaiseModifySettingsEvent to false while it loads and back to true at the end.
 */
namespace LorroTra
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using Xceed.Wpf.Toolkit;

    public partial class WebExplorerFilterConfigPanel : ConfigPanel
    {
        /// <summary>
        /// Working rows shown in the grid when the method is BlackList. Edits stay here until
        /// UpdateSettings rebuilds the stored list from them.
        /// </summary>
        private WebFilterItemCollection BlackList;
        /// <summary>
        /// Working rows shown when the method is WhiteList. It is kept alongside BlackList, so
        /// switching the method back and forth does not lose the rows of either list.
        /// </summary>
        private WebFilterItemCollection WhiteList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebExplorerFilterConfigPanel()
        {
            // Both lists are created before InitializeComponent, so neither field is null when a
            // handler wired in markup runs during component setup.
            this.BlackList = new WebFilterItemCollection();
            this.WhiteList = new WebFilterItemCollection();
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitializeStrings()
        {
            base.InitializeStrings();
            // Each label is looked up by the key "WebExplorerFilterConfigPanel." plus the
            // control's name, so a new or renamed control needs a matching text key.
            this.tbTitle.Text = App.ConfigText("WebExplorerFilterConfigPanel.tbTitle");
            this.tbFilterMethod.Text = App.ConfigText("WebExplorerFilterConfigPanel.tbFilterMethod");
            this.chbPlayBeep.Content = App.ConfigText("WebExplorerFilterConfigPanel.chbPlayBeep");
            this.chbShowMessage.Content = App.ConfigText("WebExplorerFilterConfigPanel.chbShowMessage");
            this.chbShowMessageBox.Content = App.ConfigText("WebExplorerFilterConfigPanel.chbShowMessageBox");
            this.chbReport.Content = App.ConfigText("WebExplorerFilterConfigPanel.chbReport");
            this.lnkAdd.Text = App.ConfigText("WebExplorerFilterConfigPanel.lnkAdd");
            this.lnkDel.Text = App.ConfigText("WebExplorerFilterConfigPanel.lnkDel");
            this.colUrl.Header = App.ConfigText("WebExplorerFilterConfigPanel.colUrl");
            this.colRegExp.Header = App.ConfigText("WebExplorerFilterConfigPanel.colRegExp");
            this.colPlayBeep.Header = App.ConfigText("WebExplorerFilterConfigPanel.colPlayBeep");
            this.colReport.Header = App.ConfigText("WebExplorerFilterConfigPanel.colReport");
            this.colShowMessage.Header = App.ConfigText("WebExplorerFilterConfigPanel.colShowMessage");
            this.colShowMessageBox.Header = App.ConfigText("WebExplorerFilterConfigPanel.colShowMessageBox");
            this.tbMessageBoxSettingsHeader.Text = App.ConfigText("WebExplorerFilterConfigPanel.tbMessageBoxSettingsHeader");
            this.tbTimeoutLabel.Text = App.ConfigText("WebExplorerFilterConfigPanel.tbTimeoutLabel");
            this.tbTimeoutUnit.Text = App.ConfigText("WebExplorerFilterConfigPanel.tbTimeoutUnit");
            this.tbBackgroundImage.Text = App.ConfigText("WebExplorerFilterConfigPanel.tbBackgroundImage");
            this.tbAudioFile.Text = App.ConfigText("WebExplorerFilterConfigPanel.tbAudioFile");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitializeControls()
        {
            base.InitializeControls();
            // Emptying the lists first makes a repeated InitializeControls reload the rows instead
            // of appending them after the old ones.
            this.WhiteList.Clear();
            this.BlackList.Clear();
            this.CanRaiseModifySettingsEvent = false;
            this.cbFilterMethod.SelectedEnumValue = App.Settings.WebExplorer.Filter.Method;
            // The boxes are always given true or false here. UpdateSettings reads IsChecked.Value,
            // which throws if a box holds null.
            this.chbPlayBeep.IsChecked = new bool?(App.Settings.WebExplorer.Filter.PlayBeep);
            this.chbShowMessage.IsChecked = new bool?(App.Settings.WebExplorer.Filter.ShowMessage);
            this.chbReport.IsChecked = new bool?(App.Settings.WebExplorer.Filter.Report);
            this.chbShowMessageBox.IsChecked = new bool?(App.Settings.WebExplorer.Filter.ShowMessageBox);
            foreach (WebFilterItem item in App.Settings.WebExplorer.Filter.WhiteList)
            {
                // A new WebFilterItem is built from each stored item, so the grid's list holds its
                // own objects rather than the ones inside App.Settings.
                WebFilterItem item2 = item;
                this.WhiteList.Add(new WebFilterItem(item2));
            }
            foreach (WebFilterItem item3 in App.Settings.WebExplorer.Filter.BlackList)
            {
                WebFilterItem item4 = item3;
                this.BlackList.Add(new WebFilterItem(item4));
            }
            // numTimeout holds a nullable int. UpdateSettings handles an empty box by keeping the
            // old timeout.
            this.numTimeout.Value = new int?(App.Settings.WebExplorer.Filter.MessageBoxSettings.Timeout);
            this.txtBackgroundImage.TextDictionary = X.Json.Clone<TextDictionary>(App.Settings.WebExplorer.Filter.MessageBoxSettings.ImageFilePath);
            // Each of these controls carries both a path dictionary and a checked flag. The flag
            // is stored as UseImageBackground here and as PlaySound for the audio control.
            this.txtBackgroundImage.IsChecked = App.Settings.WebExplorer.Filter.MessageBoxSettings.UseImageBackground;
            this.txtAudioFile.TextDictionary = X.Json.Clone<TextDictionary>(App.Settings.WebExplorer.Filter.MessageBoxSettings.AudioFilePath);
            this.txtAudioFile.IsChecked = App.Settings.WebExplorer.Filter.MessageBoxSettings.PlaySound;
            // Handlers are attached only after the loading loops, so the Add calls above do not
            // reach them on the first load. Both lists share the same two handlers.
            this.BlackList.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnCollectionChanged);
            this.BlackList.WebFilterItemChangedEvent += new WebFilterItemChangedDelegate(this.OnWebFilterItemChanged);
            this.WhiteList.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnCollectionChanged);
            this.WhiteList.WebFilterItemChangedEvent += new WebFilterItemChangedDelegate(this.OnWebFilterItemChanged);
            // UpdateView binds the grid to the list for the loaded method. UpdateDelLink runs
            // after it, so the Delete link follows the selection of the newly bound grid.
            this.UpdateView();
            this.UpdateDelLink();
            this.CanRaiseModifySettingsEvent = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateSettings()
        {
            base.UpdateSettings();
            App.Settings.WebExplorer.Filter.Method = this.cbFilterMethod.SelectedEnumValue;
            App.Settings.WebExplorer.Filter.PlayBeep = this.chbPlayBeep.IsChecked.Value;
            App.Settings.WebExplorer.Filter.ShowMessage = this.chbShowMessage.IsChecked.Value;
            App.Settings.WebExplorer.Filter.Report = this.chbReport.IsChecked.Value;
            App.Settings.WebExplorer.Filter.ShowMessageBox = this.chbShowMessageBox.IsChecked.Value;
            // The stored list is cleared and rebuilt in grid order. A row deleted in the panel
            // therefore disappears from the settings, and every row that remains is added again as
            // a newly constructed WebFilterItem.
            App.Settings.WebExplorer.Filter.BlackList.Clear();
            foreach (WebFilterItem item in this.BlackList)
            {
                App.Settings.WebExplorer.Filter.BlackList.Add(new WebFilterItem(item));
            }
            App.Settings.WebExplorer.Filter.WhiteList.Clear();
            foreach (WebFilterItem item3 in this.WhiteList)
            {
                App.Settings.WebExplorer.Filter.WhiteList.Add(new WebFilterItem(item3));
            }
            // An empty numeric box gives null, and the stored timeout is then left unchanged. For
            // example, with a stored value of 10 and a cleared box, Timeout stays 10.
            App.Settings.WebExplorer.Filter.MessageBoxSettings.Timeout = this.numTimeout.Value ?? App.Settings.WebExplorer.Filter.MessageBoxSettings.Timeout;
            App.Settings.WebExplorer.Filter.MessageBoxSettings.ImageFilePath = X.Json.Clone<TextDictionary>(this.txtBackgroundImage.TextDictionary);
            App.Settings.WebExplorer.Filter.MessageBoxSettings.UseImageBackground = this.txtBackgroundImage.IsChecked;
            App.Settings.WebExplorer.Filter.MessageBoxSettings.AudioFilePath = X.Json.Clone<TextDictionary>(this.txtAudioFile.TextDictionary);
            App.Settings.WebExplorer.Filter.MessageBoxSettings.PlaySound = this.txtAudioFile.IsChecked;
        }

        /// <summary>
        /// Only reports that something changed. The checkbox values themselves are read later, in
        /// UpdateSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallChecked(object sender, RoutedEventArgs e)
        {
            base.RaiseModifySettingsEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The Delete link follows the grid selection, so it is refreshed on every selection
            // change.
            this.UpdateDelLink();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkAdd_LinkClicked(object sender, RoutedEventArgs e)
        {
            // The method is read at click time, so the new row goes into the list currently shown.
            // The grid is unbound during the Add and rebound afterwards.
            WebFilterMethod selectedEnumValue = this.cbFilterMethod.SelectedEnumValue;
            this.dgView.ItemsSource = null;
            WebFilterItem item = new WebFilterItem();
            if (selectedEnumValue == WebFilterMethod.BlackList)
            {
                this.BlackList.Add(item);
                this.dgView.ItemsSource = this.BlackList;
            }
            else if (selectedEnumValue == WebFilterMethod.WhiteList)
            {
                this.WhiteList.Add(item);
                this.dgView.ItemsSource = this.WhiteList;
            }
            // The new, empty row is selected and scrolled into view at column 0, the address
            // column, ready for input.
            this.dgView.SelectedItem = item;
            this.dgView.ScrollIntoView(item, this.dgView.Columns[0]);
            base.RaiseModifySettingsEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkDel_LinkClicked(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the click does nothing and no question is asked.
            if (this.dgView.SelectedItems.Count == 0)
            {
                return;
            }
            string messageBoxText = "";
            // One selected row gets the singular question, and two or more get the plural one.
            if (this.dgView.SelectedItems.Count == 1)
            {
                messageBoxText = App.ConfigText("WebExplorerFilterConfigPanel.DeleteItemQuestion");
            }
            else
            {
                messageBoxText = App.ConfigText("WebExplorerFilterConfigPanel.DeleteItemsQuestion");
            }
            // No is the default button. Any answer other than Yes, including closing the box,
            // leaves the list untouched.
            if (System.Windows.MessageBox.Show(messageBoxText, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }
            WebFilterMethod selectedEnumValue = this.cbFilterMethod.SelectedEnumValue;
            WebFilterItemCollection underlyingView = null;
            if (selectedEnumValue == WebFilterMethod.BlackList)
            {
                underlyingView = this.BlackList;
            }
            else if (selectedEnumValue == WebFilterMethod.WhiteList)
            {
                underlyingView = this.WhiteList;
            }
            else
            {
                return;
            }
            // Removing a bound item also drops it from SelectedItems. Walking from the end keeps
            // the remaining indexes valid: with three rows selected, i runs 2, 1, 0.
            for (int i = this.dgView.SelectedItems.Count - 1; i >= 0; i--)
            {
                underlyingView.Remove(this.dgView.SelectedItems[i] as WebFilterItem);
            }
            // Setting the source to null and back rebinds the grid to the shortened list.
            this.dgView.ItemsSource = null;
            this.dgView.ItemsSource = underlyingView;
            base.RaiseModifySettingsEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbFilterMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change of method is itself a settings change. The grid is then rebound to the
            // other list, and the Delete link is recomputed for that list's selection.
            base.RaiseModifySettingsEvent();
            this.UpdateView();
            this.UpdateDelLink();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Fires for adds and removes in either list, since InitializeControls attaches it to
            // both.
            base.RaiseModifySettingsEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnNumTimeoutValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Any change to the timeout box counts as a settings change. The value itself is read
            // in UpdateSettings.
            base.RaiseModifySettingsEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtBackgroundImage_ModifyDataEvent(object sender, RoutedEventArgs e)
        {
            // Raised by the path controls. The path and flag are copied into settings only in
            // UpdateSettings.
            base.RaiseModifySettingsEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnWebFilterItemChanged(WebFilterItemCollection units, WebFilterItem item)
        {
            // Fires when a row inside a list is edited, as opposed to being added or removed,
            // which reaches OnCollectionChanged instead.
            base.RaiseModifySettingsEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateView()
        {
            // No method selected: the links, options and grid are all hidden.
            if (this.cbFilterMethod.SelectedValue == null)
            {
                this.dpLinks.Visibility = Visibility.Collapsed;
                this.spOptions.Visibility = Visibility.Collapsed;
                this.dgView.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The column indexing below throws if the grid has fewer than six columns. The
                // catch reports that and hides the list controls instead of leaving the panel half
                // updated.
                try
                {
                    switch (this.cbFilterMethod.SelectedEnumValue)
                    {
                        case WebFilterMethod.WhiteList:
                            this.tbMessageBoxSettingsHeader.Visibility = Visibility.Visible;
                            this.gridMessageBoxSettings.Visibility = Visibility.Visible;
                            this.dpLinks.Visibility = Visibility.Visible;
                            this.spOptions.Visibility = Visibility.Visible;
                            this.dgView.Visibility = Visibility.Visible;
                            // Column indexes follow the XAML order: 0 address, 1 regular
                            // expression, 2 beep, 3 notice, 4 report, 5 message box. A white list
                            // shows only the address and regular expression columns, because its
                            // refusals use the filter-wide options. Reordering the XAML columns
                            // changes what gets hidden here.
                            this.dgView.Columns[2].Visibility = Visibility.Collapsed;
                            this.dgView.Columns[3].Visibility = Visibility.Collapsed;
                            this.dgView.Columns[4].Visibility = Visibility.Collapsed;
                            this.dgView.Columns[5].Visibility = Visibility.Collapsed;
                            this.dgView.ItemsSource = this.WhiteList;
                            break;

                        // Black-list rows carry their own beep, notice, report and message box
                        // columns (2 to 5). The filter-wide options panel is therefore hidden and
                        // all four columns are shown.
                        case WebFilterMethod.BlackList:
                            this.tbMessageBoxSettingsHeader.Visibility = Visibility.Visible;
                            this.gridMessageBoxSettings.Visibility = Visibility.Visible;
                            this.dpLinks.Visibility = Visibility.Visible;
                            this.spOptions.Visibility = Visibility.Collapsed;
                            this.dgView.Visibility = Visibility.Visible;
                            this.dgView.Columns[2].Visibility = Visibility.Visible;
                            this.dgView.Columns[3].Visibility = Visibility.Visible;
                            this.dgView.Columns[4].Visibility = Visibility.Visible;
                            this.dgView.Columns[5].Visibility = Visibility.Visible;
                            this.dgView.ItemsSource = this.BlackList;
                            break;

                        // Any other method value hides the grid, its links, the options and the
                        // message box settings together.
                        default:
                            this.dpLinks.Visibility = Visibility.Collapsed;
                            this.spOptions.Visibility = Visibility.Collapsed;
                            this.dgView.Visibility = Visibility.Collapsed;
                            this.tbMessageBoxSettingsHeader.Visibility = Visibility.Collapsed;
                            this.gridMessageBoxSettings.Visibility = Visibility.Collapsed;
                            break;
                    }
                }
                catch (Exception exception)
                {
                    // After reporting the exception, only the links, options and grid are hidden.
                    // The message box settings keep their current visibility.
                    App.ReportException(exception);
                    this.dpLinks.Visibility = Visibility.Collapsed;
                    this.spOptions.Visibility = Visibility.Collapsed;
                    this.dgView.Visibility = Visibility.Collapsed;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateDelLink()
        {
            // The link is enabled only when at least one row is selected. lnkDel_LinkClicked also
            // checks the count, so a click with no selection does nothing.
            this.lnkDel.IsEnabled = this.dgView.SelectedItems.Count > 0;
        }
    }
}
