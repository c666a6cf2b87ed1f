/*
 * Shows a modal window that lists the video input devices by name and gives back the index the
 * user picks. GetCameraIndex creates the dialog with the current index, shows it over the owner,
 * and reads SelectedCameraIndex only when OK has set the dialog result to true. The constructor
 * stores the index in a field, and Window_Loaded applies it after the device names are added,
 * because an index can only be selected once the list has items.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFMediaKit.DirectShow.Controls;
using DirectShowLib;

namespace LorroTra
{
  public partial class SelectCameraDialog : Window
  {
    int _cam_index = -1;

    /// <summary>
    /// indeks wybranej kamery
    /// </summary>
    public int SelectedCameraIndex
    {
      get
      {
        // When nothing is selected (for example when no device was found), this returns 0 rather
        // than -1.
        return cbItems.SelectedIndex == -1 ? 0 : cbItems.SelectedIndex;
      }
    }


    /// <summary>
    /// konstruktor okna SelectCameraDialog
    /// </summary>
    public SelectCameraDialog()
    {
      InitializeComponent();

      this.Title = String.Format(App.ConfigText("Win.SelectCamera.Title"), App.Title);
      tbSelectCameraLabel.Text = App.ConfigText("Win.SelectCamera.Caption");
      this.btnCancel.Content = App.ConfigText("DLG_BUTTON_CANCEL");
      this.btnOK.Content = App.ConfigText("DLG_BUTTON_OK");
    }

    /// <summary>
    /// konstruktor okna SelectCameraDialog
    /// </summary>
    /// <param name="cam_index">kamera zaznaczona obecnie</param>
    public SelectCameraDialog(int cam_index)
      : this()
    {
      _cam_index = cam_index;
    }

    void Window_Loaded(object sender, RoutedEventArgs e)
    {
      foreach(DsDevice cam in MultimediaUtil.VideoInputDevices)
        cbItems.Items.Add(cam.Name);

      // An index outside the list falls back to the first device. For example, 3 with two devices
      // selects index 0. With no devices, nothing is selected.
      if (_cam_index >= 0 && _cam_index < cbItems.Items.Count)
      {
        cbItems.SelectedIndex = _cam_index;
      }
      else
        if (cbItems.Items.Count > 0) cbItems.SelectedIndex = 0;
    }


    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
    }

    public static int GetCameraIndex(Window owner, int cam_index)
    {
      SelectCameraDialog dlg = new SelectCameraDialog(cam_index);
      dlg.Owner = owner;
      bool? dr = dlg.ShowDialog();
      // Cancel, closing the window and a null result all return the camera passed in, or zero
      // when none was passed.
      if (dr ?? false)
        return dlg.SelectedCameraIndex;
      else
        return cam_index >= 0 ? cam_index : 0;
    }

  }
}
