/*
 * Edits a list of wildcard filter strings in a grid, with an optional on-screen keyboard. A caller
 * passes strings in with SetExceptions before showing the dialog, and reads the edited values back
 * with GetExceptions, usually after OK sets DialogResult to true. Every edit changes the one
 * shared items list. The grid is then detached and rebound so that it shows the change.
 */
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.Windows.Controls;
using System.Windows;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Diagnostics;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Markup;
using System.Windows.Media.Media3D;
using System.Windows.Resources;
using System.Windows.Shell;

namespace LorroTra{
  [LicenseProvider(typeof(Protection.LicenseProvider))]
public partial class NewWindowPolicyExceptionsDialog : Window
{ 
  /// <summary>
  /// The one list bound to the grid; the add, remove and clear handlers all change it in place.
  /// </summary>
  private List<StringItem> items;

  public NewWindowPolicyExceptionsDialog()
  {
    items = new List<StringItem>();

    InitializeComponent();
    InitDialog();
  }

  private void InitDialog()
  {
    Title = string.Format(App.ConfigText("NewWindowPolicy.ExceptionsDialog.Title"), App.Title);

    btnCancel.Content = App.ConfigText("MessageBox.Cancel");
    btnOK.Content = App.ConfigText("MessageBox.Ok");
    btnClear.Content = App.ConfigText("MessageBox.Clear");
    btnShowKeyboard.Content = App.ConfigText("MessageBox.ShowKeyboard");
    btnHideKeyboard.Content = App.ConfigText("MessageBox.HideKeyboard");
    lnkAdd.Text = App.ConfigText("Button.Add");
    lnkDel.Text = App.ConfigText("Button.Remove");
    colWildcard.Header = App.ConfigText("NewWindowPolicy.ExceptionsDialog.Content.WildcardFilter");
  }

  internal void SetExceptions(List<string> exclusions)
  {
    // A null argument keeps the current items but still binds the grid.
    if (exclusions != null)
    {
      items.Clear();

      foreach (string exc in exclusions)
        items.Add(new StringItem() { Value = exc });
    }

    dgItems.ItemsSource = items;
  }

  /// <summary>
  /// Fills the caller's list rather than returning a new one, replacing its contents; a null list
  /// is left alone and nothing is copied.
  /// </summary>
  internal void GetExceptions(List<string> exclusions)
  {
    if (exclusions != null)
    {
      exclusions.Clear();

      foreach (StringItem item in items)
        exclusions.Add(item.Value);
    }
  }

  private void lnkAdd_LinkClicked(object sender, RoutedEventArgs e)
  {
    // List<T> raises no change notifications, so the grid is unbound and rebound for the new row
    // to appear.
    dgItems.ItemsSource = null;
    // Adds an empty row for the user to type a filter into.
    items.Add(new StringItem() { Value = "" });
    dgItems.ItemsSource = items;
  }

  private void lnkDel_LinkClicked(object sender, RoutedEventArgs e)
  {
    if (dgItems.SelectedItem != null)
    {
      StringItem itm = dgItems.SelectedItem as StringItem;

      if (itm != null)
      {
        // Any answer other than Yes leaves the list unchanged.
        if (MessageBox.Show(App.ConfigText("Message.Wildcard.DeleteItem"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

        dgItems.ItemsSource = null;
        items.Remove(itm);
        dgItems.ItemsSource = items;
      }
    }
  }

  private void Window_Loaded(object sender, RoutedEventArgs e)
  {
    InitDialog();
    btnHideKeyboard.Visibility = Visibility.Collapsed;

    btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;

    // Only sets the keyboard up when enabled; Window_Closed tears it down under the same check.
    if (App.VirtualKeyboardEnabled)
    {
      keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
      keyboard.InitKeyboardCtrl();
      keyboard.InitKeys();
    }
  }

  private void btnCancel_Click(object sender, RoutedEventArgs e)
  {
    DialogResult = false;
  }

  private void btnOK_Click(object sender, RoutedEventArgs e)
  {
    DialogResult = true;
  }

  private void btnClear_Click(object sender, RoutedEventArgs e)
  {
    dgItems.ItemsSource = null;
    items.Clear();
    dgItems.ItemsSource = items;
  }

  private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
  {
    // Does nothing unless the keyboard is enabled, matching the setup in Window_Loaded.
    if (!App.VirtualKeyboardEnabled) return;

    btnShowKeyboard.Visibility = Visibility.Collapsed;
    btnHideKeyboard.Visibility = Visibility.Visible;

    keyboard.Visibility = Visibility.Visible;

    App.DoEvents();

    // Switching to Manual first makes the Height setting a real change, so the window fits its
    // height to the keyboard now shown.
    SizeToContent = SizeToContent.Manual;
    SizeToContent = SizeToContent.Height;
  }

  private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
  {
    btnShowKeyboard.Visibility = Visibility.Visible;
    btnHideKeyboard.Visibility = Visibility.Collapsed;

    keyboard.Visibility = Visibility.Collapsed;

    SizeToContent = SizeToContent.Manual;
    SizeToContent = SizeToContent.Height;
  }

  private void Window_Closed(object sender, EventArgs e)
  {
    if (App.VirtualKeyboardEnabled && keyboard != null) keyboard.DestroyKeyboardCtrl();
  }
}

public partial class NewWindowPolicyExceptionsDialog : Window, System.Windows.Markup.IComponentConnector
{
  /// <summary>
  /// Runs once before the type is first used; if validation throws, no dialog can be created.
  /// </summary>
  static NewWindowPolicyExceptionsDialog() => LicenseManager.Validate(typeof(NewWindowPolicyExceptionsDialog));
}
}
