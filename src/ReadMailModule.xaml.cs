/*
 * Lets the user choose a listed mail provider or a custom POP3 server, enter credentials, list
 * message headers and open one message in a separate window, using the Chilkat MailMan component.
 * OnModuleLoaded fills the provider list, and SetButtonReadVisibility runs again on each
 * selection, text or checkbox change to show the custom-server fields and enable Read. Read builds
 * a new MailMan from the current inputs and fetches headers on a BackgroundWorker, handing the
 * list back to the UI thread. Double-clicking a header builds another MailMan and fetches the full
 * message by its UIDL. In design mode, buttons and labels only report clicks to the designer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Chilkat;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for ReadMailModule.xaml
    /// </summary>
    public partial class ReadMailModule : Module
    {
        /// <summary>
        /// Hands the module's own mute button to the base Module class.
        /// </summary>
        public override ToolButtonCtrl MuteButton
        {
            get { return this.btnMute; }
        }

        public ReadMailModule()
        {
            InitializeComponent();
        }

        public ReadMailModule(ModuleMode mode)
            : this()
        {
            Mode = mode;
        }

        public override void UpdateLanguage()
        {
            base.UpdateLanguage();

            this.tbCustomServerHost.Text = App.AppText("read_mail_module.custom_server.server");
            this.tbCustomServerPort.Text = App.AppText("read_mail_module.custom_server.port");
            this.tbCustomServerSSL.Text = App.AppText("read_mail_module.custom_server.ssl");

            UpdateFullScreenPaintLanguage();
        }

        /// <summary>
        /// Returns false at once if the base setup fails; otherwise it hides buttons whose features
        /// are turned off, and returns true.
        /// </summary>
        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
        {
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack)) return false;

            // In design mode the exit button stays visible, so the designer can still place it.
            if (Mode != ModuleMode.Design && !this.CanGoBack) this.btnExit.Visibility = Visibility.Collapsed;
            if (!App.VirtualKeyboardEnabled)
            {
                // With no virtual keyboard, the button is removed from the panel rather than
                // collapsed, so it takes no layout space in any mode.
                this.pnlButtons.Children.Remove(this.btnKeyboard);
            }
            else
            {
                if (Mode != ModuleMode.Design)
                {
                    if (this.btnKeyboard.Visibility == System.Windows.Visibility.Visible)
                    {
                        // Only a button that is currently visible is collapsed, when the keyboard
                        // is turned off in settings.
                        if (!App.Settings.Keyboard.Enabled)
                            this.btnKeyboard.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            if (Mode != ModuleMode.Design)
            {
                if (!App.Settings.Languages.CanShowLanguageButton) this.btnLanguage.Visibility = Visibility.Collapsed;
                if (!App.Skins.CanUseContrastSkin) this.btnEye.Visibility = Visibility.Collapsed;
            }
            return true;
        }

        public override void InitModule()
        {
            base.InitModule();
        }

        public override void DestroyModule()
        {
            base.DestroyModule();
        }

        /// <summary>
        /// Keeps the designer's selection in _SelectedControl so that button_Click can tell a first
        /// click from a repeat click on the same control.
        /// </summary>
        public override void DesignerSelectUserControl(IControl control)
        {
            base.DesignerSelectUserControl(control);
            _SelectedControl = control;
        }

        protected override System.Windows.Controls.Panel GetRootPanel()
        {
            return this.dpMain;
        }

        public override void OnModuleLoaded()
        {
            base.OnModuleLoaded();

            // The custom-server entry is a localized string rather than a MailProvider, and
            // SetButtonReadVisibility relies on that type difference to detect it.
            foreach (var v in App.Settings.Mail.MailProviders) this.cbProviders.Items.Add(v);
            if (App.Settings.Mail.UserPOP3ServerEnabled) this.cbProviders.Items.Add(App.AppText("read_mail_module.custom_server.select"));

            // Language and button state are set after the items are added, so the initial state
            // matches the filled list.
            UpdateLanguage();
            SetButtonReadVisibility();     
        }

        /// <summary>
        /// Shows the custom-server fields only when the selected item is not a MailProvider. Read
        /// is enabled for any provider; for the custom entry it needs a valid host name and a port
        /// above 0; with no selection it stays disabled.
        /// </summary>
        private void SetButtonReadVisibility()
        {
            if (this.cbProviders.SelectedItem == null) this.customProviderBorder.Visibility = Visibility.Collapsed;
            else if (this.cbProviders.SelectedItem is MailProvider) this.customProviderBorder.Visibility = Visibility.Collapsed;
            else this.customProviderBorder.Visibility = Visibility.Visible;

            try
            {
                bool isReadEnabled = false;
                if (this.cbProviders.SelectedItem != null)
                {
                    if (this.cbProviders.SelectedItem is MailProvider) isReadEnabled = true;
                    else isReadEnabled = LorroTra.X.Internet.IsValidHostName(txtCustomServerHost.Text) && txtCustomServerPort.Value > 0;
                }
                this.btnRead.IsEnabled = isReadEnabled;
            }
            catch (Exception e)
            {
                // On an exception the error is reported and btnRead keeps its previous enabled
                // state.
                App.ReportException(e);
            }
        }

        private void InitializeControls()
        {
            this.txtUser.Text = "";
            this.txtPassword.Password = "";
            this.lbMessages.ItemsSource = null;
            this.txtCustomServerHost.Text = "";
            this.txtCustomServerPort.Value = 110;
            this.chbCustomServerSSL.IsChecked = false;
            // Selects the first provider when one exists. The selection change then re-runs
            // SetButtonReadVisibility.
            if (this.cbProviders.Items.Count > 0) this.cbProviders.SelectedIndex = 0; else this.cbProviders.SelectedIndex = -1;
        }

        /// <summary>
        /// Returns null when the unlock fails, when no header bundle comes back, or when any
        /// exception is thrown. Otherwise it returns a collection, which may be empty, of sender,
        /// subject, date and UIDL for each message. LoadMessages treats null as an error.
        /// </summary>
        private MailInfoCollection GetMessages(MailMan mailManExtern)
        {
            var resultCollection = new MailInfoCollection();

            try
            {
                bool unlocked = mailManExtern.UnlockComponent(C.ChilkatCode.Mail);
                if (!unlocked)
                {
                    App.ReportException("Open Mail Unlock code does not work!");
                    return null;
                }

                EmailBundle emailBundle = null;
                // Only headers are fetched here. Full messages are fetched later, by UIDL, in
                // MailMessageDoubleClick.
                emailBundle = mailManExtern.GetAllHeaders(1);
                if (emailBundle != null)
                {
                    //	Set some sort properties:
                    emailBundle.SortByDate(false);

                    Email email = null;
                    for (int i = 0; i <= emailBundle.MessageCount - 1; i++)
                    {
                        email = emailBundle.GetEmail(i);

                        resultCollection.Add(new MailInfo(
                            email.From, 
                            email.Subject, 
                            email.EmailDate, 
                            email.Uidl));
                    }
                }
                else return null;
                return resultCollection;
            }
            catch (Exception FatalException)
            {
                App.ReportException(FatalException);
                return null;
            }
        }

        /// <summary>
        /// Builds a new, unconnected MailMan from the current UI values, so each call stands alone
        /// and shares no session. It returns null when no provider is selected.
        /// </summary>
        private MailMan CreateMailMan()
        {
            MailMan mailManExtern = new MailMan();
            if (this.cbProviders.SelectedItem != null && this.cbProviders.SelectedItem is MailProvider)
            {
                MailProvider p = this.cbProviders.SelectedItem as MailProvider;
                if (p != null)
                {
                    mailManExtern.MailHost = p.POP3_Host;
                    mailManExtern.PopSsl = p.POP3_SSL;
                    mailManExtern.MailPort = p.POP3_Port;
                }
                else
                {
                    return null;
                }
            }
            else if (this.cbProviders.SelectedItem != null)
            {
                // Any selected item that is not a MailProvider is taken as the custom entry, so
                // host, SSL flag and port come from the custom fields.
                mailManExtern.MailHost = txtCustomServerHost.Text;
                mailManExtern.PopSsl = chbCustomServerSSL.IsChecked.Value;
                mailManExtern.MailPort = txtCustomServerPort.Value;
            }
            else
            {
                mailManExtern = null;
            }

            if (mailManExtern == null) return null;

            // Username and password are copied for both kinds of provider.
            if (this.txtUser != null) mailManExtern.PopUsername = this.txtUser.Text;
            if (this.txtPassword != null) mailManExtern.PopPassword = this.txtPassword.Password;
            return mailManExtern;
        }

        /// <summary>
        /// Clears the list first, so old headers never stay visible during a reload. The collection
        /// variable is shared between the worker body and the completion handler.
        /// </summary>
        private void LoadMessages()
        {
            this.lbMessages.ItemsSource = null;

            var mailMan = CreateMailMan();
            var bw = new BackgroundWorker();
            var collection = (MailInfoCollection)null;

            bw.DoWork += (o, ea) =>
            {
                collection = GetMessages(mailMan);
                // The worker thread cannot touch WPF controls, so the ItemsSource assignment is
                // sent to the UI thread through Dispatcher.Invoke.
                if (collection != null) this.Dispatcher.Invoke(new Action(() => this.lbMessages.ItemsSource = collection));
            };

            // The worker was started from the UI thread, so this handler runs there. It can clear
            // the busy indicator, and show the message box when the result is null.
            bw.RunWorkerCompleted += (o, ea) =>
            {
                this.busyIndicator.IsBusy = false;

                if (collection == null)
                {
                    MessageBoxWindow.Show(
                        App.AppText("read_mail_module.custom_server.error1"),
                        string.Format(App.AppText("read_mail_module.custom_server.error2"), App.Title),
                        true,
                        App.MainWindow);
                }
            };
            // The busy indicator is raised before the worker starts, and each completion path
            // clears it.
            this.busyIndicator.IsBusy = true;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Looks up two named TextBlocks inside the busy indicator and localizes them. Any block
        /// that is not found is skipped.
        /// </summary>
        private void UpdateFullScreenPaintLanguage()
        {
            var textBlock = LorroTra.X.UI.FindChild<TextBlock>(this.busyIndicator, "textBlock1");
            if (textBlock != null) textBlock.Text = App.AppText("read_mail_module.custom_server.error3");

            textBlock = LorroTra.X.UI.FindChild<TextBlock>(this.busyIndicator, "textBlock2");
            if (textBlock != null) textBlock.Text = App.AppText("read_mail_module.custom_server.error4");
        }

        /// <summary>
        /// In design mode, the first click on a control selects it and reports false; a second
        /// click on the same control reports true. At run time, the named buttons are matched
        /// first, and any other MenuButtonCtrl raises the action in its settings.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            if (Mode == ModuleMode.Design)
            {
                if (sender is IControl)
                {
                    if (sender == _SelectedControl) RaiseDesignModeControlClick(sender as Control, true);
                    else
                    {
                        _SelectedControl = sender as IControl;
                        RaiseDesignModeControlClick(sender as Control, false);
                    }
                }
            }
            else
            {
                if (sender == this.btnConfig)
                {
                    ExecuteConfig();
                }
                else if (sender == this.btnExit)
                {
                    ExecuteExit();
                }
                else if (sender == this.btnLanguage)
                {
                    ExecuteLanguage();
                }
                else if (sender == this.btnKeyboard)
                {
                    ShowOrHideKeyboard();
                }
                else if (sender == this.btnEye)
                {
                    SetContrastOrNoContrastSkin();
                }
                else if (sender is MenuButtonCtrl)
                {
                    RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
                }
                else if (sender == this.btnClear)
                {
                    InitializeControls();
                }
                else if (sender == this.btnRead)
                {
                    LoadMessages();
                }
            }
        }

        private void txtPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InitKeyboardFromEditBox();
        }

        /// <summary>
        /// Two overloads share this name so that handlers with either TextChangedEventArgs or plain
        /// RoutedEventArgs can use it. Both re-check the Read button.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            SetButtonReadVisibility();
        }
        private void OnTextChanged(object sender, RoutedEventArgs e)
        {
            SetButtonReadVisibility();
        }

        /// <summary>
        /// Returns without action when no provider or no message is selected. Otherwise it hides
        /// the undocked keyboard, fetches the full message on a worker thread and opens it in
        /// ShowMailWindow.
        /// </summary>
        private void MailMessageDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var mailMan = CreateMailMan();
            if (mailMan == null) return;

            var text_mail_body = (string)null;
            var html_mail_body = (string)null;
            var mi = this.lbMessages.SelectedItem as MailInfo;
            if (mi == null) return;
            var bw = new BackgroundWorker();

            this.HideUndockedKeyboard();

            bw.DoWork += (o, ea) =>
            {
                var email = mailMan.FetchEmail(mi.Uidl);

                if (email != null)
                {
                    // The body getters run on the UI thread through Dispatcher.Invoke, and their
                    // results are stored in the captured locals.
                    if (email.HasPlainTextBody())
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            text_mail_body = email.GetPlainTextBody();
                        }));

                    if (email.HasHtmlBody())
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            html_mail_body = email.GetHtmlBody();
                        }));
                }
            };
            
            bw.RunWorkerCompleted += (o, ea) =>
            {
                this.busyIndicator.IsBusy = false;
                // If the fetch returned null, or both bodies are blank, the busy indicator is
                // cleared and no window opens.
                if (!string.IsNullOrWhiteSpace(html_mail_body) || !string.IsNullOrWhiteSpace(text_mail_body))
                {
                    ShowMailWindow.Execute(App.MainWindow, html_mail_body, text_mail_body, mi.From, mi.Subject, this.ModuleDefinition);
                }
            };
            this.busyIndicator.IsBusy = true;
            bw.RunWorkerAsync();
        }

        private void lbl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Mode == ModuleMode.Design)
            {
                // Labels report a click with the true flag every time, with none of the
                // first-click selection used for buttons.
                RaiseDesignModeControlClick(sender as FrameworkElement, true);
            }
        }

        private void comboBox_Providers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetButtonReadVisibility();
        }

        /// <summary>
        /// Toggling SSL re-checks the Read button, just as text and selection changes do.
        /// </summary>
        private void chb_Click(object sender, RoutedEventArgs e)
        {
            SetButtonReadVisibility();
        }
    }

}
