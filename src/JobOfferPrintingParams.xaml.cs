/*
 * Modal WPF dialog that edits the printing settings of a job-offers module definition: page
 * margins, header and footer text, fonts and on/off flags, item and caption fonts, line printing,
 * and one print toggle per job-offer field. Execute creates it for a given definition and owner
 * and shows it modally. When the window loads, LocaleFill puts localized captions on every label,
 * and FillModuleDefinition copies the definition's Printing values into the controls. Only the
 * accept button writes the control values back, through GetModuleDefinitionValues, before closing.
 * Once the native handle exists the system menu is removed, and an optional on-screen keyboard can
 * be shown and hidden and is torn down on close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using LorroTra.X;

namespace LorroTra {
    /// <summary>
    /// Interaction logic for JobOfferPrintingParams.xaml
    /// </summary>
    public partial class JobOfferPrintingParamsDialog : Window {

        /// <summary>
        /// These are the Win32 index for the window style and the system-menu flag used in
        /// Window_SourceInitialized.
        /// </summary>
        const int GWL_STYLE = -16;
        const int WS_SYSMENU = 0x80000;

        #region PROPERTIES

        /// <summary>
        /// The definition whose Printing section is read and edited in place. When it is null,
        /// FillModuleDefinition leaves the controls at their XAML defaults.
        /// </summary>
        public JobOffersModuleDefinition Moduledefinition { get; set; }
        #endregion

        /// <summary>
        /// Builds the XAML controls. The other constructor chains here with this(), so the controls
        /// exist before the definition is assigned.
        /// </summary>
        public JobOfferPrintingParamsDialog() {
            Moduledefinition = null;
            InitializeComponent();
        }

        public JobOfferPrintingParamsDialog(JobOffersModuleDefinition moduleDefinition)
            : this() {
            Moduledefinition = moduleDefinition;
        }

        /// <summary>
        /// The dialog result is discarded. The caller sees the outcome only through changes to the
        /// Printing section of the definition it passed in. Setting Owner ties the modal window to
        /// its parent, and ShowDialog blocks until the dialog closes.
        /// </summary>
        public static void Execute(JobOffersModuleDefinition moduleDefinition, Window owner) {
            var window = new JobOfferPrintingParamsDialog(moduleDefinition) {
                Owner = owner
            };
            window.ShowDialog();
        }

        /// <summary>
        /// Sets every visible caption from the configuration text table. It runs from both
        /// OnInitialized and Window_Loaded, so it must stay free of side effects beyond assigning
        /// texts. The window title is the configured caption format with App.Title filling its {0}
        /// placeholder.
        /// </summary>
        void LocaleFill() {
            Title = string.Format(App.ConfigText("loc.MsgWindowCaption"), App.Title);

            tbMargins.Text = App.ConfigText("jobOffersModule.margin");
            tbMarginLeft.Text = App.ConfigText("barInformative.margin.left");
            tbMarginRight.Text = App.ConfigText("barInformative.margin.right");
            tbMarginTop.Text = App.ConfigText("barInformative.margin.top");
            tbMarginBottom.Text = App.ConfigText("barInformative.margin.bottom");

            tbHeader.Text = App.ConfigText("barInformative.header");
            tbHeaderFont.Text = App.ConfigText("barInformative.header.font");
            tbHeaderText.Text = App.ConfigText("barInformative.header.text");
            chbHeaderEnabled.Content = App.ConfigText("barInformative.header.enabled");

            tbFooter.Text = App.ConfigText("barInformative.footer");
            tbFooterFont.Text = App.ConfigText("barInformative.footer.font");
            tbFooterText.Text = App.ConfigText("barInformative.footer.text");
            chbFooterEnabled.Content = App.ConfigText("barInformative.footer.enabled");

            btnCancel.Content = App.ConfigText("D_cancel");
            btnHideKeyboard.Content = App.ConfigText("D_hideKeyboard");
            btnOK.Content = App.ConfigText("D_ok");
            btnShowKeyboard.Content = App.ConfigText("D_showKeyboard");

            // The font pickers load their own localized strings. The header and footer pickers
            // come first, and the item and caption pickers follow below.
            footerFont.InitializeStrings();
            headerFont.InitializeStrings();

            tbGeneral.Text = App.ConfigText("jobOffersModule.generalParams");
            tbCaptionFont.Text = App.ConfigText("jobOffersModule.captionFont");
            tbItemFont.Text = App.ConfigText("jobOffersModule.itemFont");
            chbPrintLines.Content = App.ConfigText("jobOffersModule.printLines");   

            itemFont.InitializeStrings();
            captionFont.InitializeStrings();

            tbPrintingItems.Text = App.ConfigText("jobOffersModule.printingItems");
            // Field labels are reused from the job-detail texts and normalized for checkbox use.
            // For example, a configured "Salary:" becomes "salary" after lowercasing and dropping
            // every colon.
            chbApplyingEnabled.Content = App.ConfigText("job.info.Reservation").ToLower().Replace(":", "");
            chbContactEmployerEnabled.Content = App.ConfigText("job.info.contact.employer").ToLower().Replace(":", "");
            chbContactPUPEnabled.Content = App.ConfigText("job.info.contact.PUP").ToLower().Replace(":", "");
            chbDateOfCommencementEnabled.Content = App.ConfigText("job.info.date.of.commencement").ToLower().Replace(":", "");
            chbEducationEnabled.Content = App.ConfigText("job.info.educational.requirements").ToLower().Replace(":", "");
            chbEmployerEnabled.Content = App.ConfigText("job.info.emplouer").ToLower().Replace(":", "");
            chbEmploymentTypeEnabled.Content = App.ConfigText("job.info.Employment.position").ToLower().Replace(":", "");
            chbIDEnabled.Content = App.ConfigText("job.info.id.position").ToLower().Replace(":", "");
            chbOfferedPositionEnabled.Content = App.ConfigText("job.info.offered.position").ToLower().Replace(":", "");
            chbPlaceOfWorkEnabled.Content = App.ConfigText("job.info.place.of.work").ToLower().Replace(":", "");
            chbResponsibilitiesEnabled.Content = App.ConfigText("job.info.responsibilities.and.duties").ToLower().Replace(":", "");
            chbSalaryEnabled.Content = App.ConfigText("job.info.salary").ToLower().Replace(":", "");
            chbPurposeEnabled.Content = App.ConfigText("job.info.position.purpose").ToLower().Replace(":", "");
            chbPositionIDEnabled.Content = App.ConfigText("job.info.vacancy.id").ToLower().Replace(":", "");

        }

        /// <summary>
        /// Runs on Loaded after LocaleFill, so the controls show stored values with final captions.
        /// Fonts and text dictionaries are passed through Json.Clone before they are handed to the
        /// controls. Margins, flags and field toggles are assigned directly.
        /// </summary>
        void FillModuleDefinition() {
            if (Moduledefinition == null) return;

            numMarginBottom.Value = Moduledefinition.Printing.Margins.Bottom;
            numMarginLeft.Value = Moduledefinition.Printing.Margins.Left;
            numMarginRight.Value = Moduledefinition.Printing.Margins.Right;
            numMarginTop.Value = Moduledefinition.Printing.Margins.Top;

            // Header and footer each carry an enabled flag, a localized text dictionary and a
            // font. These are loaded as matching groups and written back the same way in
            // GetModuleDefinitionValues.
            chbFooterEnabled.IsChecked = Moduledefinition.Printing.FooterEnabled;
            txtFooterText.TextDictionary = Json.Clone<TextDictionary>(Moduledefinition.Printing.FooterText);
            footerFont.Value = Json.Clone<System.Drawing.Font>(Moduledefinition.Printing.FooterFont);

            chbHeaderEnabled.IsChecked = Moduledefinition.Printing.HeaderEnabled;
            txtHeaderText.TextDictionary = Json.Clone<TextDictionary>(Moduledefinition.Printing.HeaderText);
            headerFont.Value = Json.Clone<System.Drawing.Font>(Moduledefinition.Printing.HeaderFont);

            itemFont.Value = Json.Clone<System.Drawing.Font>(Moduledefinition.Printing.ItemFont);
            captionFont.Value = Json.Clone<System.Drawing.Font>(Moduledefinition.Printing.CaptionFont);
            chbPrintLines.IsChecked = Moduledefinition.Printing.PrintLines;

            // There is one checkbox per printable field. Each is paired by name with a Printing
            // flag, and the same pairs are read back on accept.
            chbApplyingEnabled.IsChecked = Moduledefinition.Printing.ApplyingEnabled;
            chbContactEmployerEnabled.IsChecked = Moduledefinition.Printing.ContactEmployerEnabled;
            chbContactPUPEnabled.IsChecked = Moduledefinition.Printing.ContactPUPEnabled;
            chbDateOfCommencementEnabled.IsChecked = Moduledefinition.Printing.DateOfCommencementEnabled;
            chbEducationEnabled.IsChecked = Moduledefinition.Printing.EducationEnabled;
            chbEmployerEnabled.IsChecked = Moduledefinition.Printing.EmployerEnabled;
            chbEmploymentTypeEnabled.IsChecked = Moduledefinition.Printing.EmploymentTypeEnabled;
            chbIDEnabled.IsChecked = Moduledefinition.Printing.IDEnabled;
            chbOfferedPositionEnabled.IsChecked = Moduledefinition.Printing.OfferedPositionEnabled;
            chbPlaceOfWorkEnabled.IsChecked = Moduledefinition.Printing.PlaceOfWorkEnabled;
            chbPurposeEnabled.IsChecked = Moduledefinition.Printing.PurposeEnabled;
            chbResponsibilitiesEnabled.IsChecked = Moduledefinition.Printing.ResponsibilitiesEnabled;
            chbSalaryEnabled.IsChecked = Moduledefinition.Printing.SalaryEnabled;
            chbPositionIDEnabled.IsChecked = Moduledefinition.Printing.PositionIDEnabled;

        }

        /// <summary>
        /// Copies the control values into Moduledefinition.Printing. Its callers must ensure
        /// Moduledefinition is not null. Each checkbox must also hold true or false, since reading
        /// .Value on a null IsChecked throws InvalidOperationException.
        /// </summary>
        void GetModuleDefinitionValues() {

            // An up-down cleared to empty keeps the stored margin. The double is narrowed to the
            // float the margins store.
            Moduledefinition.Printing.Margins.Bottom = (float)(numMarginBottom.Value ?? Moduledefinition.Printing.Margins.Bottom);
            Moduledefinition.Printing.Margins.Left = (float)(numMarginLeft.Value ?? Moduledefinition.Printing.Margins.Left);
            Moduledefinition.Printing.Margins.Right = (float)(numMarginRight.Value ?? Moduledefinition.Printing.Margins.Right);
            Moduledefinition.Printing.Margins.Top = (float)(numMarginTop.Value ?? Moduledefinition.Printing.Margins.Top);                                  

            // As when loading, fonts and text dictionaries go through Json.Clone before they are
            // stored on the definition.
            Moduledefinition.Printing.HeaderFont = Json.Clone<System.Drawing.Font>(headerFont.Value);
            Moduledefinition.Printing.HeaderEnabled = chbHeaderEnabled.IsChecked.Value;
            Moduledefinition.Printing.HeaderText = Json.Clone<TextDictionary>(txtHeaderText.TextDictionary);

            Moduledefinition.Printing.FooterFont = Json.Clone<System.Drawing.Font>(footerFont.Value);
            Moduledefinition.Printing.FooterEnabled = chbFooterEnabled.IsChecked.Value;
            Moduledefinition.Printing.FooterText = Json.Clone<TextDictionary>(txtFooterText.TextDictionary);

            Moduledefinition.Printing.ItemFont = Json.Clone<System.Drawing.Font>(itemFont.Value);
            Moduledefinition.Printing.CaptionFont = Json.Clone<System.Drawing.Font>(captionFont.Value);
            Moduledefinition.Printing.PrintLines = chbPrintLines.IsChecked.Value;

            Moduledefinition.Printing.ApplyingEnabled = chbApplyingEnabled.IsChecked.Value;
            Moduledefinition.Printing.ContactEmployerEnabled = chbContactEmployerEnabled.IsChecked.Value;
            Moduledefinition.Printing.ContactPUPEnabled = chbContactPUPEnabled.IsChecked.Value;
            Moduledefinition.Printing.DateOfCommencementEnabled = chbDateOfCommencementEnabled.IsChecked.Value;
            Moduledefinition.Printing.EducationEnabled = chbEducationEnabled.IsChecked.Value;
            Moduledefinition.Printing.EmployerEnabled = chbEmployerEnabled.IsChecked.Value;
            Moduledefinition.Printing.EmploymentTypeEnabled = chbEmploymentTypeEnabled.IsChecked.Value;
            Moduledefinition.Printing.IDEnabled = chbIDEnabled.IsChecked.Value;
            Moduledefinition.Printing.OfferedPositionEnabled = chbOfferedPositionEnabled.IsChecked.Value;
            Moduledefinition.Printing.PlaceOfWorkEnabled = chbPlaceOfWorkEnabled.IsChecked.Value;
            Moduledefinition.Printing.PurposeEnabled = chbPurposeEnabled.IsChecked.Value;
            Moduledefinition.Printing.ResponsibilitiesEnabled = chbResponsibilitiesEnabled.IsChecked.Value;
            Moduledefinition.Printing.SalaryEnabled = chbSalaryEnabled.IsChecked.Value;
            Moduledefinition.Printing.PositionIDEnabled = chbPositionIDEnabled.IsChecked.Value;
        }

        /// <summary>
        /// Hooks SourceInitialized here because the native window handle does not exist yet and the
        /// style change must wait for it. The hide button always starts collapsed. The show button
        /// appears only when the virtual keyboard feature is on.
        /// </summary>
        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);

            SourceInitialized += Window_SourceInitialized;

            btnHideKeyboard.Visibility = System.Windows.Visibility.Collapsed;
            btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            if (App.VirtualKeyboardEnabled) {
                // The settings are assigned first, then the control is initialized, then the keys
                // are built. Window_Closed destroys the control only under the same
                // App.VirtualKeyboardEnabled condition.
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
            }

            LocaleFill();
            // The window height follows its content, while the width keeps whatever the XAML sets.
            SizeToContent = System.Windows.SizeToContent.Height;
        }

        /// <summary>
        /// The guard makes this a no-op when the keyboard feature is off. Re-applying
        /// SizeToContent.Height lets the window grow to fit the keyboard that just became visible.
        /// </summary>
        void Button_Click_Show(object sender, RoutedEventArgs e) {
            if (!App.VirtualKeyboardEnabled) return;
            btnShowKeyboard.Visibility = System.Windows.Visibility.Collapsed;
            btnHideKeyboard.Visibility = System.Windows.Visibility.Visible;
            keyboard.Visibility = System.Windows.Visibility.Visible;
            this.SizeToContent = SizeToContent.Height;
        }

        /// <summary>
        /// Swaps the buttons back and collapses the keyboard. It has no feature guard, because the
        /// hide button only becomes visible through Button_Click_Show.
        /// </summary>
        void Button_Click_Hide(object sender, RoutedEventArgs e) {
            btnShowKeyboard.Visibility = System.Windows.Visibility.Visible;
            btnHideKeyboard.Visibility = System.Windows.Visibility.Collapsed;
            keyboard.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Runs on SourceInitialized because the native window handle exists only from that point
        /// on. Clearing WS_SYSMENU with style &amp; ~0x80000 removes just that one bit and
        /// keeps every other window style. For example, 0x80100 becomes 0x00100.
        /// </summary>
        void Window_SourceInitialized(object sender, EventArgs e){
            var wndHelper = new WindowInteropHelper(this);
            int style = Win32Api.GetWindowLong(wndHelper.Handle, GWL_STYLE);
            Win32Api.SetWindowLong(wndHelper.Handle, GWL_STYLE, style & ~WS_SYSMENU);
        }

        /// <summary>
        /// The null check covers a close that happens before the keyboard control exists. The
        /// feature check mirrors the initialization done in OnInitialized.
        /// </summary>
        void Window_Closed(object sender, EventArgs e) {
            if(App.VirtualKeyboardEnabled && keyboard != null)
                keyboard.DestroyKeyboardCtrl();
        }

        void btnCancel_Click(object sender, RoutedEventArgs e) {
            // Setting DialogResult on a window shown with ShowDialog closes it. No control values
            // are written back on this path.
            DialogResult = false;
        }

        void Button_Click_Accept(object sender, RoutedEventArgs e) {
            // The values must be copied before DialogResult is set, because setting it to true
            // closes the dialog and returns control to Execute.
            GetModuleDefinitionValues();
            DialogResult = true;
        }

        void Window_Loaded(object sender, RoutedEventArgs e) {
            // LocaleFill runs again here even though OnInitialized already ran it. The definition
            // values are then loaded into the fully localized controls.
            LocaleFill();
            FillModuleDefinition();
        }
    }
}
