/*
 * Defines a Button whose look comes from a theme style looked up by its own type, with template
 * parts PART_Image and PART_Grid, four image slots, and a ToolTipID resolved through
 * App.ConfigText. Each property-changed callback is static and forwards to an instance handler.
 * OnApplyTemplate fetches the template parts and then runs all those handlers plus ApplyToolTip,
 * so values set before the template existed are applied at that point. The IControl members keep
 * designer state in plain fields and expose the shared designer icon, a formatted designer tooltip
 * and per-control UserSettings.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace LorroTra {
  // Image Button

  [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
  [TemplatePart(Name = "PART_Grid", Type = typeof(Grid))]
  public class ImageButtonCtrl : Button, IControl {

    //---------------------------------------------

    // Template Parts
    Image img;
    /// <summary>
    /// Both parts are set in OnApplyTemplate and stay null if the template lacks a part of that
    /// name or type.
    /// </summary>
    Grid grid;

    //---------------------------------------------

    static BitmapImage controlDesignerIcon;
    public static BitmapImage ControlDesignerIcon {
      get {
        // Loaded from the pack URI on first use and then shared by every instance, since the field
        // is static.
        if (controlDesignerIcon == null) controlDesignerIcon = new BitmapImage(new Uri("pack://application:,,,/LorroTra;component/Controls/Buttons/ImageButton.ico"));
        return controlDesignerIcon;
      }
    }

    //---------------------------------------------

    public static readonly DependencyProperty ImageUpProperty = DependencyProperty.Register("ImageUp", typeof(ImageSource), typeof(ImageButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, ImageSizeChanged, null));
    /// <summary>
    /// Each image property defaults to null, is flagged AffectsArrange so a new value triggers an
    /// arrange pass, and has its own static callback; ImageUp's callback is ImageSizeChanged.
    /// </summary>
    public static readonly DependencyProperty ImageDownProperty = DependencyProperty.Register("ImageDown", typeof(ImageSource), typeof(ImageButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, PropertyChanged, null));
    public static readonly DependencyProperty ImageOverProperty = DependencyProperty.Register("ImageOver", typeof(ImageSource), typeof(ImageButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, ImageOverChanged, null));
    public static readonly DependencyProperty ImageDiasbledProperty = DependencyProperty.Register("ImageDiasbled", typeof(ImageSource), typeof(ImageButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, ImageDisabledChanged, null));
    /// <summary>
    /// ToolTipID defaults to the empty string, and its callback TooltipChanged calls ApplyToolTip.
    /// </summary>
    public static readonly DependencyProperty ToolTipIDProperty = DependencyProperty.Register("ToolTipID", typeof(string), typeof(ImageButtonCtrl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange, TooltipChanged, null));

    //----------

    public ImageSource ImageUp {
      get { return (ImageSource)GetValue(ImageUpProperty); }
      set { SetValue(ImageUpProperty, value); }
    }

    public ImageSource ImageDown {
      get { return (ImageSource)GetValue(ImageDownProperty); }
      set { SetValue(ImageDownProperty, value); }
    }

    public ImageSource ImageOver {
      get { return (ImageSource)GetValue(ImageOverProperty); }
      set { SetValue(ImageOverProperty, value); }
    }

    public ImageSource ImageDiasbled {
      get { return (ImageSource)GetValue(ImageDiasbledProperty); }
      set { SetValue(ImageDiasbledProperty, value); }
    }

    public string ToolTipID {
      get { return (string)GetValue(ToolTipIDProperty); }
      set { SetValue(ToolTipIDProperty, value); }
    }

    //---------------------------------------------

    #region IControl

    string designerName;
    public string DesignerName {
      get { return designerName; }
      set { designerName = value; }
    }

    bool designerVisible;
    public bool DesignerVisible {
      get { return designerVisible; }
      set { designerVisible = value; }
    }

    bool designerShowChildren;
    public bool DesignerShowChildren {
      get { return designerShowChildren; }
      set { designerShowChildren = value; }
    }

    public string DesignerToolTip {
      get {
        // DesignerName fills the {0} slot of the localized format text; a null name is formatted
        // as empty.
        return String.Format(App.ConfigText("Evletia.IMAGEBUTTON.ControlDesignerToolTip"), DesignerName);
      }
    }

    public BitmapImage DesignerIcon {
      get { return ControlDesignerIcon; }
    }

    public int CaptionsCount {
      get {
        // Always zero: the button exposes no captions to the designer.
        return 0;
      }
    }

    //----------

    UserControlSettings userSettings;
    public UserControlSettings UserSettings {
      get {
        // Created on first read, so UpdateSettings can use it without a null check.
        if (userSettings == null) userSettings = new UserControlSettings();
        return userSettings;
      }
      set { userSettings = value; }
    }

    bool designerIsSelected;
    public bool DesignerIsSelected {
      get { return designerIsSelected; }
      set { designerIsSelected = value; }
    }

    bool designerEditCaptions;
    public bool DesignerEditCaptions {
      get { return designerEditCaptions; }
      set { designerEditCaptions = value; }
    }

    public UIElement OwnerElement {
      get { return this; }
    }

    #endregion

    //---------------------------------------------

    static ImageButtonCtrl() {
      // Points the default style key at this type, so WPF applies the style defined for
      // ImageButtonCtrl rather than the Button style.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButtonCtrl), new FrameworkPropertyMetadata(typeof(ImageButtonCtrl)));
    }

    //---------------------------------------------

    [MethodImpl(MethodImplOptions.NoInlining)] void OnImageUpChanged() {
      ApplyImage();
    } // up
    [MethodImpl(MethodImplOptions.NoInlining)] void OnImageDownChanged() {
      ApplyImage();
    } // down
    [MethodImpl(MethodImplOptions.NoInlining)] void OnImageOverChanged() {
      ApplyImage();
    } // over
    [MethodImpl(MethodImplOptions.NoInlining)] void OnImageDisabledChanged() {
      ApplyImage();
    } // disabled

    //----------

    #region IControl members

    [MethodImpl(MethodImplOptions.NoInlining)] public void UpdateLanguage() {
    }
    [MethodImpl(MethodImplOptions.NoInlining)] public void UpdateSettings() {
      // Only the visibility from UserSettings is applied here.
      Visibility = UserSettings.Visibility;
    }
    #endregion

    //----------

    [MethodImpl(MethodImplOptions.NoInlining)] void ApplyImage() {
    } // ApplyImage

    [MethodImpl(MethodImplOptions.NoInlining)] void ApplyToolTip() {
      if (!X.String.IsEmpty(ToolTipID)) {
        // When X.String.IsEmpty reports true for ToolTipID, ToolTip is left as it was, so changing
        // the ID to empty does not clear a tooltip set earlier.
        ToolTip = App.ConfigText(ToolTipID);
      }
    } // ApplyToolTip

    /// <summary>
    /// Each static callback receives the owner as a DependencyObject and casts it back to
    /// ImageButtonCtrl to reach its instance handler.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] static void ImageSizeChanged(DependencyObject a, DependencyPropertyChangedEventArgs b) {
      ((ImageButtonCtrl)a).OnImageUpChanged();
    }
    [MethodImpl(MethodImplOptions.NoInlining)] static void PropertyChanged(DependencyObject a, DependencyPropertyChangedEventArgs b) {
      ((ImageButtonCtrl)a).OnImageDownChanged();
    }
    [MethodImpl(MethodImplOptions.NoInlining)] static void ImageOverChanged(DependencyObject a, DependencyPropertyChangedEventArgs b) {
      ((ImageButtonCtrl)a).OnImageOverChanged();
    }
    [MethodImpl(MethodImplOptions.NoInlining)] static void ImageDisabledChanged(DependencyObject a, DependencyPropertyChangedEventArgs b) {
      ((ImageButtonCtrl)a).OnImageDisabledChanged();
    }
    [MethodImpl(MethodImplOptions.NoInlining)] static void TooltipChanged(DependencyObject a, DependencyPropertyChangedEventArgs b) {
      ((ImageButtonCtrl)a).ApplyToolTip();
    }
    [MethodImpl(MethodImplOptions.NoInlining)] public override void OnApplyTemplate() {
      base.OnApplyTemplate();
      // Made non-focusable every time the template is applied, overriding any earlier Focusable
      // value.
      Focusable = false;
      img = GetTemplateChild("PART_Image") as Image;
      grid = GetTemplateChild("PART_Grid") as Grid;
      // Re-runs all change handlers now that the template parts are known, so property values set
      // before the template was applied take effect.
      OnImageUpChanged();
      OnImageDownChanged();
      OnImageOverChanged();
      OnImageDisabledChanged();
      ApplyToolTip();
    } // OnApplyTemplate
    /// <summary>
    /// Designer flags start with visibility and selection off, and with child display and caption
    /// editing on.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public ImageButtonCtrl() {
      img = null;
      grid = null;
      designerName = null;
      designerVisible = false;
      designerShowChildren = true;
      userSettings = null;
      designerIsSelected = false;
      designerEditCaptions = true;
    } // constructor
  } // ImageButtonCtrl
}
