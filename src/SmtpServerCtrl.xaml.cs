/*
 * Edits the settings of an SMTPServer object: host, sender address, port, SSL, whether login is
 * required, user and password. The constructor loads the XAML content and then sets the label
 * texts at once. InitControls copies an object's values into the fields, and UpdateSmtpServer
 * copies them back. The password passes through X.String.Decrypt on the way in and
 * X.String.Encrypt on the way out, both with A1.SMTPServer.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;
using static LorroTra.C;
using LorroTra.X;
using Xceed.Wpf.Toolkit;

namespace LorroTra
{
    public partial class SmtpServerCtrl : UserControl
    {
        public SmtpServerCtrl()
        {
            
            InitializeComponent();
            // The labels are filled here, so callers need not call InitializeStrings before
            // showing the control.
            InitializeStrings();
        }
        //-----------------------------------------------------------------------------
        public void InitializeStrings()
        {
            // Each label's text comes from App.ConfigText, called with the value that
            // Protection.StringTable.Get returns for the given number.
            tbHost.Text = App.ConfigText(Protection.StringTable.Get(166404));
            tbEmail.Text = App.ConfigText(Protection.StringTable.Get(166464));
            tbPort.Text = App.ConfigText(Protection.StringTable.Get(166526));
            tbSSL.Text = App.ConfigText(Protection.StringTable.Get(166586));
            tbAuthorization.Text = App.ConfigText(Protection.StringTable.Get(166644));
            tbUser.Text = App.ConfigText(Protection.StringTable.Get(166722));
            tbPassword.Text = App.ConfigText(Protection.StringTable.Get(166782));
        }
        //-----------------------------------------------------------------------------
        public void InitControls(SMTPServer smtp)
        {
            // With no object, the fields keep their current contents.
            if (smtp == null) return;
            txtHost.Text = smtp.Host;
            txtEmail.Text = smtp.Address;
            txtUser.Text = smtp.User;
            txtPassword.Password = X.String.Decrypt(smtp.Password, A1.SMTPServer);
            numPort.Value = smtp.Port;
            chbAuthorization.IsChecked = smtp.LoginRequired;
            chbSSL.IsChecked = smtp.SSL;
        }
        //-----------------------------------------------------------------------------
        public void UpdateSmtpServer(SMTPServer smtp)
        {
            if (smtp == null) return;
            smtp.Host = txtHost.Text;
            smtp.Address = txtEmail.Text;
            smtp.User = txtUser.Text;
            smtp.Password = X.String.Encrypt(txtPassword.Password, A1.SMTPServer);
            // If the port spinner is left empty its value is null, and the object keeps the port
            // it already had.
            smtp.Port = numPort.Value ?? smtp.Port;
            smtp.LoginRequired = chbAuthorization.IsChecked.Value;
            smtp.SSL = chbSSL.IsChecked.Value;
        }
        //-----------------------------------------------------------------------------
    }
}
