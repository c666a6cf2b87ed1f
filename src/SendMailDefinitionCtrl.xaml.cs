/*
 * A WPF editor for the send-mail part of a ModuleDefinition. InitializeControl moves the subject,
 * the address and the edit-lock flag from the definition into the controls, and UpdateDefinition
 * writes them back. Both directions pass the TextDictionary values through X.Json.Clone rather
 * than assigning the same object, and both ignore a null definition.
 */
using System.Data.SqlClient;
using System.ComponentModel.Design;
using System.Windows.Controls;


namespace LorroTra
{
    /// <summary>
    /// Interaction Logic for SendMailDefinitionCtrl.xaml
    /// </summary>
    public partial class SendMailModuleDefinitionCtrl : UserControl
    {
        public SendMailModuleDefinitionCtrl()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the named elements it labels exist only
            // after the XAML has loaded.
            InitializeText();
        }

        public void InitializeControl(ModuleDefinition moduleDefinition)
        {
            if (moduleDefinition == null) return;

            btxtSubject.TextDictionary = X.Json.Clone<TextDictionary>(moduleDefinition.SendMail.Subject);
            btxtAddress.TextDictionary = X.Json.Clone<TextDictionary>(moduleDefinition.SendMail.Address);

            chbDisableEditMailAddress.IsChecked = moduleDefinition.SendMail.DisabledEditMailAddress;
        }

        public void UpdateDefinition(ModuleDefinition moduleDefinition)
        {            
            if (moduleDefinition == null) return;

            moduleDefinition.SendMail.Subject = X.Json.Clone<TextDictionary>(btxtSubject.TextDictionary);
            moduleDefinition.SendMail.Address = X.Json.Clone<TextDictionary>(btxtAddress.TextDictionary);

            // IsChecked is a nullable bool, and reading .Value requires the box to hold true or
            // false rather than null.
            moduleDefinition.SendMail.DisabledEditMailAddress = chbDisableEditMailAddress.IsChecked.Value;
            
        }

        private void InitializeText()
        {
            chbDisableEditMailAddress.Content = App.ConfigText("DisableModuleEditMail");

            tbAddress.Text = App.ConfigText("Address");
            tbSubject.Text = App.ConfigText("Subject");
            tbTitle.Text = App.ConfigText("Settings");
            
        }
    }
}
