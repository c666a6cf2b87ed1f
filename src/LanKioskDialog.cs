/*
 * Lets the user edit the name, path and description of a LanKiosk object. When the dialog is first
 * shown, it copies those fields into the text boxes. OK writes the boxes back to the same object
 * and sets DialogResult to true, and Cancel closes without copying anything. Labels and the title
 * come from App.ConfigText.
 */
namespace LorroTra
{
    using System.Windows;

    public partial class LanKioskDialog : BaseWindow
    {
        private LanKiosk lanKiosk;

        private LanKioskDialog()
        {
            this.lanKiosk = null;
            this.InitializeComponent();
            this.ApplyTexts();
        }

        /// <summary>
        /// Chains to the private constructor so the controls exist and labels are set before the
        /// kiosk and owner are stored. A null kiosk gives a dialog that edits nothing.
        /// </summary>
        public LanKioskDialog(LorroTra.LanKiosk lanKiosk, Window owner) : this()
        {
            this.lanKiosk = lanKiosk;
            this.Owner = owner;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.lanKiosk != null)
            {
                this.lanKiosk.Name = this.txtName.Text;
                this.lanKiosk.Path = this.txtPath.Text;
                this.lanKiosk.Description = this.txtDescription.Text;
            }
            // Setting DialogResult closes a modally shown dialog and makes ShowDialog return true.
            base.DialogResult = true;
        }

        private void ApplyTexts()
        {
            this.btnCancel.Content = App.ConfigText(0x76e);
            this.btnOK.Content = App.ConfigText(0x744);
            this.tbDescription.Text = App.ConfigText(330);
            this.tbName.Text = App.ConfigText(0x184);
            this.tbPath.Text = App.ConfigText(0xac24);
            // The configured title text is a format string that receives the application title as
            // its argument.
            base.Title = string.Format(App.ConfigText(0xe146), App.Title);
        }

        private void BaseWindow_OnFirstTimeShow(object sender, RoutedEventArgs e)
        {
            if (this.lanKiosk != null)
            {
                this.txtName.Text = this.lanKiosk.Name;
                this.txtPath.Text = this.lanKiosk.Path;
                this.txtDescription.Text = this.lanKiosk.Description;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false and leaves the
            // kiosk unchanged.
            base.Close();
        }
    }
}
