/*
 * A modal text prompt: the constructor sets the title, info text, initial value and owner, and OK
 * or Cancel sets DialogResult, which closes the window when it was shown with ShowDialog; the
 * caller then reads Text.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class TextInputWindow : Window
    {
        public string Text { get { return this.txtValue.Text; } }

        /// <summary>
        /// Runs once, before the first instance is created; if Validate throws, the type cannot be
        /// used at all.
        /// </summary>
        static TextInputWindow()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(TextInputWindow));
        }

        private TextInputWindow() { InitializeComponent(); }

        public TextInputWindow(string title, string info, string value, Window owner)
        {
            InitializeComponent();
            this.lblInfo.Text = info;
            this.txtValue.Text = value;
            this.Title = title;
            this.Owner = owner;
        }

        private void OnBtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
