using System;
#pragma warning disable IDE0005 // Using directive is unnecessary.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    /// <summary>
    /// Ετικέτα που λειτουργεί ως σύνδεσμος και προκαλεί το <see cref="LinkClicked"/> όταν γίνει κλικ στο κείμενό της.
    /// </summary>
    [System.Windows.TemplatePart(Name = "PART_TextBlock", Type = typeof(System.Windows.Controls.TextBlock))]
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class LinkLabelCtrl : Label, IControl
#pragma warning restore
    {
        /// <summary>
        /// Το TextBlock του template που εμφανίζει το κείμενο.
        /// </summary>
        private TextBlock textBlock;

        /// <summary>
        /// Το routed event του <see cref="LinkClicked"/>.
        /// </summary>
        public static readonly RoutedEvent LinkClickedEvent;
        /// <summary>
        /// Συμβαίνει όταν γίνει κλικ στο κείμενο της ετικέτας.
        /// </summary>
        public event RoutedEventHandler LinkClicked
        {
            // The add and remove accessors route through the element's handler store, so handlers
            // attached here or in XAML on an ancestor both see the bubbled event.
            add { AddHandler(LinkClickedEvent, value); }
            remove { RemoveHandler(LinkClickedEvent, value); }
        }

        /// <summary>
        /// The image of the designer icon.
        /// </summary>
        private static BitmapImage ControlDesignerIcon0;

        /// <summary>
        /// The image of the designer icon.
        /// </summary>
        public static BitmapImage ControlDesignerIcon
        {
            get
            {
                // Created lazily on first read and then shared by every instance, since the icon
                // is held in a static field.
                if (ControlDesignerIcon0 == null) ControlDesignerIcon0 = new BitmapImage(new Uri(Protection.StringTable.Get(128368)));
                return ControlDesignerIcon0;
            }
        }

        /// <summary>
        /// Χρώμα που επιλέγεται όταν γίνει ενεργό το <see cref="LinkLabelCtrl"/>.
        /// </summary>
        public static readonly DependencyProperty ActiveForegroundProperty;
        /// <summary>
        /// Χρώμα που επιλέγεται όταν δεν είναι ενεργό το <see cref="LinkLabelCtrl"/>.
        /// </summary>
        public static readonly DependencyProperty DisabledForegroundProperty;

        /// <summary>
        /// Το dependency property του <see cref="Text"/>.
        /// </summary>
        public static readonly DependencyProperty TextProperty;
        /// <summary>
        /// Το dependency property του <see cref="IsUnderline"/>.
        /// </summary>
        public static readonly DependencyProperty IsUnderlineProperty;

        /// <summary>
        /// Το χρώμα του στοιχείου όταν το label είναι ενεργό.
        /// </summary>
        public System.Windows.Media.Brush ActiveForeground
        {
            get { return (System.Windows.Media.Brush)GetValue(ActiveForegroundProperty); }
            set { SetValue(ActiveForegroundProperty, value); }
        }
        /// <summary>
        /// Το χρώμα του στοιχείου όταν το label δεν είναι ενεργό.
        /// </summary>
        public System.Windows.Media.Brush DisabledForeground
        {
            get { return (System.Windows.Media.Brush)GetValue(DisabledForegroundProperty); }
            set { SetValue(DisabledForegroundProperty, value); }
        }
        /// <summary>
        /// Το κείμενο της ετικέτας.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        /// <summary>
        /// Αν θα φαίνεται η υπογράμμιση της ετικέτας.
        /// </summary>
        public bool IsUnderline
        {
            get { return (bool)GetValue(IsUnderlineProperty); }
            set { SetValue(IsUnderlineProperty, value); }
        }

        #region IControl

        /// <summary>
        /// Το όνομα που εμφανίζεται στο X designer.
        /// </summary>
        private string DesignerName0;
        /// <summary>
        /// Αυτό ελέγχει την ορατότητα του στοιχείου στον X designer.
        /// </summary>
        private bool DesignerVisible0;
        /// <summary>
        /// Αυτό ελέγχει το αν παράγονται ή όχι στον xaml properties του στοιχείου για τα sub elements του.
        /// </summary>
        private bool DesignerShowChildren0;

        // -----------------------------------------------------------------------------------------

        /// <summary>
        /// Το όνομα που εμφανίζεται στο X designer.
        /// </summary>
        public string DesignerName
        {
            get { return this.DesignerName0; }
            set { this.DesignerName0 = value; }
        }
        /// <summary>
        /// Αυτό ελέγχει την ορατότητα του στοιχείου στον X designer.
        /// </summary>
        public bool DesignerVisible
        {
            get { return this.DesignerVisible0; }
            set { this.DesignerVisible0 = value; }
        }
        /// <summary>
        /// Αυτό ελέγχει το αν παράγονται ή όχι στον xaml properties του στοιχείου για τα sub elements του.
        /// </summary>
        public bool DesignerShowChildren
        {
            get { return this.DesignerShowChildren0; }
            set { this.DesignerShowChildren0 = value; }
        }

        /// <summary>
        /// Πληροφορίες tooltip στο X designer.
        /// </summary>
        public string DesignerToolTip
        {
            // The configured text must contain a {0} placeholder for the designer name; a text
            // with other placeholders makes string.Format throw.
            get { return string.Format(App.ConfigText("Link_Label.DesignerToolTip"), this.DesignerName); }
        }

        /// <summary>
        /// The image of the designer icon.
        /// </summary>
        public BitmapImage DesignerIcon
        {
            get { return ControlDesignerIcon; }
        }

        /// <summary>
        /// Σχετικό με το X designer property window.
        /// </summary>
        public int CaptionsCount
        {
            // This control exposes exactly one caption to the designer property window.
            get { return 1; }
        }

        /// <summary>
        /// Οι ρυθμίσεις χρήστη του στοιχείου.
        /// </summary>
        private UserControlSettings UserSettings0;
        /// <summary>
        /// Οι ρυθμίσεις χρήστη του στοιχείου.
        /// </summary>
        public UserControlSettings UserSettings
        {
            get
            {
                // Created on first read, so callers never get null here even when nothing was
                // assigned; assigning null resets it to a fresh default on the next read.
                if (this.UserSettings0 == null) this.UserSettings0 = new UserControlSettings();
                return this.UserSettings0;
            }
            set { this.UserSettings0 = value; }
        }

        /// <summary>
        /// Αν είναι επιλεγμένο το στοιχείο από τον X designer.
        /// </summary>
        private bool DesignerIsSelected0;
        /// <summary>
        /// Αν είναι επιλεγμένο το στοιχείο από τον X designer.
        /// </summary>
        public bool DesignerIsSelected
        {
            get { return this.DesignerIsSelected0; }
            set { this.DesignerIsSelected0 = value; }
        }
        /// <summary>
        /// Αν ο χρήστης πρόκειται να ορίσει ονομασίες στα captions.
        /// </summary>
        private bool DesignerEditCaptions0;
        /// <summary>
        /// Αν ο χρήστης πρόκειται να ορίσει ονομασίες στα captions.
        /// </summary>
        public bool DesignerEditCaptions
        {
            get { return this.DesignerEditCaptions0; }
            set { this.DesignerEditCaptions0 = value; }
        }
        /// <summary>
        /// Το container του control ως <see cref="System.Windows.UIElement"/>.
        /// </summary>
        public System.Windows.UIElement OwnerElement
        {
            // The label itself is its own container element.
            get { return this; }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        static LinkLabelCtrl()
        {
            // License validation runs before any routed event or dependency property is
            // registered; if it throws, the type initializer fails and the class cannot be used at
            // all.
            System.ComponentModel.LicenseManager.Validate(typeof(LinkLabelCtrl));
            LinkClickedEvent = EventManager.RegisterRoutedEvent("LinkClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LinkLabelCtrl));
            // Defaults are frozen shared brushes: red for active and gray for disabled, unless a
            // style or local value overrides them.
            ActiveForegroundProperty = DependencyProperty.Register("ActiveForeground", typeof(System.Windows.Media.Brush), typeof(LinkLabelCtrl), new UIPropertyMetadata(System.Windows.Media.Brushes.Red));
            DisabledForegroundProperty = DependencyProperty.Register("DisabledForeground", typeof(System.Windows.Media.Brush), typeof(LinkLabelCtrl), new UIPropertyMetadata(System.Windows.Media.Brushes.Gray));
            // The default is an empty string, not null. Caption_Changed pushes every change into
            // the template's TextBlock, and AffectsArrange queues a new arrange pass.
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(LinkLabelCtrl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange, Caption_Changed));
            IsUnderlineProperty = DependencyProperty.Register("IsUnderline", typeof(bool), typeof(LinkLabelCtrl), new PropertyMetadata(true));
            // Points the default style lookup at this type, so the theme must supply a style and
            // template for LinkLabelCtrl; without it no TextBlock part is found and clicks never
            // raise LinkClicked.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LinkLabelCtrl), new FrameworkPropertyMetadata(typeof(LinkLabelCtrl)));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public LinkLabelCtrl()
            : base()
        {
            this.textBlock = null;
            DesignerName0 = null;
            DesignerVisible0 = false;
            // Children are shown in the designer by default, and caption editing is on by default.
            DesignerShowChildren0 = true;
            UserSettings0 = null;
            DesignerIsSelected0 = false;
            DesignerEditCaptions0 = true;
            // Set as a local value, which takes precedence over the registered default of true and
            // over any style setter for IsUnderline.
            this.IsUnderline = true;
        }

        /// <summary>
        /// Any mouse button released over the text raises the click, during the tunnelling preview
        /// phase, before the TextBlock's own MouseUp handlers run.
        /// </summary>
        private void textBlock_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            RaiseLinkClicked();
        }
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        /// <summary>
        /// Called after the template has been applied.
        /// Finds the template pieces.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The part is looked up by name after the base template is applied. If it is missing
            // or is not a TextBlock, the field stays null and both the click and the caption
            // update are skipped.
            this.textBlock = this.GetTemplateChild(Protection.StringTable.Get(128720)) as TextBlock;
            if (this.textBlock != null)
                this.textBlock.PreviewMouseUp += new MouseButtonEventHandler(this.textBlock_PreviewMouseUp);
            // Copies a Text value that was set before the template existed, since Caption_Changed
            // could not reach a TextBlock then.
            Caption_Update();
        }

        /// <summary>
        /// Only registered on this class's TextProperty, so d is always a LinkLabelCtrl.
        /// </summary>
        private static void Caption_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as LinkLabelCtrl).Caption_Update();
        }

        /// <summary>
        /// Raises the LinkClicked Event.
        /// </summary>
        private void RaiseLinkClicked()
        {
            // The control itself is the source, so handlers see the label rather than the inner
            // TextBlock.
            RoutedEventArgs args = new RoutedEventArgs(LinkClickedEvent, this);
            RaiseEvent(args);
        }

        /// <summary>
        /// Updates the caption.
        /// </summary>
        private void Caption_Update()
        {
            if (this.textBlock != null)
                this.textBlock.Text = this.Text;
        }

        #region IControl

        /// <summary>
        /// Ενημερώνει τη γλώσσα του στοιχείου.
        /// </summary>
        public void UpdateLanguage()
        {
        }
        /// <summary>
        /// Εφαρμόζει τις ρυθμίσεις χρήστη στο στοιχείο.
        /// </summary>
        public void UpdateSettings()
        {
            // Only visibility is taken from the user settings; the other settings are not applied
            // here.
            this.Visibility = this.UserSettings.Visibility;
        }

        #endregion
    }
}
