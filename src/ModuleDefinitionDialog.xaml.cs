/*
 * A modal WPF window that edits one module definition and returns an edited copy on OK, or null
 * otherwise. Execute builds the window with a definition and a module ID, sets its owner and shows
 * it. When the window loads, InitializeControls hides every editor control and then shows only the
 * ones for the definition's Type, each filled from the held definition. SetTitle builds the
 * caption for that type. On OK, the held definition is cloned through Json.Clone, and each visible
 * control writes its values into the clone rather than into the held object.
 */
using LorroTra.X;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace LorroTra
{
    public partial class ModuleDefinitionDialog : Window
    {
        #region Vars
        /// <summary>
        /// Definition passed in by the caller; all controls are initialized from it. It is null
        /// when the parameterless constructor is used alone, and most methods then return early.
        /// </summary>
        private ModuleDefinition g_temp_module_definition;
        /// <summary>
        /// Set only by btnOK_Click, so it stays null after Cancel or any other close, and the
        /// ModuleDefinition property then returns null.
        /// </summary>
        private ModuleDefinition g_module_definition;
        #endregion
        #region Properties
        public ModuleDefinition ModuleDefinition { get { return g_module_definition; } }
        #endregion
        #region Constructors
        public ModuleDefinitionDialog()
        {
            g_temp_module_definition = null;
            g_module_definition = null;

            InitializeComponent();
        }
        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so list_ctrl exists before
        /// CurrentModuleID is set. The definition is assigned only after that, so the OnInitialized
        /// pass, which runs inside InitializeComponent, still sees it as null.
        /// </summary>
        public ModuleDefinitionDialog(ModuleDefinition moduleDefinition, string moduleID)
            : this()
        {
            g_temp_module_definition = moduleDefinition;
            list_ctrl.CurrentModuleID = moduleID;
        }
        #endregion
        #region Initializations
        /// <summary>
        /// Captions come from App.ConfigText keys. SetTitle is called at the end, and during
        /// OnInitialized the definition is not yet assigned, so the title is just App.Title until
        /// Window_Loaded calls SetTitle again.
        /// </summary>
        public void InitializeStrings()
        {
            btnCancel.Content = App.ConfigText("protobtncancel");
            btnOK.Content = App.ConfigText("protobtnok");
            btnClear.Content = App.ConfigText("btn_clear");
            btnShowKeyboard.Content = App.ConfigText("lbl_show_virtual_keyboard");
            btnHideKeyboard.Content = App.ConfigText("lbl_hide_virtual_keyboard");


            this.llJobOfferPrintingParams.Text = App.ConfigText("tool_joboffers_print_params");

            SetTitle();
        }
        /// <summary>
        /// Returns early until WPF has initialized the window. Every editor control is collapsed
        /// first so that only the ones chosen by the switch end up visible. A null definition
        /// leaves them all collapsed.
        /// </summary>
        public void InitializeControls()
        {
            if (this.IsInitialized == false) return;

            printer_ctrl.Visibility = Visibility.Collapsed;
            web_explorer_ctrl.Visibility = Visibility.Collapsed;
            send_mail_ctrl.Visibility = Visibility.Collapsed;
            read_mail_ctrl.Visibility = Visibility.Collapsed;
            postcards_ctrl.Visibility = Visibility.Collapsed;
            list_ctrl.Visibility = Visibility.Collapsed;
            photo_gallery_ctrl.Visibility = Visibility.Collapsed;
            video_player_ctrl.Visibility = Visibility.Collapsed;
            job_offers_ctrl.Visibility = Visibility.Collapsed;
            web_page_ctrl.Visibility = Visibility.Collapsed;
            doc_viewer_ctrl.Visibility = Visibility.Collapsed;
            llJobOfferPrintingParams.Visibility = Visibility.Collapsed;
            send_job_offer_ctrl.Visibility = Visibility.Collapsed;
            if (g_temp_module_definition == null)
                return;
            switch (g_temp_module_definition.Type)
            {
                case ModuleType.DocViewer:
                    doc_viewer_ctrl.Visibility = Visibility.Visible;
                    doc_viewer_ctrl.InitializeControl(g_temp_module_definition);
                    printer_ctrl.Visibility = Visibility.Visible;
                    printer_ctrl.InitializeControl(g_temp_module_definition);
                    // The printer control gets the document's extension without its dot: for
                    // DocumentText "report.pdf", GetExtension gives ".pdf" and Replace gives
                    // "pdf". If GetExtension throws, the exception is reported and an empty
                    // extension is used.
                    string extension = "";
                    if (!string.IsNullOrWhiteSpace(doc_viewer_ctrl.DocumentText))
                    {
                        try
                        {
                            extension = Path.GetExtension(doc_viewer_ctrl.DocumentText).Replace(".", "");

                        }
                        catch (Exception ex)
                        {
                            App.ReportException(ex);
                            extension = "";
                        }
                    }
                    // Later document type changes reach the printer through
                    // doc_viewer_ctrl_ChangedDocTypeEvent.
                    printer_ctrl.UpdateControl(extension);
                    break;
                case ModuleType.JobOffers:
                    job_offers_ctrl.Visibility = Visibility.Visible;
                    job_offers_ctrl.InitializeControl(g_temp_module_definition);
                    printer_ctrl.Visibility = Visibility.Visible;
                    printer_ctrl.InitializeControl(g_temp_module_definition);
                    // Job offers, read mail and the web explorer also show the printer control,
                    // but pass an empty extension.
                    printer_ctrl.UpdateControl("");
                    this.llJobOfferPrintingParams.Visibility = Visibility.Visible;
                    break;
                case ModuleType.List:
                    list_ctrl.Visibility = Visibility.Visible;
                    list_ctrl.InitializeControl(g_temp_module_definition);
                    break;
                case ModuleType.PhotoGallery:
                    photo_gallery_ctrl.Visibility = Visibility.Visible;
                    photo_gallery_ctrl.InitializeControl(g_temp_module_definition);
                    break;
                case ModuleType.PostCards:
                    postcards_ctrl.Visibility = Visibility.Visible;
                    postcards_ctrl.InitializeControl(g_temp_module_definition);
                    break;
                case ModuleType.ReadMail:
                    read_mail_ctrl.Visibility = Visibility.Visible;
                    read_mail_ctrl.InitializeControl(g_temp_module_definition);
                    printer_ctrl.Visibility = Visibility.Visible;
                    printer_ctrl.InitializeControl(g_temp_module_definition);
                    printer_ctrl.UpdateControl("");
                    break;
                case ModuleType.SendMail:
                    send_mail_ctrl.Visibility = Visibility.Visible;
                    send_mail_ctrl.InitializeControl(g_temp_module_definition);
                    break;
                // Both video types share one editor control; btnOK_Click groups them the same way.
                case ModuleType.VideoPlayer:
                case ModuleType.FSVideoPlayer:
                    video_player_ctrl.Visibility = Visibility.Visible;
                    video_player_ctrl.InitializeControl(g_temp_module_definition);
                    break;
                case ModuleType.WebExplorer:
                    web_explorer_ctrl.Visibility = Visibility.Visible;
                    web_explorer_ctrl.InitializeControl(g_temp_module_definition);
                    printer_ctrl.Visibility = Visibility.Visible;
                    printer_ctrl.InitializeControl(g_temp_module_definition);
                    printer_ctrl.UpdateControl("");
                    break;
                case ModuleType.WebPage:
                    web_page_ctrl.Visibility = Visibility.Visible;
                    web_page_ctrl.InitializeControl(g_temp_module_definition);
                    break;
                case ModuleType.SendJobOffer:
                    send_job_offer_ctrl.Visibility = Visibility.Visible;
                    send_job_offer_ctrl.InitializeControl(g_temp_module_definition);
                    break;
            }
        }
        /// <summary>
        /// Falls back to App.Title when there is no definition or the chosen format is empty.
        /// Otherwise the per-type text is used as a format string with App.Title as its only
        /// argument.
        /// </summary>
        public void SetTitle()
        {
            Title = App.Title;
            if (g_temp_module_definition == null)
                return;
            string format = null;
            switch (g_temp_module_definition.Type)
            {
                case ModuleType.DocViewer: format = App.ConfigText("tool_module_doc_viewer_desc"); break;
                case ModuleType.JobOffers: format = App.ConfigText("tool_module_job_offers_desc"); break;
                case ModuleType.List: format = App.ConfigText("tool_module_list_desc"); break;
                case ModuleType.PhotoGallery: format = App.ConfigText("tool_module_photo_gallery_desc"); break;
                case ModuleType.PostCards: format = App.ConfigText("tool_module_postcards_desc"); break;
                case ModuleType.ReadMail: format = App.ConfigText("tool_module_read_mail_desc"); break;
                case ModuleType.SendMail: format = App.ConfigText("tool_module_send_mail_desc"); break;
                case ModuleType.VideoPlayer: format = App.ConfigText("tool_module_video_player_desc"); break;
                case ModuleType.WebExplorer: format = App.ConfigText("tool_module_web_explorer_desc"); break;
                case ModuleType.WebPage: format = App.ConfigText(""); break;
                case ModuleType.SendJobOffer: format = App.ConfigText("tool_module_send_job_offer_desc"); break;
                // FSVideoPlayer and any unlisted type land here, so App.Title itself becomes the
                // format.
                default: format = App.Title; break;

            }
            if (!LorroTra.X.String.IsEmpty(format))
               Title = string.Format(format, App.Title);
        }
        #endregion
        #region Handlers
        /// <summary>
        /// When the virtual keyboard is disabled the button stays collapsed (see OnInitialized),
        /// and this guard makes a click do nothing.
        /// </summary>
        private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
        {
            if (!App.VirtualKeyboardEnabled)
                return;
            btnShowKeyboard.Visibility = Visibility.Collapsed;
            btnHideKeyboard.Visibility = Visibility.Visible;
            keyboard.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Mirrors btnShowKeyboard_Click, so exactly one of the two buttons is visible at a time.
        /// </summary>
        private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
        {
            btnShowKeyboard.Visibility = Visibility.Visible;
            btnHideKeyboard.Visibility = Visibility.Collapsed;
            keyboard.Visibility = Visibility.Collapsed;
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it, and ShowDialog returns false, so
            // Execute returns null.
            DialogResult = false;
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {

            // The held definition is cloned before any control writes, so OK produces a new
            // object. The switch mirrors InitializeControls: each type's visible controls,
            // including the printer control where shown, write into the clone.
            g_module_definition = Json.Clone(g_temp_module_definition);
            switch (g_temp_module_definition.Type)
            {
                case ModuleType.DocViewer:
                    doc_viewer_ctrl.UpdateDefinition(g_module_definition);
                    printer_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.JobOffers:
                    job_offers_ctrl.UpdateDefinition(g_module_definition);
                    printer_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.List:
                    list_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.PhotoGallery:
                    photo_gallery_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.PostCards:
                    postcards_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.ReadMail:
                    read_mail_ctrl.UpdateDefinition(g_module_definition);
                    printer_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.SendMail:
                    send_mail_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.VideoPlayer:
                case ModuleType.FSVideoPlayer:
                    video_player_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.WebExplorer:
                    web_explorer_ctrl.UpdateDefinition(g_module_definition);
                    printer_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.WebPage:
                    web_page_ctrl.UpdateDefinition(g_module_definition);
                    break;
                case ModuleType.SendJobOffer:
                    send_job_offer_ctrl.UpdateDefinition(g_module_definition);
                    break;
            }
            // Closes the window and makes ShowDialog return true, so Execute hands back the clone.
            DialogResult = true;
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {

        }
        private void redirectInitialized(object sender, EventArgs e)
        {
            //Removes the system menu, and with it the caption buttons.
            const int GWL_STYLE = -16;
            // Only the WS_SYSMENU bit is cleared from the current style, so every other style bit
            // stays as it was.
            const int WS_SYSMENU = 0x80000;
            // This runs on SourceInitialized because the native window handle only exists from
            // that point.
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            int styles = Win32Api.GetWindowLong(helper.Handle, GWL_STYLE);
            Win32Api.SetWindowLong(helper.Handle, GWL_STYLE, styles & ~WS_SYSMENU);
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            // Tear down the keyboard only when it was set up in OnInitialized, which also depends
            // on App.VirtualKeyboardEnabled.
            if (App.VirtualKeyboardEnabled && keyboard != null)
                keyboard.DestroyKeyboardCtrl();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires after the constructor has assigned the definition, so this is the first
            // pass that sees the real Type for both controls and title.
            InitializeControls();
            SetTitle();
        }
        private void llJobOfferPrintingParams_LinkClicked(object sender, RoutedEventArgs e)
        {
            // The parameters dialog gets the held definition's JobOffers, not a copy. Because OK
            // clones the held definition only when pressed, the clone carries whatever state that
            // object has at that moment.
            JobOfferPrintingParamsDialog.Execute(g_temp_module_definition.JobOffers, this);
        }
        private void doc_viewer_ctrl_ChangedDocTypeEvent(object sender, ChangedDocTypeEventEventArgs e)
        {
            // Keeps the printer control's extension in step with the document type chosen in the
            // viewer.
            printer_ctrl.UpdateControl(e.FileExtension);
        }
        #endregion
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Subscribed here, before ShowDialog creates the native window, so the system menu is
            // removed before the window is shown.
            SourceInitialized += redirectInitialized;

            btnHideKeyboard.Visibility = Visibility.Collapsed;
            btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed;
            if (App.VirtualKeyboardEnabled)
            {
                // Keyboard settings come from configuration and are applied before the control and
                // its keys are initialized.
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
            }
            InitializeStrings();
            // Only the height follows the content; the width stays as declared.
            SizeToContent = System.Windows.SizeToContent.Height;
        }
        public static ModuleDefinition Execute(ModuleDefinition moduleDefinition, Window owner, string moduleID)
        {
            var dialog = new ModuleDefinitionDialog(moduleDefinition, moduleID);
            dialog.Owner = owner;
            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as a cancel and returns null.
            return dialog.ShowDialog() == true ? dialog.ModuleDefinition : null;
        }
    }
}
