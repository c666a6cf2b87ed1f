/*
 * Runs a postcards screen where the user picks a postcard template, types sender, recipients,
 * subject and body, can add a camera photo, and stores the result as a mail file with a PNG of the
 * card attached. CreateModule hides the buttons that settings turn off outside design mode.
 * InitModule starts the camera and sets the first button states, and OnModuleLoaded fills in the
 * first postcard. Clicks go through button_Click, which in design mode only reports selections to
 * the designer. A photo is taken at once or after a countdown that shares the timer and
 * CountDownSecondsRest, and each text edit rechecks sending and refreshes the preview.
 */
namespace LorroTra
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using LorroTra.X;
    using String = System.String;
    using Chilkat;

    /// <summary>
    /// Class for the postcards module
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class PostcardsModule : Module
    {
        #region Attributes

        /// <summary>
        /// Drives the photo countdown: it is started by the photo button and stopped either when
        /// the count reaches zero or when the module is destroyed.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Countdown steps still to go; each tick lowers it by one, and it also sets the width of
        /// the countdown bar.
        /// </summary>
        private int CountDownSecondsRest;
        /// <summary>
        /// Index into the configured postcards list; next and previous may push it out of range,
        /// and InitPostcardControl wraps it back.
        /// </summary>
        private int CurrentPostCard;

        #endregion

        #region Properties

        /// <summary>
        /// Is Camera in this module enabled?
        /// </summary>
        private bool CameraEnabled
        {
            get
            {
                // The camera is used only when the app, the mail settings and this module's
                // definition all allow it; if any one is false, InitModule hides the photo button
                // and the camera panel.
                return App.CameraEnabled && App.Settings.Mail.CameraEnabled && this.ModuleDefinition.Postcards.CameraEnabled;
            }
        }

        /// <summary>
        /// Gets the mute button
        /// </summary>
        public override ToolButtonCtrl MuteButton
        {
            // Hands the module's own mute button to the base class.
            get { return this.btnMute; }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Validates the license of the type
        /// </summary>
        static PostcardsModule()
        {
            LicenseManager.Validate(typeof(PostcardsModule));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PostcardsModule()
        {
            this.timer = null;
            this.CountDownSecondsRest = 0;
            this.CurrentPostCard = 0;

            this.InitializeComponent();
            // The timer is created here but only runs once the photo button starts a countdown.
            this.timer = new Timer(true, 1.0);
            // Every tick goes to OnTimer, which counts down and takes the snapshot when the count
            // reaches zero.
            this.timer.Tick += new TimerTickDelegate(this.OnTimer);
        }

        /// <summary>
        /// Constructor with mode
        /// </summary>
        public PostcardsModule(ModuleMode mode) : this()
        {
            // Chains to the default constructor first, so the controls and the timer exist before
            // the mode is set.
            this.Mode = mode;
        }

        #endregion

        #region Methods

        public override void UpdateLanguage()
        {
            base.UpdateLanguage();
        }

        /// <summary>
        /// Create the module using all definitions, settings and flags info
        /// </summary>
        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
        {
            // If the base class fails to build the module, nothing here is configured and false is
            // passed on.
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
            {
                return false;
            }

            // In design mode every button stays visible so the designer can still select it.
            if (this.Mode != ModuleMode.Design)
            {
                if (!this.CanGoBack)
                {
                    this.btnExit.Visibility = Visibility.Hidden;
                }
            }

            //
            // Configure the on-screen keyboard       
            //
            if (!App.VirtualKeyboardEnabled)
            {
                // When the app has no virtual keyboard, the button is taken out of the panel in
                // every mode, so it takes no layout space; the other buttons below are only hidden
                // and keep their space.
                this.pnlButtons.Children.Remove(this.btnKeyboard);
            }
            else
            {
                if (this.Mode != ModuleMode.Design)
                {
                    if (this.btnKeyboard.Visibility == Visibility.Visible)
                    {
                        // The keyboard button is hidden only if it was visible and the keyboard
                        // settings turn it off.
                        if (!App.Settings.Keyboard.Enabled)
                        {
                            this.btnKeyboard.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }

            if (this.Mode != ModuleMode.Design)
            {
                if (!App.Settings.Languages.CanShowLanguageButton)
                {
                    this.btnLanguage.Visibility = Visibility.Hidden;
                }

                if (!App.Skins.CanUseContrastSkin)
                {
                    this.btnEye.Visibility = Visibility.Hidden;
                }
            }

            return true;
        }

        /// <summary>
        /// Initialize the module (controls activation, etc.)
        /// </summary>
        public override void InitModule()
        {
            base.InitModule();

            // When the camera is allowed, both photo controls are shown first, but the
            // ValidateCanSend call at the end overrides them if the camera did not start playing.
            if (CameraEnabled)
            {
                this.btnPhoto.Visibility = Visibility.Visible;
                this.cameraPanel.Visibility = Visibility.Visible;

                // Playback starts only if the device from the mail settings could be opened;
                // otherwise IsPlaying stays false, the photo button is disabled and the panel is
                // collapsed.
                if (this.camera.OpenCamera(App.Settings.Mail.CameraDeviceIndex))
                {
                    this.camera.Play();
                }

            }
            else
            {
                this.camera.Stop();
                this.btnPhoto.Visibility = Visibility.Hidden;
                this.cameraPanel.Visibility = Visibility.Hidden;
            }
            // With fewer than two postcards there is nothing to browse, so the next and previous
            // buttons are hidden.
            if (App.Settings.Mail.Postcards.Postcards.Count < 2)
            {
                this.spPostcardsButtons.Visibility = Visibility.Hidden;
            }
            // Sets the send and photo buttons before any text has been typed; with empty fields,
            // sending starts disabled.
            ValidateCanSend();
        }

        ///
        /// Stops all activities, like watches, timers, cameras, etc.
        public override void DestroyModule()
        {
            base.DestroyModule();

            // The camera is stopped only if it is playing.
            if (this.camera.IsPlaying)
            {
                this.camera.Stop();
            }

            // Stopping the timer prevents a countdown that is still running from taking a snapshot
            // after the module is destroyed.
            this.timer.Stop();
        }

        /// <summary>
        /// Selects the control indicated (used in the Designer)
        /// </summary>
        public override void DesignerSelectUserControl(IControl control)
        {
            base.DesignerSelectUserControl(control);
            // Kept so that button_Click can tell a first click on a control from a repeated click
            // on the selected one.
            this._SelectedControl = control;
        }

        /// <summary>
        /// Event raised when module is loaded
        /// </summary>
        public override void OnModuleLoaded()
        {
            base.OnModuleLoaded();
            // Shows the postcard at CurrentPostCard, which is 0 on first load.
            this.InitPostcardControl();
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Checks clicked Control
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // In design mode clicks never run button actions; they only select controls for the
            // designer.
            if (this.Mode == ModuleMode.Design)
            {
                if (sender is IControl)
                {
                    if (sender == this._SelectedControl)
                    {
                        // A click on the control that is already selected is reported with true.
                        this.RaiseDesignModeControlClick(sender as Control, true);
                    }
                    else
                    {
                        // Any other control becomes the new selection and is reported with false.
                        this._SelectedControl = sender as IControl;
                        this.RaiseDesignModeControlClick(sender as Control, false);
                    }
                }
            }
            else
            {
                //
                // Call general buttons
                //
                if (sender == this.btnConfig)
                {
                    this.ExecuteConfig();
                }
                else if (sender == this.btnExit)
                {
                    this.ExecuteExit();
                }
                else if (sender == this.btnLanguage)
                {
                    this.ExecuteLanguage();
                }
                else if (sender == this.btnKeyboard)
                {
                    this.ShowOrHideKeyboard();
                }
                else if (sender == this.btnEye)
                {
                    this.SetContrastOrNoContrastSkin();
                }
                //
                // Call module buttons
                //
                else if (sender == this.btnClear)
                {
                    this.ClearAll();
                }
                else if (sender == this.btnPhoto)
                {
                    // The button panel stays disabled until OnTimerSnapshot turns it back on, so
                    // no other action can run during the countdown.
                    this.pnlButtons.IsEnabled = false;

                    // The countdown runs only when it is enabled and lasts at least one step;
                    // otherwise the photo is taken at once.
                    if (App.Settings.Mail.CountdownEnabled && App.Settings.Mail.CountdownSeconds > 0)
                    {
                        this.camCounter.Visibility = Visibility.Visible;
                        this.CountDownSecondsRest = App.Settings.Mail.CountdownSeconds;
                        // Called before the timer starts so the bar is drawn at full width
                        // straight away.
                        this.OnCountdown();
                        this.timer.Start();
                    }
                    else
                    {
                        this.OnTimerSnapshot();
                    }

                       
                }
                else if (sender == this.btnSend)
                {
                    // DoSend saves the mail and returns true only if the mail file was written.
                    bool isLogOk = this.DoSend(this.txtFrom.Text, this.txtTo.Text, this.txtSubject.Text, this.txtBody.Text);
                    // The fields and the photo are cleared whether or not saving worked.
                    this.ClearAll();
                    
                    // The result of DoSend is logged as the success flag of the send event.
                    App.Settings.Logger.Report(AppLoggerEventType.SendMail, null, isLogOk);

                    // The last flag passed to MessageBoxWindow.Show differs between the two
                    // messages: false for the sent message, true for the failure message.
                    if (isLogOk)
                    {
                        MessageBoxWindow.Show(App.AppText(AppText.ModulePostcards_MessageSent), App.AppText(AppText.ModulePostcards_WindowTitle), false, App.MainWindow);
                    }
                    else
                    {
                        MessageBoxWindow.Show(App.AppText(AppText.ModulePostcards_MessageNotSent), App.AppText(AppText.ModulePostcards_WindowTitle), true, App.MainWindow);
                    }
                }
                else if (sender == this.btnNextPostcard)
                {
                    // May go one past the last postcard; InitPostcardControl wraps it to 0.
                    this.CurrentPostCard += 1;
                    this.InitPostcardControl();
                }
                else if (sender == this.btnPrevPostcard)
                {
                    // May drop to -1; InitPostcardControl wraps it to the last postcard.
                    this.CurrentPostCard -= 1;
                    this.InitPostcardControl();
                }
                //
                // Shortcut buttons
                //
                else if (sender is MenuButtonCtrl)
                {
                    // Shortcut buttons run the app action stored in their own user settings.
                    this.RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
                }
            }
        }

        /// <summary>
        /// Checks mouse up in a TextBox
        /// </summary>
        private void txtPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.InitKeyboardFromEditBox();
        }

        /// <summary>
        /// Occurs when some text has been changed
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every text change, so the send button follows the fields as the user types
            // and the postcard preview shows the current text.
            this.ValidateCanSend();
            this.ShowPreview();
        }

        /// <summary>
        /// Capture image
        /// </summary>
        private void OnTimer(object sender, EventArgs e)
        {
            // Example with a countdown of 3: the click sets the count to 3, the ticks take it to
            // 2, then 1, then 0, and the third tick stops the timer and takes the photo.
            this.CountDownSecondsRest--;

            if (this.CountDownSecondsRest == 0)
            {
                this.timer.Stop();
                this.OnTimerSnapshot();
            }
            else
            {
                this.OnCountdown();
            }

            // The beep, when enabled, sounds on every tick, including the tick that takes the
            // photo.
            if (App.Settings.Mail.CountdownBeep)
            {
                Console.Beep();
            }
        }

        /// <summary>
        /// Mouse Up on a Label (to select it in preview)
        /// </summary>
        private void lbl_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.Mode == ModuleMode.Design)
            {
                // In design mode a label click is always reported as a click on the selected
                // control.
                this.RaiseDesignModeControlClick(sender as FrameworkElement, true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Validate if can send the email
        /// </summary>
        private void ValidateCanSend()
        {
            try
            {
                bool canSend = true;

                // Sending needs a subject, a body, a sender name and a To field that is not empty
                // and that Mail.IsValidEmailsList accepts; any failed check disables the send
                // button.
                if (X.String.IsEmpty(this.txtSubject.Text)) canSend = false;
                if (X.String.IsEmpty(this.txtBody.Text)) canSend = false;
                if (X.String.IsEmpty(this.txtFrom.Text)) canSend = false;
                if (X.String.IsEmpty(this.txtTo.Text) || !Mail.IsValidEmailsList(this.txtTo.Text)) canSend = false;

                this.btnSend.IsEnabled = canSend;
                // The photo button and the camera panel follow IsPlaying, so a camera that failed
                // to open leaves the button disabled and the panel collapsed.
                this.btnPhoto.IsEnabled = this.camera.IsPlaying;
                this.cameraPanel.Visibility = this.camera.IsPlaying ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception exc)
            {
                // Errors are reported and the buttons keep their previous state.
                App.ReportException(exc);
            }
        }

        /// <summary>
        /// Sends the mail
        /// </summary>
        /// <param name="from">Name from</param>
        /// <param name="to">Addresses to</param>
        /// <param name="subject">Subject</param>
        /// <param name="message">Message</param>
        private bool DoSend(string from, string to, string subject, string message)
        {
            //
            // Create email
            //
            Email email = new Email();
            email.Subject = subject;
            email.FromName = from;
            // The sender name is what the user typed, but the sender address always comes from the
            // SMTP server settings.
            email.FromAddress = App.Settings.Mail.SMTPServer.Address;

            //
            // Body
            //
            email.Body = message;
            string additionalMessage = App.Settings.Mail.AdditionalMessage.Value;

            // The configured extra message, if there is one, goes on a new line after the user's
            // text.
            if (!X.String.IsEmpty(additionalMessage))
            {
                email.Body += Environment.NewLine + additionalMessage;
            }

            //
            // Email to (split in several recipients)
            //
            string[] recipients = to.Split(new char[] { ' ', ',', ';' });

            // The To text is split on spaces, commas and semicolons, and each piece is added as a
            // recipient with an empty display name.
            foreach (string toAddress in recipients)
            {
                email.AddTo("", toAddress);
            }

            //
            // Get files to attach
            //
            foreach (string s in App.Settings.Mail.Attachments)
            {
                // Attachments from the mail settings come before the postcard image.
                email.AddFileAttachment(s);
            }

            //
            // Postcard attachment
            //
            DateTime d = DateTime.Now;
            // The time stamp is year, two-digit month and day, an underscore, two-digit hour,
            // minute and second, an underscore and three-digit milliseconds; the PNG and the mail
            // file share this name.
            string tempName = String.Format("{0}{1:00}{2:00}_{3:00}{4:00}{5:00}_{6:000}", d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second, d.Millisecond);
            string tempFileName = String.Format("{0}.png", tempName);
            string tempFilePath = X.IO.PathCombine(App.Folders.Temp, tempFileName);

            //
            // Create image
            //
            if (X.IO.CreateDirectoryForFile(App.Folders.Temp, tempFileName, false))
            {
                // If the temp folder cannot be created, this block is skipped and the mail is
                // still saved without the postcard image.
                try
                {
                    // Renders the postcard grid at its current size, with fractions dropped, at 96
                    // dpi with premultiplied alpha.
                    RenderTargetBitmap renderTarget = new RenderTargetBitmap((int)this.postcard.MyGrid.ActualWidth, (int)this.postcard.MyGrid.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
                    renderTarget.Render(this.postcard.MyGrid);

                    PngBitmapEncoder pngImage = new PngBitmapEncoder();
                    BitmapFrame bitmapFrame = BitmapFrame.Create(renderTarget);
                    pngImage.Frames.Add(bitmapFrame);
                    FileStream stream = new FileStream(tempFilePath, FileMode.Create);
                    pngImage.Save(stream);
                    stream.Close();

                    //
                    // Add to the attachment
                    //
                    email.AddFileAttachment(tempFilePath);

                }
                catch (Exception exc)
                {
                    App.ReportException(exc);
                    // A failure while making the image stops the whole send, so no mail file is
                    // written.
                    return false;
                }
            }

            //
            // Save to disk
            //
            string newEmlName = String.Format("{0}.eml", tempName);
            string emlPath = X.IO.PathCombine(App.Folders.Mails, newEmlName);

            // If the mail folder cannot be made, nothing is saved and false is returned.
            if (X.IO.CreateDirectoryForFile(App.Folders.Mails, newEmlName, false))
            {
                try
                {
                    // SaveEml writes the whole mail, attachments included, to the mails folder;
                    // nothing is sent from this method.
                    email.SaveEml(emlPath);
                }
                catch (Exception exc)
                {
                    App.ReportException(exc);
                    return false;
                }
            }
            else
                return false;

            // Reached only when the mail file was written.
            return true;
        }

        /// <summary>
        /// Takes a snapshot of the camera into the postcard
        /// </summary>
        private void OnTimerSnapshot()
        {
            // Takes the photo by rendering the camera control's current picture at its displayed
            // size and 96 dpi.
            RenderTargetBitmap renderTarget = new RenderTargetBitmap((int)this.camera.ActualWidth, (int)this.camera.ActualHeight, 96d, 96d, PixelFormats.Default);
            renderTarget.Render(this.camera);
            // The postcard takes the image; ClearAll later removes it by passing null.
            this.postcard.UpdateCameraImage(renderTarget);
            this.camCounter.Visibility = Visibility.Hidden;
            // Turns the buttons disabled by the photo click back on, and logs the photo as
            // created.
            this.pnlButtons.IsEnabled = true;
            App.Settings.Logger.Report(AppLoggerEventType.CreatePhoto, null, true);
        }

        /// <summary>
        /// Update the "remaining" counter
        /// </summary>
        private void OnCountdown()
        {
            // Each remaining step gets an equal share of the camera width less the counter's
            // margins. Example: width 300, margins 10 and 10, 4 steps gives 70 per step, so 3
            // steps left means a bar 210 wide.
            double counterUnitWidth = (this.camera.ActualWidth - this.camCounter.Margin.Left - this.camCounter.Margin.Right) / App.Settings.Mail.CountdownSeconds;
            this.camCounter.Width = this.CountDownSecondsRest * counterUnitWidth;
        }


        /// <summary>
        /// Clears all texts
        /// </summary>
        private void ClearAll()
        {
            this.txtBody.Text = "";
            this.txtFrom.Text = "";
            this.txtTo.Text = "";
            this.txtSubject.Text = "";
            // Removes any photo from the postcard along with the texts.
            this.postcard.UpdateCameraImage(null);
        }

        /// <summary>
        /// Initializes the postcard control with the DataContext
        /// </summary>
        private void InitPostcardControl()
        {
            // With no postcards configured, the control is left as it is.
            if (App.Settings.Mail.Postcards.Postcards.Count == 0)
            {
                return;
            }

            // Wraps the index in both directions. Example with 3 postcards: -1 becomes 2 and 3
            // becomes 0.
            if (this.CurrentPostCard < 0)
            {
                this.CurrentPostCard = App.Settings.Mail.Postcards.Postcards.Count - 1;
            }

            if (this.CurrentPostCard >= App.Settings.Mail.Postcards.Postcards.Count)
            {
                this.CurrentPostCard = 0;
            }

            PostcardsItem settings = App.Settings.Mail.Postcards.Postcards[this.CurrentPostCard];

            // A postcard without a title hides the title block and empties its text.
            if (settings.IsEmptyTitle)
            {
                this.tbPostcardTitle.Text = "";
                this.tbPostcardTitle.Visibility = Visibility.Hidden;
            }
            else
            {
                this.tbPostcardTitle.Text = settings.Title;
                this.tbPostcardTitle.Visibility = Visibility.Visible;
            }

            // Must be set before InitControl, so the postcard knows whether this module allows the
            // camera.
            postcard.CameraEnabledInModuleDefinition = ModuleDefinition.Postcards.CameraEnabled;
            postcard.InitControl(settings);
            // Puts the current field texts onto the new postcard at once.
            this.ShowPreview();
        }

        /// <summary>
        /// Create a preview image
        /// </summary>
        private void ShowPreview()
        {
            // Copies the four field texts onto the postcard; DoSend later renders this same
            // postcard into the PNG attachment.
            postcard.UpdateTexts(txtFrom.Text, txtTo.Text, txtSubject.Text, txtBody.Text);
        }

        #endregion
    }
}
