/*
 * Edits one RunAppParams object through labelled fields. InitializeStrings fills the labels from
 * config text, InitializeControl loads the object's values into the fields, and UpdateParams
 * writes the field values back into a given object. The three text values are passed through
 * Json.Clone in both directions rather than assigned directly.
 */
using System.Windows;
using System.Windows.Controls;
using LorroTra.X;

namespace LorroTra
{
    public partial class RunAppParamsCtrl : UserControl
    {
        public RunAppParamsCtrl()
        {
            InitializeComponent();
        }
        //-----------------------------------------------------------------------
        public void InitializeStrings()
        {
            // Each label and checkbox caption is taken from a numbered config text entry.
            tbFileName.Text = App.ConfigText(16010);
            tbArguments.Text = App.ConfigText(16074);
            tbWindowStyle.Text = App.ConfigText(16140);
            tbWorkingDirectory.Text = App.ConfigText(16210);
            chbUseShellExecute.Content = App.ConfigText(16290);
            chbCloseAfterAutoBack.Content = App.ConfigText(16368);
        }
        //-----------------------------------------------------------------------
        public void InitializeControl(RunAppParams runAppParams, bool isStartupApp)
        {
            // With no object, the fields keep whatever they already held.
            if (runAppParams == null) return;

            txtFileName.TextDictionary = Json.Clone(runAppParams.FileName);
            txtArguments.TextDictionary = Json.Clone(runAppParams.Arguments);
            txtWorkingDirectory.TextDictionary = Json.Clone(runAppParams.WorkingDirectory);
            chbUseShellExecute.IsChecked = runAppParams.UseShellExecute;
            cbWindowStyle.SelectedEnumValue = runAppParams.WindowStyle;
            chbCloseAfterAutoBack.IsChecked = runAppParams.CloseAfterAutoBack;

            // For a startup app only the checkbox is hidden: its value is still loaded here and
            // UpdateParams still writes it back.
            chbCloseAfterAutoBack.Visibility = isStartupApp ? Visibility.Collapsed : Visibility.Visible;
        }
        //-----------------------------------------------------------------------
        public void UpdateParams(RunAppParams runAppParams)
        {
            // With no object nothing is written, and the field values stay in the control.
            if (runAppParams == null) return;
            runAppParams.FileName = Json.Clone(txtFileName.TextDictionary);
            runAppParams.Arguments = Json.Clone(txtArguments.TextDictionary);
            runAppParams.WorkingDirectory = Json.Clone(txtWorkingDirectory.TextDictionary);
            runAppParams.UseShellExecute = chbUseShellExecute.IsChecked.Value;
            // The window style comes from the enum value that the combo box currently has
            // selected.
            runAppParams.WindowStyle = cbWindowStyle.SelectedEnumValue;
            runAppParams.CloseAfterAutoBack = chbCloseAfterAutoBack.IsChecked.Value;
        }
        //-----------------------------------------------------------------------
    }
}
