/*
 * Binds the keyboard section of App.Settings to a configuration panel of checkboxes and two
 * numeric scale inputs. InitializeStrings fills the captions, InitializeControls copies the stored
 * settings into the controls, and UpdateSettings writes the control state back. The click and
 * value-changed handlers only report that something changed through RaiseModifySettingsEvent; the
 * settings themselves are written only when UpdateSettings runs. A grid of six preview images is
 * dimmed or shown to match the row and column checkboxes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace LorroTra
{
   /// <summary>
   /// Interaction logic for KeyboardInterfaceConfigPanel.xaml
   /// </summary>
   [LicenseProvider(typeof(Protection.LicenseProvider))]
   public partial class KeyboardInterfaceConfigPanel : ConfigPanel
   {
      #region Public Constructors

      /// <summary>
      /// The static constructor runs once, before the type is first used, so license validation
      /// happens before any instance exists; LicenseManager.Validate throws a LicenseException when
      /// no valid license is granted.
      /// </summary>
      static KeyboardInterfaceConfigPanel()
      {
         LicenseManager.Validate(typeof(KeyboardInterfaceConfigPanel));
      }

      public KeyboardInterfaceConfigPanel()
      {
         // Runs the protection runtime setup before InitializeComponent builds the XAML controls.
         Protection.Runtime.Initialize();
         this.InitializeComponent();
      }

      #endregion Public Constructors

      #region Public Methods

      //---------------------------------------------------------------------
      /// <summary>
      /// Initialize panel strings
      /// </summary>
      public override void InitializeStrings()
      {
         base.InitializeStrings();

         // Each caption is fetched from the string table by numeric id and passed through
         // App.ConfigText. tbKeys and tbKeysHeader use the same id, so they show the same text.
         tbTitle.Text = App.ConfigText(Protection.StringTable.Get(77398));
         tbButtonsHeader.Text = App.ConfigText(Protection.StringTable.Get(77470));
         chbHideButtonVisible.Content = App.ConfigText(Protection.StringTable.Get(77558));
         chbDockButtonVisible.Content = App.ConfigText(Protection.StringTable.Get(77640));
         chbCloseButtonVisible.Content = App.ConfigText(Protection.StringTable.Get(77722));
         tbKeysHeader.Text = App.ConfigText(Protection.StringTable.Get(77806));
         tbScaleHeader.Text = App.ConfigText(Protection.StringTable.Get(77888));
         chbScaleEnabled.Content = App.ConfigText(Protection.StringTable.Get(77972));
         tbScaleX.Text = App.ConfigText(Protection.StringTable.Get(78058));
         tbScaleY.Text = App.ConfigText(Protection.StringTable.Get(78132));
         tbKeys.Text = App.ConfigText(Protection.StringTable.Get(77806));
         chbKeySimpleMode.Content = App.ConfigText(Protection.StringTable.Get(78206));
         chbHideLWinKey.Content = App.ConfigText(Protection.StringTable.Get(78294));
         chbHideRWinKey.Content = App.ConfigText(Protection.StringTable.Get(78378));
         chbHideAppsKey.Content = App.ConfigText(Protection.StringTable.Get(78462));
      }
      //---------------------------------------------------------------------
      /// <summary>
      /// Initialize state of controls
      /// </summary>
      public override void InitializeControls()
      {
         base.InitializeControls();

         // The flag is cleared while controls are filled from settings and set back afterwards.
         // Handlers such as numScale_ValueChanged can fire when Value is assigned in code, and
         // this way they run while the flag is false.
         this.CanRaiseModifySettingsEvent = false;
         chbCloseButtonVisible.IsChecked = App.Settings.Keyboard.CloseButtonVisible;
         chbHideButtonVisible.IsChecked = App.Settings.Keyboard.HideButtonVisible;
         chbDockButtonVisible.IsChecked = App.Settings.Keyboard.DockButtonVisible;
         // Only one of the dock and hide checkboxes is shown, depending on App.Type. The hidden
         // one still holds its loaded value, and UpdateSettings writes it back unchanged.
         if (App.Type == AppType.Keyboard)
            chbDockButtonVisible.Visibility = Visibility.Collapsed;
         else
            chbHideButtonVisible.Visibility = Visibility.Collapsed;
         // Each checkbox is checked only when its own bit is set in the Panels flags. For example,
         // if Panels holds Col0 and Row1, only chbCol0 and chbRow1 start checked.
         chbCol0.IsChecked = (App.Settings.Keyboard.Panels & KeyboardPanels.Col0) == KeyboardPanels.Col0;
         chbCol1.IsChecked = (App.Settings.Keyboard.Panels & KeyboardPanels.Col1) == KeyboardPanels.Col1;
         chbCol2.IsChecked = (App.Settings.Keyboard.Panels & KeyboardPanels.Col2) == KeyboardPanels.Col2;
         chbRow0.IsChecked = (App.Settings.Keyboard.Panels & KeyboardPanels.Row0) == KeyboardPanels.Row0;
         chbRow1.IsChecked = (App.Settings.Keyboard.Panels & KeyboardPanels.Row1) == KeyboardPanels.Row1;
         chbScaleEnabled.IsChecked = App.Settings.Keyboard.Scale.Enabled;
         // The stored factor is shown as an integer percent. For example, 1.25 shows as 125, and
         // it is rounded, so 1.257 shows as 126.
         numScaleX.Value = (int)Math.Round(App.Settings.Keyboard.Scale.ScaleX * 100);
         numScaleY.Value = (int)Math.Round(App.Settings.Keyboard.Scale.ScaleY * 100);
         chbKeySimpleMode.IsChecked = App.Settings.Keyboard.KeySimpleMode;
         chbHideLWinKey.IsChecked = App.Settings.Keyboard.HideLWinKey;
         chbHideRWinKey.IsChecked = App.Settings.Keyboard.HideRWinKey;
         chbHideAppsKey.IsChecked = App.Settings.Keyboard.HideAppsKey;
         this.CanRaiseModifySettingsEvent = true;

         // Called after the checkboxes are loaded so the preview images match the stored panels
         // from the start.
         UpdateKeyPanelImages();
      }
      /// <summary>
      /// Update settings
      /// </summary>
      public override void UpdateSettings()
      {
         base.UpdateSettings();

         // IsChecked.Value relies on each checkbox holding true or false. A null IsChecked, which
         // is the indeterminate state, would throw here.
         App.Settings.Keyboard.CloseButtonVisible = chbCloseButtonVisible.IsChecked.Value;
         App.Settings.Keyboard.HideButtonVisible = chbHideButtonVisible.IsChecked.Value;
         App.Settings.Keyboard.DockButtonVisible = chbDockButtonVisible.IsChecked.Value;
         App.Settings.Keyboard.Panels = KeyboardPanels.All;
         if (chbCol0.IsChecked == true)
            App.Settings.Keyboard.Panels |= KeyboardPanels.Col0;
         if (chbCol1.IsChecked == true)
            App.Settings.Keyboard.Panels |= KeyboardPanels.Col1;
         if (chbCol2.IsChecked == true)
            App.Settings.Keyboard.Panels |= KeyboardPanels.Col2;
         if (chbRow0.IsChecked == true)
            App.Settings.Keyboard.Panels |= KeyboardPanels.Row0;
         if (chbRow1.IsChecked == true)
            App.Settings.Keyboard.Panels |= KeyboardPanels.Row1;
         App.Settings.Keyboard.Scale.Enabled = chbScaleEnabled.IsChecked.Value;
         // The percent is converted back to a factor, so 125 becomes 1.25. If the control has no
         // value, the nullable division gives null and the stored factor is kept.
         App.Settings.Keyboard.Scale.ScaleX = (double?)numScaleX.Value / 100 ?? App.Settings.Keyboard.Scale.ScaleX;
         App.Settings.Keyboard.Scale.ScaleY = (double?)numScaleY.Value / 100 ?? App.Settings.Keyboard.Scale.ScaleY;
         App.Settings.Keyboard.KeySimpleMode = chbKeySimpleMode.IsChecked.Value;
         App.Settings.Keyboard.HideLWinKey = chbHideLWinKey.IsChecked.Value;
         App.Settings.Keyboard.HideRWinKey = chbHideRWinKey.IsChecked.Value;
         App.Settings.Keyboard.HideAppsKey = chbHideAppsKey.IsChecked.Value;
      }
      #endregion Public Methods

      #region Private Methods

      //-----------------------------------------------------------------------
      private void chbCloseButtonVisible_Click(object sender, RoutedEventArgs e)
      {
         RaiseModifySettingsEvent();
      }
      //-----------------------------------------------------------------------
      private void chbScaleEnabled_Click(object sender, RoutedEventArgs e)
      {
         RaiseModifySettingsEvent();
      }
      //-----------------------------------------------------------------------
      private void chbKeys_Click(object sender, RoutedEventArgs e)
      {
         // Besides reporting the change, this refreshes the preview images so they follow the row
         // and column checkboxes right away.
         RaiseModifySettingsEvent();

         UpdateKeyPanelImages();
      }
      //-----------------------------------------------------------------------
      private void numScale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
      {
         // Fires for both scale inputs and also when Value is set in code. That is why
         // InitializeControls clears CanRaiseModifySettingsEvent around its assignments.
         RaiseModifySettingsEvent();
      }
      //-----------------------------------------------------------------------
      private void chbKeySimpleMode_Click(object sender, RoutedEventArgs e)
      {
         RaiseModifySettingsEvent();
      }
      //-----------------------------------------------------------------------
      private void chbHideKeys_Click(object sender, RoutedEventArgs e)
      {
         RaiseModifySettingsEvent();
      }
      //-----------------------------------------------------------------------
      private void chbHideButtonVisible_Click(object sender, RoutedEventArgs e)
      {
         RaiseModifySettingsEvent();
      }
      private void chbDockButtonVisible_Click(object sender, RoutedEventArgs e)
      {
         RaiseModifySettingsEvent();
      }
      /// <summary>
      /// Each image sits where one row meets one column. It is fully opaque only when both its row
      /// and its column checkboxes are checked, and dimmed to 0.3 otherwise.
      /// </summary>
      private void UpdateKeyPanelImages()
      {
         // For example, with Row0 checked and Col2 unchecked, img_0_0 is at 1.0 if Col0 is
         // checked, while img_0_2 stays at 0.3.
         img_0_0.Opacity = (chbRow0.IsChecked == true) && (chbCol0.IsChecked == true) ? 1.0 : 0.3;
         img_0_1.Opacity = (chbRow0.IsChecked == true) && (chbCol1.IsChecked == true) ? 1.0 : 0.3;
         img_0_2.Opacity = (chbRow0.IsChecked == true) && (chbCol2.IsChecked == true) ? 1.0 : 0.3;
         img_1_0.Opacity = (chbRow1.IsChecked == true) && (chbCol0.IsChecked == true) ? 1.0 : 0.3;
         img_1_1.Opacity = (chbRow1.IsChecked == true) && (chbCol1.IsChecked == true) ? 1.0 : 0.3;
         img_1_2.Opacity = (chbRow1.IsChecked == true) && (chbCol2.IsChecked == true) ? 1.0 : 0.3;
      }
      #endregion Private Methods
   }
}
