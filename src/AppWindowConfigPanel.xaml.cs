/*
 * Edits the window parameters in App.Settings.WindowParams through a settings panel.
 * InitializeStrings fills the labels from App.ConfigText. InitializeControls copies the stored
 * values into the controls while CanRaiseModifySettingsEvent is off. UpdateSettings writes the
 * control values back. Every change handler calls RaiseModifySettingsEvent, and the two selection
 * handlers also show or hide the fields that apply only to the chosen location base or location
 * type.
 */
using LorroTra.X;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LorroTra
{
    using Licensing;

    /// <summary>
    /// Interaction logic for AppWindowConfigPanel.xaml
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class AppWindowConfigPanel : ConfigPanel
    {
        static AppWindowConfigPanel()
        {
            // A static constructor runs once, before the type is first used;
            // LicenseManager.Validate throws a LicenseException when the provider grants no valid
            // license, so no panel can then be created.
            System.ComponentModel.LicenseManager.Validate(typeof(AppWindowConfigPanel));
        }

        public AppWindowConfigPanel() : base()
        {
            // Loads the XAML and assigns the named controls, which every other member of this
            // panel relies on.
            InitializeComponent();
        }

        public override void InitializeStrings()
        {
            base.InitializeStrings();

            // Each label is looked up by key in App.ConfigText, so calling this again after a
            // language change relabels the panel.
            tbTitle.Text = App.ConfigText(a0sOizhKZt.a0sKZ3EAmI);
            chbBorder.Content = App.ConfigText(a0sOizhKZt.a04nzre8PB);
            tbLocationHeader.Text = App.ConfigText(a0sOizhKZt.a0vzcb5yRi);
            tbLocationBase.Text = App.ConfigText(a0sOizhKZt.a0PnvvpsS0);
            tbScreenIndex.Text = App.ConfigText(a0sOizhKZt.a0EdI63T6i);
            tbLocationType.Text = App.ConfigText(a0sOizhKZt.a0iY854O3a);
            tbLocation.Text = App.ConfigText(a0sOizhKZt.a0SP1UEeiM);
            tbSize.Text = App.ConfigText(a0sOizhKZt.a0khfz5KFC);
            tbMargins.Text = App.ConfigText(a0sOizhKZt.a0e9xpIwcx);
            tbCustomBackgroundHeader.Text = App.ConfigText(a0sOizhKZt.a0BS0hkOkt);
            chbCustomBackground.Content = App.ConfigText(a0sOizhKZt.a0bdlgJoaS);
            tbCustomBackground.Text = App.ConfigText(a0sOizhKZt.a0Alo5goAw);
            
            // The composite editors hold their own inner labels and must be localized separately.
            tcMargins.InitializeStrings();
            pcLocation.InitializeStrings();
            scSize.InitializeStrings();
        }

        public override void InitializeControls()
        {
            base.InitializeControls();

            // The assignments below can fire the ValueChanged and SelectionChanged handlers, which
            // call RaiseModifySettingsEvent; the flag is off while stored values load and is set
            // back at the end, so an exception in between would leave it off.
            CanRaiseModifySettingsEvent = false;
            chbBorder.IsChecked = App.Settings.WindowParams.Border;
            pcLocation.Value = App.Settings.WindowParams.Location;
            scSize.Value = App.Settings.WindowParams.Size;
            tcMargins.Value = App.Settings.WindowParams.Margins;
            numScreenIndex.Value = App.Settings.WindowParams.ScreenIndex;

            // Setting the selection can run the SelectionChanged handlers, which set the
            // visibility of the screen index, location and size fields to match the stored values.
            cbLocationBase.SelectedEnumValue = App.Settings.WindowParams.LocationBase;
            // Saved is taken out of the choices before the stored type is selected, so the user
            // cannot pick it here.
            cbLocationType.Remove(WindowLocationType.Saved); // removes WindowLocationType.Saved
            cbLocationType.SelectedEnumValue = App.Settings.WindowParams.LocationType;

            chbCustomBackground.IsChecked = App.Settings.WindowParams.IsCustomBackground;
            bcCustomBackground.Value = Json.Clone(App.Settings.WindowParams.CustomBackground);
    
            CanRaiseModifySettingsEvent = true;
        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();

            // IsChecked is a nullable bool, and .Value assumes the box is not in its null
            // (indeterminate) state.
            App.Settings.WindowParams.Border = chbBorder.IsChecked.Value;
            App.Settings.WindowParams.Location = pcLocation.Value;
            App.Settings.WindowParams.Size = scSize.Value;
            App.Settings.WindowParams.Margins = tcMargins.Value;
            // Keeps the stored screen index if the box has been cleared to null.
            App.Settings.WindowParams.ScreenIndex = numScreenIndex.Value ?? App.Settings.WindowParams.ScreenIndex;
            App.Settings.WindowParams.LocationBase = cbLocationBase.SelectedEnumValue;
            App.Settings.WindowParams.LocationType = cbLocationType.SelectedEnumValue;
            App.Settings.WindowParams.IsCustomBackground = chbCustomBackground.IsChecked.Value;
            App.Settings.WindowParams.CustomBackground = Json.Clone(bcCustomBackground.Value);
        }

        private void numScreenIndex_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            RaiseModifySettingsEvent();
        }

        private void scSize_ValueChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void pcLocation_ValueChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void tcMargins_ValueChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void chbBorder_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void cbLocationBase_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The screen index row is shown only when the base is Screen; for any other base it is
            // collapsed and takes no layout space.
            RaiseModifySettingsEvent();
            if (cbLocationBase.SelectedEnumValue == WindowLocationBase.Screen)
            {
                tbScreenIndex.Visibility = System.Windows.Visibility.Visible;
                numScreenIndex.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                tbScreenIndex.Visibility = System.Windows.Visibility.Collapsed;
                numScreenIndex.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void cbLocationType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RaiseModifySettingsEvent();
            // Full hides both location and size, Center and None hide only the location, and any
            // other type, for example a positioned one, shows both.
            switch(cbLocationType.SelectedEnumValue)
            { 
                case WindowLocationType.Full:
                    tbLocation.Visibility = System.Windows.Visibility.Collapsed;
                    pcLocation.Visibility = System.Windows.Visibility.Collapsed;
                    tbSize.Visibility = System.Windows.Visibility.Collapsed;
                    scSize.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case WindowLocationType.Center:
                case WindowLocationType.None:
                    tbLocation.Visibility = System.Windows.Visibility.Collapsed;
                    pcLocation.Visibility = System.Windows.Visibility.Collapsed;
                    tbSize.Visibility = System.Windows.Visibility.Visible;
                    scSize.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    tbLocation.Visibility = System.Windows.Visibility.Visible;
                    pcLocation.Visibility = System.Windows.Visibility.Visible;
                    tbSize.Visibility = System.Windows.Visibility.Visible;
                    scSize.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
        }


        #region Background
        /// <summary>
        /// Toggling the custom background reports an edit; the background itself is read from
        /// bcCustomBackground only in UpdateSettings.
        /// </summary>
        private void chbCustomBackground_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }

        private void bcCustomBackground_BackgroundChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifySettingsEvent();
        }
        #endregion
    }
}
