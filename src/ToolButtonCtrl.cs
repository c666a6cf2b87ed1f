/*
 * Implements a WPF button whose look comes from a template holding an image, a text block and a
 * border, and which can click itself again and again while the left mouse button is held. Image,
 * size, caption and repeat settings are dependency properties. Their change callbacks push values
 * into the template parts once OnApplyTemplate has found them, and OnApplyTemplate replays that
 * work for values set earlier. Caption text is resolved in UpdateTextValue from the Caption
 * property, then the user settings dictionary, then the control's own dictionary. A press starts a
 * delay timer whose first tick hands over to an interval timer, which clicks the button through
 * its automation peer until release.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    /// <summary>
    /// Named template parts are looked up in OnApplyTemplate with as-casts, so a missing or
    /// differently typed part leaves its field null and the code that uses it skips its work. The
    /// first use of the type runs the static constructor, which validates the license through the
    /// provider named here.
    /// </summary>
    [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
    [TemplatePart(Name = "PART_Text", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_Border", Type = typeof(Border))]
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]

    public class ToolButtonCtrl : System.Windows.Controls.Button, IControl
    {
        /// <summary>
        /// Template image; null until OnApplyTemplate finds PART_Image, so size changes made before
        /// then are not applied to it by their callbacks.
        /// </summary>
        private System.Windows.Controls.Image image = null;
        /// <summary>
        /// Template text block; while it is null, UpdateTextValue does nothing and CaptionsCount
        /// reports 0.
        /// </summary>
        private TextBlock caption = null;
        private System.Windows.Controls.Border frame = null;

        /// <summary>
        /// Interval timer, configured with RepeatInterval: started by the delay timer's tick, and
        /// each of its ticks clicks the button.
        /// </summary>
        private Timer repeatTimer1 = new Timer();
        /// <summary>
        /// Delay timer, configured with RepeatDelay: started on a left press when RepeatEnabled is
        /// set, it stops itself on its first tick and starts repeatTimer1.
        /// </summary>
        private Timer repeatTimer2 = new Timer();

        /// <summary>
        /// Created on the first read of ControlDesignerIcon and then shared by every instance.
        /// </summary>
        private static BitmapImage controlDesignerIcon;

        /// <summary>
        /// ImageDown, ImageOver and ImageDisabled fall back to ImageUp whenever they are null; see
        /// their Update methods.
        /// </summary>
        public static readonly DependencyProperty ImageUpProperty = DependencyProperty.Register("ImageUp", typeof(ImageSource), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, ImageUpPropertyChanged));
        public static readonly DependencyProperty ImageDownProperty = DependencyProperty.Register("ImageDown", typeof(ImageSource), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, ImageDownPropertyChanged));
        public static readonly DependencyProperty ImageOverProperty = DependencyProperty.Register("ImageOver", typeof(ImageSource), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, ImageOverPropertyChanged));
        public static readonly DependencyProperty ImageDisabledProperty = DependencyProperty.Register("ImageDisabled", typeof(ImageSource), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, ImageDisabledPropertyChanged));
        /// <summary>
        /// The default of 0 is only forwarded to the image when it was set explicitly; see
        /// OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(Double), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange, ImageWidthPropertyChanged));
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(Double), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange, ImageHeightPropertyChanged));

        /// <summary>
        /// A change to any of the three repeat properties reconfigures the timers; while all three
        /// keep their defaults, SetTimer is never called.
        /// </summary>
        public static readonly DependencyProperty RepeatEnabledProperty = DependencyProperty.Register("RepeatEnabled", typeof(Boolean), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange, RepeatEnabledPropertyChanged));
        public static readonly DependencyProperty RepeatDelayProperty = DependencyProperty.Register("RepeatDelay", typeof(Double), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(0.5, FrameworkPropertyMetadataOptions.AffectsArrange, RepeatDelayPropertyChanged));
        public static readonly DependencyProperty RepeatIntervalProperty = DependencyProperty.Register("RepeatInterval", typeof(Double), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(0.1, FrameworkPropertyMetadataOptions.AffectsArrange, RepeatIntervalPropertyChanged));

        /// <summary>
        /// A non-null Caption wins over both dictionaries in UpdateTextValue.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(String), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, CaptionPropertyChanged));
        public static readonly DependencyProperty CaptionDictionaryProperty = DependencyProperty.Register("CaptionDictionary", typeof(TextDictionary), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, CaptionDictionaryPropertyChanged));
        /// <summary>
        /// Setting a non-empty ID fills CaptionDictionary from the application dictionary and
        /// refreshes the text.
        /// </summary>
        public static readonly DependencyProperty CaptionDictionaryIDProperty = DependencyProperty.Register("CaptionDictionaryID", typeof(String), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, CaptionDictionaryIDPropertyChanged));

        /// <summary>
        /// Replacing the settings object reapplies its visibility and text. UpdateUserSettings and
        /// UpdateTextValue read it without a null check, so it has to stay non-null.
        /// </summary>
        public static readonly DependencyProperty UserSettingsProperty = DependencyProperty.Register("UserSettings", typeof(UserControlSettings), typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, UserSettingsPropertyChanged));

        public static BitmapImage ControlDesignerIcon
        {
            get
            {
                if (controlDesignerIcon == null)
                    controlDesignerIcon = new BitmapImage(new Uri(@"Images/Zalvavo/ControlGroupDesignerIconWhite.png", UriKind.RelativeOrAbsolute));
                return controlDesignerIcon;
            }
        }

        /// <summary>
        /// The designer flags below are plain stored values; this class reads only DesignerName, in
        /// DesignerToolTip.
        /// </summary>
        private string designerName;

        public string DesignerName
        {
            get
            {
                return designerName;
            }
            set
            {
                designerName = value;
            }
        }

        private bool designerVisible = false;

        public bool DesignerVisible
        {
            get
            {
                return designerVisible;
            }
            set
            {
                designerVisible = value;
            }
        }

        private bool designerShowChildren = true;

        public bool DesignerShowChildren
        {
            get
            {
                return designerShowChildren;
            }
            set
            {
                designerShowChildren = value;
            }
        }
        
        /// <summary>
        /// Fills the pattern returned by App.ConfigText with DesignerName as its first argument.
        /// </summary>
        public string DesignerToolTip
        {
            get
            {
                return string.Format(App.ConfigText("DESIGNER_CONTROL_TOOLTIP_PATTERN"), DesignerName);
            }
        }

        /// <summary>
        /// Every instance returns the same shared bitmap.
        /// </summary>
        public BitmapImage DesignerIcon
        {
            get
            {
                return ControlDesignerIcon;
            }
        }

        /// <summary>
        /// 1 once the template has supplied PART_Text, otherwise 0.
        /// </summary>
        public int CaptionsCount
        {
            get
            {
                return caption == null ? 0 : 1;
            }
        }

        private bool designerIsSelected = false;

        public bool DesignerIsSelected
        {
            get
            {
                return designerIsSelected;
            }
            set
            {
                designerIsSelected = value;
            }
        }

        private bool designerEditCaptions = true;

        public bool DesignerEditCaptions
        {
            get
            {
                return designerEditCaptions;
            }
            set
            {
                designerEditCaptions = value;
            }
        }

        public System.Windows.Media.ImageSource ImageUp
        {
            get { return (System.Windows.Media.ImageSource)GetValue(ImageUpProperty); }
            set { SetValue(ImageUpProperty, value); }
        }

        public System.Windows.Media.ImageSource ImageDown
        {
            get { return (System.Windows.Media.ImageSource)GetValue(ImageDownProperty); }
            set { SetValue(ImageDownProperty, value); }
        }

        public System.Windows.Media.ImageSource ImageOver
        {
            get { return (System.Windows.Media.ImageSource)GetValue(ImageOverProperty); }
            set { SetValue(ImageOverProperty, value); }
        }

        public System.Windows.Media.ImageSource ImageDisabled
        {
            get { return (System.Windows.Media.ImageSource)GetValue(ImageDisabledProperty); }
            set { SetValue(ImageDisabledProperty, value); }
        }

        public Double ImageWidth
        {
            get { return (Double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public Double ImageHeight
        {
            get { return (Double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public Boolean RepeatEnabled
        {
            get { return (Boolean)GetValue(RepeatEnabledProperty); }
            set { SetValue(RepeatEnabledProperty, value); }
        }

        public Double RepeatDelay
        {
            get { return (Double)GetValue(RepeatDelayProperty); }
            set { SetValue(RepeatDelayProperty, value); }
        }

        public Double RepeatInterval
        {
            get { return (Double)GetValue(RepeatIntervalProperty); }
            set { SetValue(RepeatIntervalProperty, value); }
        }

        public string Caption
        {
            get { return (String)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public TextDictionary CaptionDictionary
        {
            get { return (TextDictionary)GetValue(CaptionDictionaryProperty); }
            set { SetValue(CaptionDictionaryProperty, value); }
        }

        public string CaptionDictionaryID
        {
            get { return (String)GetValue(CaptionDictionaryIDProperty); }
            set { SetValue(CaptionDictionaryIDProperty, value); }
        }

        public UserControlSettings UserSettings
        {
            get { return (UserControlSettings)GetValue(UserSettingsProperty); }
            set { SetValue(UserSettingsProperty, value); }
        }

        public UIElement OwnerElement
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// LicenseManager.Validate throws a LicenseException when no valid license is granted;
        /// thrown from a static constructor it surfaces as a type initialization failure, so no
        /// instance can be created. The style-key override makes WPF look up the default style by
        /// this type rather than by Button.
        /// </summary>
        static ToolButtonCtrl()
        {
            // Validate license
            System.ComponentModel.LicenseManager.Validate(typeof(ToolButtonCtrl));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolButtonCtrl), new FrameworkPropertyMetadata(typeof(ToolButtonCtrl)));
        }

        public ToolButtonCtrl()
            : base()
        {
            // Not focusable, so clicking the button does not take keyboard focus.
            this.Focusable = false;
            this.Cursor = Cursors.Hand;

            // Both timers are wired before any property change or press can start them.
            repeatTimer2.Tick += new TimerTickDelegate(OnRepeatTimerTick2);
            repeatTimer1.Tick += new TimerTickDelegate(OnRepeatTimerTick1);

            designerName = null;
            designerVisible = false;
            designerShowChildren = true;
            designerIsSelected = false;
            designerEditCaptions = true;

            // Assigning these runs their change callbacks. UpdateTextValue does nothing yet
            // because caption is null, but UpdateUserSettings already copies the new settings'
            // Visibility to the control.
            CaptionDictionary = new TextDictionary();

            this.UserSettings = new UserControlSettings();
        }

        /// <summary>
        /// Re-resolves the caption, because the dictionaries' Value is read afresh on every call.
        /// </summary>
        public void UpdateLanguage()
        {
            UpdateTextValue();
        }

        public void UpdateSettings()
        {
            UpdateUserSettings();
        }

        /// <summary>
        /// Precedence is a non-null Caption, then UserSettings.CaptionDictionary.Value, then
        /// CaptionDictionary.Value. Example: with Caption null, the settings value null and the own
        /// dictionary giving "Save", the text becomes "Save"; with Caption "Open" it is "Open"
        /// whatever the dictionaries hold.
        /// </summary>
        public void UpdateTextValue()
        {
            if (caption!=null)
            {
                // Clearing first means that when every source is null the text ends up empty and
                // is collapsed below, instead of keeping an old value.
                caption.Text = "";

                if (Caption != null)
                {
                    //Override Control's value with value of Caption property if it is not equal to null
                    caption.Text = Caption;
                }
                else
                {
                    //Assign value of caption's dictionary to Control's caption using current language
                    string overrideValue = this.UserSettings.CaptionDictionary.Value;

                    //Override dictionary with Caption dictionary if there is no caption value in major dictionary
                    if (overrideValue == null)
                    {
                        if (CaptionDictionary != null)
                            caption.Text = CaptionDictionary.Value;
                    }
                    else
                        caption.Text = overrideValue;
                }
                // The block is collapsed when LorroTra.X.String.IsEmpty reports true for the text,
                // so an image-only button takes no layout space for its caption.
                caption.Visibility = LorroTra.X.String.IsEmpty(caption.Text) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Applies the settings object's visibility to the whole control, then re-resolves the
        /// text, since the settings dictionary may be a different one now.
        /// </summary>
        public void UpdateUserSettings()
        {
            this.Visibility = this.UserSettings.Visibility;
            UpdateTextValue();
        }

        #region Property changed callback

        /// <summary>
        /// Each callback casts d back to this class; they are registered only on this class's
        /// properties, so the cast has a ToolButtonCtrl to work on.
        /// </summary>
        private static void ImageUpPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateImageUp();
        }

        private static void ImageDownPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateImageDown();
        }

        private static void ImageOverPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateImageOver();
        }

        private static void ImageDisabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateImageDisabled();
        }

        private static void RepeatEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateRepeatEnabled();
        }

        private static void RepeatDelayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateRepeatDelay();
        }

        private static void RepeatIntervalPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateRepeatInterval();
        }

        private static void ImageHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).ResetImageHeight();
        }

        private static void ImageWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).ResetImageWidth();
        }

        private static void CaptionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateCaption();
        }

        private static void CaptionDictionaryPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateCaptionDictionary();
        }

        private static void CaptionDictionaryIDPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateCaptionDictionaryID();
        }

        private static void UserSettingsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ToolButtonCtrl).UpdateUserSettings();
        }

        #endregion
        #region Change property name

        /// <summary>
        /// Setting ImageDisabled here re-enters this callback, but the second pass sees a non-null
        /// value and stops. When ImageUp is also null the assignment changes nothing, so no
        /// callback fires.
        /// </summary>
        private void UpdateImageDisabled()
        {
            if (this.ImageDisabled == null)
                this.ImageDisabled = ImageUp;
        }

        private void UpdateImageOver()
        {
            if (this.ImageOver == null)
                this.ImageOver = ImageUp;
        }

        private void UpdateImageDown()
        {
            if (this.ImageDown == null)
                this.ImageDown = ImageUp;
        }

        /// <summary>
        /// ImageUp itself needs no handling; the fallbacks above read it only when their own value
        /// is null.
        /// </summary>
        private void UpdateImageUp()
        {
        }

        /// <summary>
        /// Passes the flag to both timers, each with its own period: RepeatDelay to repeatTimer2
        /// and RepeatInterval to repeatTimer1.
        /// </summary>
        private void UpdateRepeatEnabled()
        {
            repeatTimer2.SetTimer(this.RepeatEnabled, this.RepeatDelay);
            repeatTimer1.SetTimer(this.RepeatEnabled, this.RepeatInterval);
        }
        
        /// <summary>
        /// Only the delay timer depends on RepeatDelay, just as only the interval timer depends on
        /// RepeatInterval below.
        /// </summary>
        private void UpdateRepeatDelay()
        {
            repeatTimer2.SetTimer(this.RepeatEnabled, this.RepeatDelay);
        }

        private void UpdateRepeatInterval()
        {
            repeatTimer1.SetTimer(this.RepeatEnabled, this.RepeatInterval);
        }

        /// <summary>
        /// The height reaches the template image when the property changes or the template is
        /// applied. The default of 0 is never pushed, so the template's own size applies until a
        /// value is set.
        /// </summary>
        private void ResetImageHeight()
        {
            if (image != null)
                image.Height = ImageHeight;
        }

        /// <summary>
        /// Same as ResetImageHeight, for the width.
        /// </summary>
        private void ResetImageWidth()
        {
            if (image != null)
                image.Width = ImageWidth;
        }

        private void UpdateCaption()
        {
            UpdateTextValue();
        }

        private void UpdateCaptionDictionary()
        {
            UpdateTextValue();
        }

        private void UpdateCaptionDictionaryID()
        {
            // When LorroTra.X.String.IsEmpty reports the ID empty, nothing is loaded and the text
            // is not refreshed.
            if (LorroTra.X.String.IsEmpty(CaptionDictionaryID))
                return;

            if (CaptionDictionary != null)
            {
                // Copies the entry for this ID from the application dictionary once per listed
                // Lang value, ten calls in all, before the caption is resolved again.
                CaptionDictionary.AddTextFromAppDictionary(Lang.common, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.pl, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.en, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.ge, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.fr, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.it, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.es, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.ru, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.sk, CaptionDictionaryID);
                CaptionDictionary.AddTextFromAppDictionary(Lang.cs, CaptionDictionaryID);
            }

            UpdateTextValue();
        }

        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The parts are fetched first because every Update and Reset method below does nothing
            // on a null part.
            image = GetTemplateChild("PART_Image") as Image;
            frame = GetTemplateChild("PART_Border") as Border;
            caption = GetTemplateChild("PART_Text") as TextBlock;

            // The image fallbacks are replayed here because their change callbacks never fire for
            // the initial null defaults.
            UpdateImageDown();
            UpdateImageOver();
            UpdateImageUp();
            UpdateImageDisabled();

            // Sizes set before the template existed were dropped, because image was null then.
            // Only values that were actually set are pushed, so the default of 0 is not applied.
            if (DependencyPropertyHelper.GetValueSource(this, ImageWidthProperty).BaseValueSource != BaseValueSource.Default)
                ResetImageWidth();
            if (DependencyPropertyHelper.GetValueSource(this, ImageHeightProperty).BaseValueSource != BaseValueSource.Default)
                ResetImageHeight();

            // Caption text set before the template existed was skipped by UpdateTextValue, so it
            // is resolved now.
            UpdateTextValue();
        }

        /// <summary>
        /// Only the delay timer starts here, so no repeat click happens until it ticks; a short
        /// press gives just the normal Click from the base class.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (RepeatEnabled)
            {
                repeatTimer2.Start();
            }
        }

        /// <summary>
        /// Both timers are stopped because the release can come during the delay or while
        /// repeating.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            if (RepeatEnabled)
            {
                repeatTimer2.Stop();
                repeatTimer1.Stop();
            }
        }

        void OnRepeatTimerTick1(object sender, EventArgs e)
        {
            // Disabling the button in mid-hold ends the repeating, and the click below is not
            // attempted on a disabled element, where the peer's Invoke throws
            // ElementNotEnabledException.
            if (!IsEnabled)
            {
                repeatTimer2.Stop();
                repeatTimer1.Stop();
                return;
            }

            // The Invoke pattern of ButtonAutomationPeer makes the button click itself the way UI
            // Automation would, without synthesizing mouse input.
            var peer = new ButtonAutomationPeer(this);
            IInvokeProvider provider = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            provider.Invoke();
        }

        /// <summary>
        /// Runs once per press. It stops the delay timer so it cannot tick again and hands over to
        /// the interval timer, so the first repeat comes one RepeatDelay period after the press and
        /// later ones one RepeatInterval period apart.
        /// </summary>
        void OnRepeatTimerTick2(object sender, EventArgs e)
        {
            repeatTimer2.Stop();
            repeatTimer1.Start();
        }
    }
}
