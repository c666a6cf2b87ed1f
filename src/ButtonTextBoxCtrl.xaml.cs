/*
 * A WPF user control wraps a text box with an optional check box and clear, browse, language and
 * edit buttons, and keeps the text box in step with one of three values chosen by EditMode: a
 * plain Text string, the Lang.common entry of a TextDictionary, or the Lang.common entry of a
 * WebUrl's Online values. Dependency property callbacks copy outside values into the inner
 * controls only while _changesFromData is true, and the inner controls' change handlers clear that
 * flag while they write back, so a value never bounces back into the control it came from. Every
 * visibility flag, BrowseMode and EditMode re-runs PositionInnerElements, which shows or collapses
 * each element and pads the text area around whatever is visible. Button clicks run their action
 * (clearing, file or folder dialogs, the dictionary or URL editor windows), raise ModifyDataEvent
 * when data was changed, and finish by raising the button's own bubbling routed event.
 */
using LorroTra.X;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using Forms = System.Windows.Forms;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for ButtonTextBoxCtrl.xaml
    /// </summary>
    public partial class ButtonTextBoxCtrl : UserControl
    {

        #region Dependency Properties and RoutedEvents

        //
        // ModifyDataEventEvent
        //
        public static readonly RoutedEvent ModifyDataEventEvent =
             EventManager.RegisterRoutedEvent("ModifyDataEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonTextBoxCtrl));
        /// <summary>
        /// Bubbling event that ancestors can handle to learn the user changed data: it is raised by
        /// clearing, by confirmed browse dialogs, by confirmed edit or language windows, by check
        /// box clicks and by textBox_UserTextChanged.
        /// </summary>
        public event RoutedEventHandler ModifyDataEvent
        {
            add { AddHandler(ModifyDataEventEvent, value); }
            remove { RemoveHandler(ModifyDataEventEvent, value); }
        }

        //
        // ClearButtonClickedEvent
        //
        public static readonly RoutedEvent ClearButtonClickedEvent =
             EventManager.RegisterRoutedEvent("ClearButtonClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonTextBoxCtrl));
        /// <summary>
        /// Raised by btnClear_Click after Clear has run and after ModifyDataEvent, so handlers
        /// already see the emptied value.
        /// </summary>
        public event RoutedEventHandler ClearButtonClicked
        {
            add { AddHandler(ClearButtonClickedEvent, value); }
            remove { RemoveHandler(ClearButtonClickedEvent, value); }
        }

        //
        // EditButtonClickedEvent
        //
        public static readonly RoutedEvent EditButtonClickedEvent =
             EventManager.RegisterRoutedEvent("EditButtonClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonTextBoxCtrl));
        /// <summary>
        /// Raised at the end of btnEdit_Click in every EditMode, whether or not the WebUrl window
        /// was confirmed.
        /// </summary>
        public event RoutedEventHandler EditButtonClicked
        {
            add { AddHandler(EditButtonClickedEvent, value); }
            remove { RemoveHandler(EditButtonClickedEvent, value); }
        }

        //
        // LangButtonClickedEvent
        //
        public static readonly RoutedEvent LangButtonClickedEvent =
             EventManager.RegisterRoutedEvent("LangButtonClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonTextBoxCtrl));
        /// <summary>
        /// Raised at the end of btnLang_Click in every EditMode, whether or not the TextDictionary
        /// window was confirmed.
        /// </summary>
        public event RoutedEventHandler LangButtonClicked
        {
            add { AddHandler(LangButtonClickedEvent, value); }
            remove { RemoveHandler(LangButtonClickedEvent, value); }
        }

        //
        // BrowseButtonClickedEvent
        //
        public static readonly RoutedEvent BrowseButtonClickedEvent =
             EventManager.RegisterRoutedEvent("BrowseButtonClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonTextBoxCtrl));
        /// <summary>
        /// Raised at the end of btnBrowse_Click even when the dialog was cancelled.
        /// </summary>
        public event RoutedEventHandler BrowseButtonClicked
        {
            add { AddHandler(BrowseButtonClickedEvent, value); }
            remove { RemoveHandler(BrowseButtonClickedEvent, value); }
        }

        //
        // CheckBoxVisibleProperty
        //
        public static readonly DependencyProperty CheckBoxVisibleProperty =
             DependencyProperty.Register("CheckBoxVisible", typeof(bool), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange, OnCheckBoxVisibleChanged));
        /// <summary>
        /// Each visibility callback only re-runs the layout, because these flags affect nothing but
        /// which inner elements show and how much padding the text area gets.
        /// </summary>
        private static void OnCheckBoxVisibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).UpdateLayoutEx();
        }
        /// <summary>
        /// Defaults to true; when false the check box is collapsed, the left padding drops to 3,
        /// and Clear no longer unchecks it.
        /// </summary>
        public bool CheckBoxVisible
        {
            get { return (bool)GetValue(CheckBoxVisibleProperty); }
            set { SetValue(CheckBoxVisibleProperty, value); }
        }

        //
        // ClearButtonVisible
        //
        public static readonly DependencyProperty ClearButtonVisibleProperty =
             DependencyProperty.Register("ClearButtonVisible", typeof(bool), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange, OnClearButtonVisibleChanged));
        private static void OnClearButtonVisibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).UpdateLayoutEx();
        }
        public bool ClearButtonVisible
        {
            get { return (bool)GetValue(ClearButtonVisibleProperty); }
            set { SetValue(ClearButtonVisibleProperty, value); }
        }

        //
        // BrowseButtonVisible
        //
        public static readonly DependencyProperty BrowseButtonVisibleProperty =
             DependencyProperty.Register("BrowseButtonVisible", typeof(bool), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange, OnBrowseButtonVisibleChanged));
        private static void OnBrowseButtonVisibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).UpdateLayoutEx();
        }
        /// <summary>
        /// The browse button shows only when this is true and BrowseMode is not None, so leaving
        /// BrowseMode at its default hides it even though this defaults to true.
        /// </summary>
        public bool BrowseButtonVisible
        {
            get { return (bool)GetValue(BrowseButtonVisibleProperty); }
            set { SetValue(BrowseButtonVisibleProperty, value); }
        }

        //
        // LangButtonVisible
        //
        public static readonly DependencyProperty LangButtonVisibleProperty =
             DependencyProperty.Register("LangButtonVisible", typeof(bool), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange, OnLangButtonVisibleChanged));
        private static void OnLangButtonVisibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).UpdateLayoutEx();
        }
        public bool LangButtonVisible
        {
            get { return (bool)GetValue(LangButtonVisibleProperty); }
            set { SetValue(LangButtonVisibleProperty, value); }
        }

        //
        // EditButtonVisible
        //
        public static readonly DependencyProperty EditButtonVisibleProperty =
             DependencyProperty.Register("EditButtonVisible", typeof(bool), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange, OnEditButtonVisibleChanged));
        private static void OnEditButtonVisibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).UpdateLayoutEx();
        }
        public bool EditButtonVisible
        {
            get { return (bool)GetValue(EditButtonVisibleProperty); }
            set { SetValue(EditButtonVisibleProperty, value); }
        }

        //
        // BrowseModeProperty
        //
        public static readonly DependencyProperty BrowseModeProperty =
             DependencyProperty.Register("BrowseMode", typeof(ButtonTextBoxCtrlBrowseMode), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(ButtonTextBoxCtrlBrowseMode.None, FrameworkPropertyMetadataOptions.AffectsArrange, OnBrowsePropertyChanged));
        private static void OnBrowsePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).UpdateLayoutEx();
        }
        /// <summary>
        /// Chooses which dialog btnBrowse_Click opens, hides the browse button when None, and picks
        /// the button type handed to the TextDictionary window: File and Folder map across,
        /// SaveFile and None both become None.
        /// </summary>
        public ButtonTextBoxCtrlBrowseMode BrowseMode
        {
            get { return (ButtonTextBoxCtrlBrowseMode)GetValue(BrowseModeProperty); }
            set { SetValue(BrowseModeProperty, value); }
        }

        //
        // EditModeProperty
        //
        public static readonly DependencyProperty EditModeProperty =
             DependencyProperty.Register("EditMode", typeof(ButtonTextBoxCtrlEditMode), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(ButtonTextBoxCtrlEditMode.Text, FrameworkPropertyMetadataOptions.AffectsArrange, EditModePropertyChanged));
        private static void EditModePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).UpdateLayoutEx();
        }
        /// <summary>
        /// Defaults to Text and decides which bound value the text box mirrors and writes to;
        /// changing it only re-runs the layout and does not reload the text box from the newly
        /// chosen value.
        /// </summary>
        public ButtonTextBoxCtrlEditMode EditMode
        {
            get { return (ButtonTextBoxCtrlEditMode)GetValue(EditModeProperty); }
            set { SetValue(EditModeProperty, value); }
        }

        //
        // TextProperty
        //
        public static readonly DependencyProperty TextProperty =
             DependencyProperty.Register("Text", typeof(string), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange, OnTextChanged));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        private static void OnTextChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).OnTextPropertyChanged();
        }
        /// <summary>
        /// Acts only in Text mode and only for changes from outside; when textBox_TextChanged
        /// itself sets Text the flag is false, so the text box is not assigned the value it just
        /// produced.
        /// </summary>
        private void OnTextPropertyChanged()
        {
            if (EditMode == ButtonTextBoxCtrlEditMode.Text)
            {
                if (_changesFromData) textBox.Text = Text;
            }
        }

        //
        // TextDictionaryProperty
        //
        public static readonly DependencyProperty TextDictionaryProperty =
             DependencyProperty.Register("TextDictionary", typeof(TextDictionary), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(new TextDictionary(), FrameworkPropertyMetadataOptions.AffectsArrange, OnTextDictionaryChanged));
        public TextDictionary TextDictionary
        {
            get { return (TextDictionary)GetValue(TextDictionaryProperty); }
            set { SetValue(TextDictionaryProperty, value); }
        }
        private static void OnTextDictionaryChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).OnTextDictionaryPropertyChanged();
        }
        /// <summary>
        /// The callback fires only when a different dictionary object is assigned; in-place changes
        /// such as the Add in textBox_TextChanged or Clear do not call it. Only the Lang.common
        /// entry is shown here, and other entries are reached through btnLang_Click, which hands
        /// the whole dictionary to TextDictionaryWindow.
        /// </summary>
        private void OnTextDictionaryPropertyChanged()
        {
            if (EditMode == ButtonTextBoxCtrlEditMode.TextDictionary)
            {
                if (_changesFromData && TextDictionary != null) textBox.Text = TextDictionary.GetValue(Lang.common, "");
            }
        }

        //
        // WebUrlProperty
        //
        public static readonly DependencyProperty WebUrlProperty =
             DependencyProperty.Register("WebUrl", typeof(WebUrl), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(new WebUrl(), FrameworkPropertyMetadataOptions.AffectsArrange, OnWebUrlChanged));
        public WebUrl WebUrl
        {
            get { return (WebUrl)GetValue(WebUrlProperty); }
            set { SetValue(WebUrlProperty, value); }
        }
        private static void OnWebUrlChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).OnWebUrlPropertyChanged();
        }
        /// <summary>
        /// Same pattern as the dictionary callback, reading the Lang.common entry of WebUrl.Online;
        /// a null WebUrl leaves the text box unchanged.
        /// </summary>
        private void OnWebUrlPropertyChanged()
        {
            if (EditMode == ButtonTextBoxCtrlEditMode.WebUrl)
            {
                if (_changesFromData && WebUrl != null) textBox.Text = WebUrl.Online.GetValue(Lang.common, "");
            }
        }

        //
        // IsCheckedProperty
        //
        public static readonly DependencyProperty IsCheckedProperty =
             DependencyProperty.Register("IsChecked", typeof(bool), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange, OnIsCheckedChanged));
        private static void OnIsCheckedChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).OnIsCheckedPropertyChanged();
        }
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
        /// <summary>
        /// Copies the bound value into the check box only for outside changes; the check box
        /// handlers clear the flag while they set IsChecked, so this does not write back into the
        /// check box that raised them.
        /// </summary>
        private void OnIsCheckedPropertyChanged()
        {
            if (_changesFromData) chbEnabled.IsChecked = IsChecked;
        }

        //
        // FilterIDProperty
        //
        public static readonly DependencyProperty FilterIDProperty =
             DependencyProperty.Register("FilterID", typeof(string), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange, OnFilterIDChanged));
        public string FilterID
        {
            get { return (string)GetValue(FilterIDProperty); }
            set { SetValue(FilterIDProperty, value); }
        }
        private static void OnFilterIDChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).OnFilterIDPropertyChanged();
        }
        /// <summary>
        /// Nothing needs updating when the filter changes, because FilterID is read only when a
        /// browse dialog opens (looked up through App.ConfigText as the dialog filter) and when the
        /// TextDictionary window is opened.
        /// </summary>
        private void OnFilterIDPropertyChanged()
        {
        }

        //
        // MultilineProperty
        //
        public static readonly DependencyProperty MultilineProperty =
             DependencyProperty.Register("Multiline", typeof(bool), typeof(ButtonTextBoxCtrl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange, OnMultilineChanged));
        private static void OnMultilineChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonTextBoxCtrl)source).OnMultilinePropertyChanged();
        }
        public bool Multiline
        {
            get { return (bool)GetValue(MultilineProperty); }
            set { SetValue(MultilineProperty, value); }
        }
        /// <summary>
        /// In multiline mode the text box stretches, wraps and accepts Enter, and every side
        /// element is top-aligned so it stays beside the first line instead of centring on a tall
        /// box; turning it off restores single-line centring.
        /// </summary>
        private void OnMultilinePropertyChanged()
        {
            if (Multiline)
            {
                textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
                textBox.TextWrapping = TextWrapping.Wrap;
                textBox.AcceptsReturn = true;
                chbEnabled.VerticalAlignment = VerticalAlignment.Top;
                btnBrowse.VerticalAlignment = VerticalAlignment.Top;
                btnClear.VerticalAlignment = VerticalAlignment.Top;
                btnEdit.VerticalAlignment = VerticalAlignment.Top;
                btnLang.VerticalAlignment = VerticalAlignment.Top;
            }
            else
            {
                textBox.VerticalContentAlignment = VerticalAlignment.Center;
                textBox.TextWrapping = TextWrapping.NoWrap;
                textBox.AcceptsReturn = false;
                chbEnabled.VerticalAlignment = VerticalAlignment.Center;
                btnBrowse.VerticalAlignment = VerticalAlignment.Center;
                btnClear.VerticalAlignment = VerticalAlignment.Center;
                btnEdit.VerticalAlignment = VerticalAlignment.Center;
                btnLang.VerticalAlignment = VerticalAlignment.Center;
            }
        }

        //
        // DefaultExtProperty
        //
        public static readonly DependencyProperty DefaultExtProperty =
             DependencyProperty.Register("DefaultExt", typeof(string), typeof(ButtonTextBoxCtrl), new PropertyMetadata(""));
        /// <summary>
        /// Used only as the default extension of the SaveFile dialog; it has plain metadata with no
        /// callback because nothing shown depends on it until that dialog opens.
        /// </summary>
        public string DefaultExt
        {
            get { return (string)GetValue(DefaultExtProperty); }
            set { SetValue(DefaultExtProperty, value); }
        }

        #endregion


        #region Fields

        /// <summary>
        /// True except while textBox_TextChanged or a check box handler is writing back to a bound
        /// property; the Text, TextDictionary, WebUrl and IsChecked callbacks copy into the inner
        /// controls only when it is true.
        /// </summary>
        private bool _changesFromData;

        #endregion


        #region Constructor

        /// <summary>
        /// InitializeComponent must run before InitializeStrings, which sets tooltips on the named
        /// buttons it creates; the Loaded handler lays the control out again once sizes are known.
        /// </summary>
        public ButtonTextBoxCtrl()
        {
            _changesFromData = true;
            InitializeComponent();
            InitializeStrings();
            Loaded += OnLoaded;
        }

        #endregion


        #region Property Logic

        /// <summary>
        /// Single entry point used by all property callbacks and OnApplyTemplate to recompute
        /// layout.
        /// </summary>
        private void UpdateLayoutEx()
        {
            PositionInnerElements();
        }

        private void RaiseModifyDataEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ModifyDataEventEvent, this);
            RaiseEvent(newEventArgs);
        }

        private void RaiseClearButtonClickedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ClearButtonClickedEvent, this);
            RaiseEvent(newEventArgs);
        }

        private void RaiseEditButtonClickedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(EditButtonClickedEvent, this);
            RaiseEvent(newEventArgs);
        }

        private void RaiseLangButtonClickedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(LangButtonClickedEvent, this);
            RaiseEvent(newEventArgs);
        }

        private void RaiseBrowseButtonClickedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(BrowseButtonClickedEvent, this);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Widths come from ActualWidth, which holds the result of the last layout pass, so this
        /// runs from OnInitialized, OnApplyTemplate, Loaded and every layout-related property
        /// change. Example: a visible check box 16 wide with margins 0 and 2 gives left padding 5 +
        /// 16 + 0 + 2 = 23; a visible clear button 16 wide with no margins plus an edit button 16
        /// wide with margin 2 and 0 gives right padding 3 + 16 + 18 = 37.
        /// </summary>
        private void PositionInnerElements()
        {
            // 3 -> margin left (passed)
            // 5 -> margin left (after the checkbox, which is automatically spaced 2 pixels before the clear button anyway)
            // 3 -> margin right + 3 -> padding right

            double newPaddingLeft = 5;
            // Each visible right-side element adds its width and both horizontal margins to this
            // running total.
            double newPaddingRight = 3;

            // Set the amount of padding to the left of the text area (depends on whether the checkbox is shown)

            if (CheckBoxVisible)
            {
                chbEnabled.Visibility = Visibility.Visible;
                // The starting value of 5 is replaced in both branches, so it never reaches the
                // padding as is.
                newPaddingLeft = 5 + chbEnabled.ActualWidth + chbEnabled.Margin.Left + chbEnabled.Margin.Right;
            }
            else
            {
                chbEnabled.Visibility = Visibility.Collapsed;
                newPaddingLeft = 3;
            }

            // Set the amount of padding to the right of the text area (depends on whether there is a right-side element, and how many)

            if (ClearButtonVisible)
            {
                btnClear.Visibility = Visibility.Visible;
                newPaddingRight += btnClear.ActualWidth + btnClear.Margin.Left + btnClear.Margin.Right;
            }
            else
            {
                btnClear.Visibility = Visibility.Collapsed;
            }

            // Both conditions are required, so a browse button with BrowseMode None stays
            // collapsed and adds no padding.
            if (BrowseButtonVisible && BrowseMode != ButtonTextBoxCtrlBrowseMode.None)
            {
                btnBrowse.Visibility = Visibility.Visible;
                newPaddingRight += btnBrowse.ActualWidth + btnBrowse.Margin.Left + btnBrowse.Margin.Right;
            }
            else
            {
                btnBrowse.Visibility = Visibility.Collapsed;
            }

            if (LangButtonVisible)
            {
                btnLang.Visibility = Visibility.Visible;
                newPaddingRight += btnLang.ActualWidth + btnLang.Margin.Left + btnLang.Margin.Right;
            }
            else
            {
                btnLang.Visibility = Visibility.Collapsed;
            }

            if (EditButtonVisible)
            {
                btnEdit.Visibility = Visibility.Visible;
                newPaddingRight += btnEdit.ActualWidth + btnEdit.Margin.Left + btnEdit.Margin.Right;
            }
            else
            {
                btnEdit.Visibility = Visibility.Collapsed;
            }

            // Set the padding necessary

            textBox.Padding = new Thickness(newPaddingLeft, 3, newPaddingRight, 3);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Setting the text box to "" fires textBox_TextChanged, which already writes "" into the
        /// Text property or the Lang.common entry; the mode-specific steps then reset the whole
        /// value, clearing every dictionary or URL entry. Unchecking goes through
        /// chbEnabled_Unchecked, which sets IsChecked to false. No ModifyDataEvent is raised here;
        /// btnClear_Click does that.
        /// </summary>
        public void Clear()
        {
            textBox.Text = "";

            if (CheckBoxVisible) chbEnabled.IsChecked = false;

            if (EditMode == ButtonTextBoxCtrlEditMode.Text)
            {
                Text = "";
            }
            else if (EditMode == ButtonTextBoxCtrlEditMode.TextDictionary) {
                if (TextDictionary != null) TextDictionary.Clear();
            }
            else if (EditMode == ButtonTextBoxCtrlEditMode.WebUrl) {
                if (WebUrl != null) WebUrl.Clear();
            }
        }

        /// <summary>
        /// Public so the tooltips can be refreshed from App.ConfigText after the constructor has
        /// set them once.
        /// </summary>
        public void InitializeStrings()
        {
            // Initialize Strings

            btnClear.ToolTip = App.ConfigText(StringResources.lClearTextTooltip);
            btnLang.ToolTip = App.ConfigText(StringResources.lLangTextTooltip);
            btnBrowse.ToolTip = App.ConfigText(StringResources.lBrowseTextTooltip);
            btnEdit.ToolTip = App.ConfigText(StringResources.lEditTextTooltip);
        }

        /// <summary>
        /// Returns what the text box shows, which in TextDictionary and WebUrl modes is the
        /// Lang.common entry rather than a property of this control.
        /// </summary>
        public string GetText()
        {
            return textBox.Text;
        }

        #endregion


        #region Events

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            PositionInnerElements();
        }
        /// <summary>
        /// Template application is another moment when inner elements may have been sized, so
        /// layout is recomputed.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateLayoutEx();
        }
        /// <summary>
        /// Lays out once at initialization; widths may still be zero here, and the Loaded handler
        /// runs the layout again.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            PositionInnerElements();
        }

        /// <summary>
        /// Runs for typing and for every programmatic change of textBox.Text, including the
        /// property callbacks, Clear and browse results. The flag is lowered during the write-back
        /// so the callbacks skip copying into the text box. In the dictionary and URL modes the
        /// value is changed in place through Add, which triggers no property callback.
        /// ModifyDataEvent for typing comes from textBox_UserTextChanged instead.
        /// </summary>
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            _changesFromData = false;

            if (EditMode == ButtonTextBoxCtrlEditMode.Text) {
                Text = textBox.Text;
            }
            else if (EditMode == ButtonTextBoxCtrlEditMode.TextDictionary) {
                if (TextDictionary != null) TextDictionary.Add(Lang.common, textBox.Text);
            }
            else if (EditMode == ButtonTextBoxCtrlEditMode.WebUrl) {
                if (WebUrl != null) WebUrl.Online.Add(Lang.common, textBox.Text);
            }

            _changesFromData = true;
        }

        /// <summary>
        /// Clearing comes first so that both events report an already emptied value.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Clear Text
            Clear();

            // Throw ModifyData Event
            RaiseModifyDataEvent();

            RaiseClearButtonClickedEvent();
        }

        /// <summary>
        /// Also runs when OnIsCheckedPropertyChanged checks the box; lowering the flag stops the
        /// IsChecked callback from writing back into the check box. ModifyDataEvent is raised by
        /// chbEnabled_Click, which a ToggleButton raises on user clicks and not on programmatic
        /// IsChecked changes.
        /// </summary>
        private void chbEnabled_Checked(object sender, RoutedEventArgs e)
        {
            // Update link
               _changesFromData = false;
                IsChecked = true;
            _changesFromData = true;
        }
        /// <summary>
        /// Mirror of the checked handler; Clear reaches this handler when it unchecks the box.
        /// </summary>
        private void chbEnabled_Unchecked(object sender, RoutedEventArgs e)
        {
            // Update link
            _changesFromData = false;
                IsChecked = false;
            _changesFromData = true;
        }

        /// <summary>
        /// File mode: the filter comes from App.ConfigText(FilterID) when FilterID is not blank,
        /// and the starting folder is the directory part of the current text resolved by
        /// App.GetAbsoluteFilePath. A failure there is reported and ignored, and a directory that
        /// does not exist is not used.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            if (BrowseMode == ButtonTextBoxCtrlBrowseMode.File)
            {
                Forms.OpenFileDialog fileDialog = new Forms.OpenFileDialog();
                if (!string.IsNullOrWhiteSpace(FilterID)) fileDialog.Filter = App.ConfigText(FilterID);

                string initialDirectory = null;

                if (!X.String.IsEmpty(textBox.Text)){
                    try {
                        initialDirectory = Path.GetDirectoryName(App.GetAbsoluteFilePath(textBox.Text));
                    }
                    catch(Exception x) {
                        App.ReportException(x);
                        initialDirectory = null;
                    }

                    if (initialDirectory != null && Directory.Exists(initialDirectory)) fileDialog.InitialDirectory = initialDirectory;
                }

                Forms.DialogResult res = fileDialog.ShowDialog();

                // On OK the chosen path goes through App.GetAppFilePath into the text box, whose
                // TextChanged handler stores it in the bound value before ModifyDataEvent is
                // raised; on cancel nothing changes.
                if (res == Forms.DialogResult.OK)
                {
                    textBox.Text = App.GetAppFilePath(fileDialog.FileName);

                    RaiseModifyDataEvent();
                }
            }

            else if (BrowseMode == ButtonTextBoxCtrlBrowseMode.SaveFile)
            {
                // SaveFile mode follows the File flow and adds DefaultExt to the dialog.
                Forms.SaveFileDialog fileDialog = new Forms.SaveFileDialog();

                if (!string.IsNullOrWhiteSpace(FilterID)) fileDialog.Filter = App.ConfigText(FilterID);
                
                fileDialog.DefaultExt = DefaultExt;

                string initialDirectory = null;

                if (!X.String.IsEmpty(textBox.Text))
                {
                    try
                    {
                        initialDirectory = Path.GetDirectoryName(App.GetAbsoluteFilePath(textBox.Text));
                    }
                    catch (Exception x)
                    {
                        App.ReportException(x);
                        initialDirectory = null;
                    }

                    if (initialDirectory != null && Directory.Exists(initialDirectory)) fileDialog.InitialDirectory = initialDirectory;
                }

                Forms.DialogResult res = fileDialog.ShowDialog();

                if (res == Forms.DialogResult.OK)
                {
                    textBox.Text = App.GetAppFilePath(fileDialog.FileName);

                    RaiseModifyDataEvent();
                }
            }

            else if (BrowseMode == ButtonTextBoxCtrlBrowseMode.Folder)
            {
                // Folder mode treats the whole current text as the starting folder, without taking
                // its directory part as the file modes do.
                Forms.FolderBrowserDialog fileDialog = new Forms.FolderBrowserDialog();

                string initialDirectory = null;

                if (!X.String.IsEmpty(textBox.Text))
                {
                    try
                    {
                        initialDirectory = App.GetAbsoluteFilePath(textBox.Text);
                    }
                    catch (Exception x)
                    {
                        App.ReportException(x);
                        initialDirectory = null;
                    }

                    if (initialDirectory != null && Directory.Exists(initialDirectory)) fileDialog.SelectedPath = initialDirectory;
                }

                Forms.DialogResult res = fileDialog.ShowDialog();

                if (res == Forms.DialogResult.OK)
                {
                    textBox.Text = App.GetAppFilePath(fileDialog.SelectedPath);

                    RaiseModifyDataEvent();
                }
            }

            // Raised for every BrowseMode and dialog result, after ModifyDataEvent when a path was
            // chosen.
            RaiseBrowseButtonClickedEvent();
        }

        /// <summary>
        /// Typing raises ModifyDataEvent from here rather than from textBox_TextChanged, which also
        /// runs for programmatic text changes.
        /// </summary>
        private void textBox_UserTextChanged(object sender, RoutedEventArgs e)
        {
            RaiseModifyDataEvent();
        }

        private void chbEnabled_Click(object sender, RoutedEventArgs e)
        {
            RaiseModifyDataEvent();
        }

        /// <summary>
        /// Acts only in WebUrl mode with a non-null WebUrl: the URL window is owned by
        /// ConfigWindow.Instance and titled from lEditTextTitle with App.Title formatted in as {0}.
        /// When it returns true the text box reloads the Lang.common online entry, and its
        /// TextChanged handler stores that value back into WebUrl.Online.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (EditMode == ButtonTextBoxCtrlEditMode.WebUrl) {
                if (WebUrl != null)
                {
                    if (WebUrlWindow.Execute(WebUrl, ConfigWindow.Instance, string.Format(App.ConfigText(StringResources.lEditTextTitle), App.Title)))
                    {
                        textBox.Text = WebUrl.Online.GetValue(Lang.common, null);
                        RaiseModifyDataEvent();
                    }
                }
            }

            RaiseEditButtonClickedEvent();
        }

        private void btnLang_Click(object sender, RoutedEventArgs e)
        {
            // Acts only in TextDictionary mode with a non-null dictionary; the window gets the
            // whole dictionary, a title formatted with App.Title, false as its fourth argument,
            // the button type mapped from BrowseMode and FilterID. ModifyDataEvent is raised only
            // when the window returns true.
            if (EditMode == ButtonTextBoxCtrlEditMode.TextDictionary) {
                if (TextDictionary != null) {

                    TextDictionaryWindowButtonType buttonType = TextDictionaryWindowButtonType.None;

                    if (BrowseMode == ButtonTextBoxCtrlBrowseMode.File) buttonType = TextDictionaryWindowButtonType.File;
                    else if (BrowseMode == ButtonTextBoxCtrlBrowseMode.Folder) buttonType = TextDictionaryWindowButtonType.Folder;

                    if (
                        TextDictionaryWindow.Execute(TextDictionary, ConfigWindow.Instance, string.Format(App.ConfigText(StringResources.lTranslationsTextDictionaryTitle), App.Title),
                        false, 
                        buttonType,FilterID)
                    ) RaiseModifyDataEvent();
                }
            }
            RaiseLangButtonClickedEvent();
        }

        #endregion

    }
}
