/*
 * Edits the e-mail address of an AppTaskSendNotifyMailParams object in a modal dialog. The public
 * constructor stores the object, and the first-show handler copies its address into the text box.
 * OK writes the text back and sets DialogResult to true, while Cancel only closes the window.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace LorroTra
{
  /// <summary>
  /// AppTaskSendNotifyMailParamsDialog
  /// </summary>
  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public partial class AppTaskSendNotifyMailParamsDialog : BaseWindow
  {
    private AppTaskSendNotifyMailParams m_params;

    /// <summary>
    /// Validate the license.
    /// </summary>
    static AppTaskSendNotifyMailParamsDialog()
    {
      LicenseManager.Validate(typeof(AppTaskSendNotifyMailParamsDialog));
    }

    /// <summary>
    /// Constructor. Required for InitializeComponent() call.
    /// </summary>
    private AppTaskSendNotifyMailParamsDialog()
    {
      // Stays null when only the private constructor runs, so both the OK handler and the
      // first-show handler skip the parameter object.
      m_params = null;

      InitializeComponent();
      InitializeStrings();
    }

    public AppTaskSendNotifyMailParamsDialog (AppTaskSendNotifyMailParams param, Window owner) : this ()
    {
      Owner = owner;
      m_params = param;
    }

    public void InitializeStrings()
    {
      Title = string.Format(App.ConfigText("dlg_notify_mail_parameters_caption"), App.Title);

      btnCancel.Content = App.ConfigText("btn_cancel");
      btnOK.Content = App.ConfigText("btn_ok");

      tbEmailAddress.Text = App.ConfigText("tb_email");
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      // The address is written back only here, so Cancel or closing the window leaves the caller's
      // object unchanged.
      if (m_params != null) m_params.EmailAddress = txtEmailAddress.Text;

      // In WPF, setting DialogResult on a modal window closes it and makes ShowDialog return true.
      DialogResult = true;
    }

    private void BaseWindow_OnFirstTimeShow(object sender, RoutedEventArgs e)
    {
      if (m_params != null) txtEmailAddress.Text = m_params.EmailAddress;
    }
  }
}
