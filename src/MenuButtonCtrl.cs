/*
 * Implements a WPF menu button whose look is driven by a UserControlSettings object, with caption
 * texts that can come from an explicit string, a per-user dictionary or the control's own
 * dictionary. Property changes, mouse enter and leave, presses and enable changes all end in
 * UpdateUserSettings. That method reapplies position, size, style, border, captions, opacity and
 * the icon or animated GIF. OnApplyTemplate must run before any visual part can be updated,
 * because the template children are looked up there and stay null until then. Designer members
 * include a name label that OnRender paints above the control in designer mode.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.ComponentModel;
using System.IO;

namespace LorroTra
{
  /// <summary>
  /// Each template part is looked up with a safe cast in OnApplyTemplate, and every update step
  /// skips a part that is missing. The static constructor validates the license declared here.
  /// </summary>
  [TemplatePart(Name = "PART_Text2", Type = typeof(TextBlock))]
  [LicenseProvider(typeof(Protection.LicenseProvider))]
  [TemplatePart(Name = "PART_Border", Type = typeof(Border))]
  [TemplatePart(Name = "PART_Text1", Type = typeof(TextBlock))]
  [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
  public class MenuButtonCtrl : Button, IControl
  {
    /// <summary>
    /// Icon host taken from PART_Image. It is null before the template is applied or when the
    /// template lacks the part, and then icon and GIF loading are skipped.
    /// </summary>
    Image image_ctrl = null;
    /// <summary>
    /// Main caption block from PART_Text1, filled from Caption or, failing that, from the
    /// dictionaries.
    /// </summary>
    TextBlock text_1 = null;
    /// <summary>
    /// Secondary caption block from PART_Text2, fed by SubCaption and its dictionaries.
    /// </summary>
    TextBlock text_2 = null;
    /// <summary>
    /// Background border from PART_Border, restyled for each state by UpdateBorder.
    /// </summary>
    Border border = null;

    /// <summary>
    /// Hover flag set by the MouseEnter and MouseLeave handlers. UpdateBorder and UpdateCaption
    /// read it to pick the Over settings.
    /// </summary>
    bool mouse_is_over = false;
    /// <summary>
    /// Decoded animated GIF currently in use. It is cleared on each UpdateUserSettings and in
    /// DisposeButton.
    /// </summary>
    System.Windows.Media.Imaging.BitmapImage image = null;
    /// <summary>
    /// Memory stream holding the re-encoded GIF bytes behind image. It is disposed at the start of
    /// the next UpdateUserSettings or in DisposeButton, so at most one is held at a time.
    /// </summary>
    System.IO.Stream stream = null;


    #region static BitmapImage ControlDesignerIcon - odczytuje ikonę projektanta

    /// <summary>
    /// Shared by every instance and created on the first read of ControlDesignerIcon.
    /// </summary>
    private static System.Windows.Media.Imaging.BitmapImage control_designer_icon = null;

    public static BitmapImage ControlDesignerIcon
    {
      get
      {
        // Loaded from the image resource inside this assembly through a relative pack URI, then
        // reused on later reads.
        if (control_designer_icon == null)
          control_designer_icon = new System.Windows.Media.Imaging.BitmapImage(new Uri("/LorroTra;component/resources/images/controls/MenuButtonCtrl.png", UriKind.Relative));

        return control_designer_icon;
      }
    }

    #endregion

    #region MenuButtonCtrl() - konstruktor

    public MenuButtonCtrl() : base()
    {
      Initialize();
    }

    #endregion
    #region static MenuButtonCtrl() - konstruktor statyczny

    static MenuButtonCtrl()
    {
      // LicenseManager.Validate throws when no valid license is granted, which fails type
      // initialization, so no button can then be created.
      LicenseManager.Validate(typeof(MenuButtonCtrl));

      // Points the default style lookup at this type, so the theme style and template for
      // MenuButtonCtrl are used instead of the plain Button ones.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(MenuButtonCtrl), new FrameworkPropertyMetadata(typeof(MenuButtonCtrl)));
    }

    #endregion

    #region Properties ...

    #region DesignerName (string) - właściwość Control - nazwa kontrolki w projektancie

    /// <summary>
    /// Read by DesignerToolTip and by OnRender, which paints it as a label in designer mode.
    /// </summary>
    private string designer_name = null;

    public string DesignerName
    {
      get { return designer_name; }
      set { designer_name = value; }
    }

    #endregion
    #region DesignerVisible (bool) - właściwość Control - czy kontrolka jest widoczna w projektancie ?

    /// <summary>
    /// Plain stored flag with no change notification; nothing in this class reads it.
    /// </summary>
    private bool designer_visible = false;

    public bool DesignerVisible
    {
      get { return designer_visible; }
      set { designer_visible = value; }
    }

    #endregion
    #region DesignerShowChildren (bool) - właściwość Control - czy zawartość kontrolki jest wyświetlana w projektancie ?

    /// <summary>
    /// Plain stored flag, true by default; nothing in this class reads it.
    /// </summary>
    private bool designer_show_children = true;

    public bool DesignerShowChildren
    {
      get { return designer_show_children; }
      set { designer_show_children = value; }
    }

    #endregion

    #region DesignerToolTip (string) - właściwość Control - opis kontrolki w projektancie i w drzewku

    public string DesignerToolTip
    {
      get
      {
        // Inserts the designer name into the configured Control.tooltip format string, so a format
        // such as "Button: {0}" with name Start yields "Button: Start".
        return string.Format(App.ConfigText("Control.tooltip"), this.DesignerName);
      }
    }

    #endregion
    #region DesignerIcon (BitmapImage) - właściwość Control - ikona kontrolki w projektancie i w drzewku

    public BitmapImage DesignerIcon
    {
      get { return ControlDesignerIcon; }
    }

    #endregion

    #region CaptionsCount (int) - właściwość Control - ilość tekstów kontrolki, wykorzystywana w edytorze caption language

    public int CaptionsCount
    {
      // Always two, because the control holds a main caption and a sub caption.
      get { return 2; }
    }

    #endregion

    #region UserSettings (UserControlSettings) - właściwość Control - ustawienia kontrolki

    /// <summary>
    /// The UserControlSettings given as the default here is one object held by the metadata;
    /// Initialize replaces it with a new one for each button. Any change runs
    /// OnUserSettingsChanged, which reapplies the whole appearance.
    /// </summary>
    public static readonly DependencyProperty UserSettingsProperty = DependencyProperty.Register(
    "UserSettings",  //właściwość
    typeof(UserControlSettings),  // typ właściwości
    typeof(MenuButtonCtrl),   // typ rozszerzanego obiektu
    new FrameworkPropertyMetadata(
    new UserControlSettings(),   //wartosc domyslna
    FrameworkPropertyMetadataOptions.AffectsArrange,
    new PropertyChangedCallback(OnUserSettingsChanged)));

    public UserControlSettings UserSettings
    {
      get { return (UserControlSettings)GetValue(UserSettingsProperty); }
      set { SetValue(UserSettingsProperty, value); }
    }

    #endregion

    #region DesignerIsSelected (bool) - właściwość Control - czy kontrolka jest aktualnie wybrana

    /// <summary>
    /// Stored only; nothing in this class reads it.
    /// </summary>
    private bool designer_is_selected = false;

    /// <summary>
    /// Opisuje stan, czy kontrolka jest aktualnie wybrana (pokazuje, że można podpowiedzieć elementy rozszerzające obiekt).
    /// </summary>
    public bool DesignerIsSelected
    {
      get { return designer_is_selected; }
      set { designer_is_selected = value; }
    }

    #endregion

    #region DesignerEditCaptions (bool) - właściwość Control - czy można edytować teksty kontrolki ?

    /// <summary>
    /// Stored only, true by default; nothing in this class reads it.
    /// </summary>
    private bool designer_edit_captions = true;

    /// <summary>
    /// Opisuje czy można edytować teksty kontrolki.
    /// </summary>
    public bool DesignerEditCaptions
    {
      get { return designer_edit_captions; }
      set { designer_edit_captions = value; }
    }
    #endregion


    #region Caption (string) - właściwość Button - tytuł

    /// <summary>
    /// Explicit caption text. When it is non-null, SetCaption uses it and ignores both
    /// dictionaries.
    /// </summary>
    public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
    "Caption",  //właściwość
    typeof(string),  // typ właściwości
    typeof(MenuButtonCtrl),   // typ rozszerzanego obiektu
    new FrameworkPropertyMetadata(
    null,   //wartosc domyslna
    FrameworkPropertyMetadataOptions.AffectsArrange,
    new PropertyChangedCallback(OnCaptionChanged)));

    public string Caption
    {
      get { return (string)GetValue(CaptionProperty); }
      set { SetValue(CaptionProperty, value); }
    }

    #endregion
    #region CaptionDictionary (TextDictionary) - właściwość Button - słownik tytułu

    /// <summary>
    /// Caption translations held by the control. UpdateCaptionLanguages fills it, and SetCaption
    /// uses it only when Caption and the user dictionary give no text.
    /// </summary>
    public static readonly DependencyProperty CaptionDictionaryProperty = DependencyProperty.Register(
    "CaptionDictionary",  //właściwość
    typeof(TextDictionary),  // typ właściwości
    typeof(MenuButtonCtrl),   // typ rozszerzanego obiektu
     new FrameworkPropertyMetadata(
    null,   //wartosc domyslna
    FrameworkPropertyMetadataOptions.AffectsArrange,
    new PropertyChangedCallback(OnCaptionDictionaryChanged)));

    public TextDictionary CaptionDictionary
    {
      get { return (TextDictionary)GetValue(CaptionDictionaryProperty); }
      set { SetValue(CaptionDictionaryProperty, value); }
    }

    #endregion
    #region CaptionDictionaryID (string) - właściwość Button - identyfikator w słowniku aplikacji z tekstem tytułu

    /// <summary>
    /// Key into the application dictionary. Unlike the other caption properties, changing it loads
    /// translations before the display is refreshed.
    /// </summary>
    public static readonly DependencyProperty CaptionDictionaryIDProperty = DependencyProperty.Register(
    "CaptionDictionaryID",  //właściwość
    typeof(string),  // typ właściwości
    typeof(MenuButtonCtrl),   // typ rozszerzanego obiektu
     new FrameworkPropertyMetadata(
    null,   //wartosc domyslna
    FrameworkPropertyMetadataOptions.AffectsArrange,
    new PropertyChangedCallback(OnCaptionDictionaryIDChanged)));

    public string CaptionDictionaryID
    {
      get { return (string)GetValue(CaptionDictionaryIDProperty); }
      set { SetValue(CaptionDictionaryIDProperty, value); }
    }

    #endregion

    #region SubCaption (string) - właściwość Button - tytuł dodatkowy

    /// <summary>
    /// Explicit sub caption. When it is non-null it overrides both sub caption dictionaries.
    /// </summary>
    public static readonly DependencyProperty SubCaptionProperty = DependencyProperty.Register(
    "SubCaption",  //właściwość
    typeof(string),  // typ właściwości
    typeof(MenuButtonCtrl),   // typ rozszerzanego obiektu
     new FrameworkPropertyMetadata(
    null,   //wartosc domyslna
    FrameworkPropertyMetadataOptions.AffectsArrange,
    new PropertyChangedCallback(OnSubCaptionChanged)));

    public string SubCaption
    {
      get { return (string)GetValue(SubCaptionProperty); }
      set { SetValue(SubCaptionProperty, value); }
    }

    #endregion
    #region SubCaptionDictionary (TextDictionary) - właściwość Button - słownik tytułu dodatkowego

    /// <summary>
    /// Sub caption translations, filled by UpdateSubCaptionLanguages and used as the last fallback.
    /// </summary>
    public static readonly DependencyProperty SubCaptionDictionaryProperty = DependencyProperty.Register(
    "SubCaptionDictionary",  //właściwość
    typeof(TextDictionary),  // typ właściwości
    typeof(MenuButtonCtrl),   // typ rozszerzanego obiektu
     new FrameworkPropertyMetadata(
    null,   //wartosc domyslna
    FrameworkPropertyMetadataOptions.AffectsArrange,
    new PropertyChangedCallback(OnSubCaptionDictionaryChanged)));

    public TextDictionary SubCaptionDictionary
    {
      get { return (TextDictionary)GetValue(SubCaptionDictionaryProperty); }
      set { SetValue(SubCaptionDictionaryProperty, value); }
    }

    #endregion
    #region SubCaptionDictionaryID (string) - właściwość Button - identyfikator w słowniku aplikacji z tekstem tytułu dodatkowego

    /// <summary>
    /// Application dictionary key for the sub caption. Changing it loads translations through
    /// UpdateSubCaptionLanguages.
    /// </summary>
    public static readonly DependencyProperty SubCaptionDictionaryIDProperty = DependencyProperty.Register(
    "SubCaptionDictionaryID",  //właściwość
    typeof(string),  // typ właściwości
    typeof(MenuButtonCtrl),   // typ rozszerzanego obiektu
     new FrameworkPropertyMetadata(
    null,   //wartosc domyslna
    FrameworkPropertyMetadataOptions.AffectsArrange,
    new PropertyChangedCallback(OnSubCaptionDictionaryIDChanged)));

    public string SubCaptionDictionaryID
    {
      get { return (string)GetValue(SubCaptionDictionaryIDProperty); }
      set { SetValue(SubCaptionDictionaryIDProperty, value); }
    }

    #endregion

    #region IsDesignerMode (bool) - właściwość Control - określa, czy kontrolka jest w trakcie projektowania

    /// <summary>
    /// Wartość true oznacza, że kontrolka jest co trakcie projektowania.
    /// Wartość false oznacza, że kontrolka jest w "normalnym" trybie działania (nie w trybie projektowania).
    /// </summary>
    public static readonly DependencyProperty IsDesignerModeProperty = DependencyProperty.Register(
      "IsDesignerMode",  //właściwość
      typeof(bool),  // typ właściwości
      typeof(MenuButtonCtrl),   // typ rozszerzanego obiektu
      new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnIsDesignerModeChanged)));


    /// <summary>
    /// When true and DesignerName is not empty, OnRender paints the name label. Its change callback
    /// does nothing.
    /// </summary>
    public bool IsDesignerMode
    {
      get { return (bool)GetValue(IsDesignerModeProperty); }
      set { SetValue(IsDesignerModeProperty, value); }
    }

    #endregion
    #region OwnerElement (UIElement) - właściwość Control - element obiektowy, na którym jest zmapowana kontrolka

    public UIElement OwnerElement
    {
      // Always the button itself.
      get { return this; }
    }

    #endregion

    #endregion


    #region Methods ...

    #region UpdateLanguage() - aktualizuje wszystkie języki w kontrolce

    /// <summary>
    /// Uaktualnia wszystkie języki w kontrolce.
    /// </summary>
    public void UpdateLanguage()
    {
      //caption, sub caption
      this.UpdateSettings();
    }

    #endregion

    #region SetCaption (void) - ustawia tekst

    /// <summary>
    /// Picks the text for one caption block in a fixed order. First the explicit text, then the
    /// user dictionary value, then the control dictionary value. For example, with caption null, a
    /// user value of null and a control value of "Start", the block shows "Start". The block is
    /// collapsed when the result is empty.
    /// </summary>
    void SetCaption(TextBlock text_block, string default_text, TextDictionary default_dictionary, TextDictionary user_dictionary)
    {
      if (text_block == null)
        return;

      // Cleared first, so that when no source has text the block ends up empty instead of keeping
      // old text.
      text_block.Text = "";

      //ustawienie domyślnego tekstu
      if (default_text != null)
        text_block.Text = default_text;
      else
      {
        string text = null;

        //szukanie w słowniku użytkownika
        if (user_dictionary != null)
          text = user_dictionary.Value;

        // Only a null user value falls through to the control dictionary. An empty string is used
        // as is, which collapses the block.
        if (text == null)
        {
          //szukanie w słowniku w kontrolce
          if (default_dictionary != null)
            text_block.Text = default_dictionary.Value;
        }
        else
        {
          //wybranie z słownika użytkownika
          text_block.Text = text;
        }
      }

      //ustawienie widoczności tekstu
      text_block.Visibility = LorroTra.X.String.IsEmpty(text_block.Text) ? Visibility.Collapsed : Visibility.Visible;
    }

    #endregion

    #region UpdateSettings() - aktualizuje ustawienia z docelowych kontrolek

    /// <summary>
    /// Aktualizuje ustawienia z docelowych kontrolek.
    /// </summary>
    public void UpdateSettings()
    {
      // UpdateLanguage also lands here, so a language change re-reads the dictionaries through the
      // full settings refresh.
      this.UpdateUserSettings();
    }
    #endregion

    /// <summary>
    /// Changes to the settings object, captions and dictionaries all trigger a full
    /// UpdateUserSettings.
    /// </summary>
    private static void OnUserSettingsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      ((MenuButtonCtrl)sender).UpdateUserSettings();
    }

    #region Caption

    private static void OnCaptionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      ((MenuButtonCtrl)sender).UpdateUserSettings();
    }

    #endregion
    #region Caption dictionary

    private static void OnCaptionDictionaryChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      ((MenuButtonCtrl)sender).UpdateUserSettings();
    }

    #endregion
    #region Caption dictionary ID

    /// <summary>
    /// A new caption key loads translations first, then refreshes the display.
    /// </summary>
    private static void OnCaptionDictionaryIDChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      ((MenuButtonCtrl)sender).UpdateCaptionLanguages();
    }

    #endregion

    #region SubCaption

    private static void OnSubCaptionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      ((MenuButtonCtrl)sender).UpdateUserSettings();
    }

    #endregion
    #region SubCaption Dictionary

    private static void OnSubCaptionDictionaryChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      ((MenuButtonCtrl)sender).UpdateUserSettings();
    }

    #endregion
    #region SubCaption dictionary ID

    /// <summary>
    /// A new sub caption key loads translations first, then refreshes the display.
    /// </summary>
    private static void OnSubCaptionDictionaryIDChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      ((MenuButtonCtrl)sender).UpdateSubCaptionLanguages();
    }

    #endregion

    /// <summary>
    /// Copies the texts stored under CaptionDictionaryID in the application dictionary into
    /// CaptionDictionary, then refreshes the display.
    /// </summary>
    void UpdateCaptionLanguages()
    {
      // Without a key there is nothing to look up, and the display is not refreshed either.
      if (LorroTra.X.String.IsEmpty(this.CaptionDictionaryID))
        return;

      // When the dictionary is null the load is skipped, but the display is still refreshed below.
      if (this.CaptionDictionary != null)
      {
        // One call for the common entry and then one for each of the nine languages, all with the
        // same key.
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.common, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.pl, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.en, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.ge, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.fr, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.it, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.es, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.ru, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.sk, this.CaptionDictionaryID);
        this.CaptionDictionary.AddTextFromAppDictionary(Lang.cs, this.CaptionDictionaryID);
      }

      this.UpdateUserSettings();
    }

    /// <summary>
    /// Same steps as UpdateCaptionLanguages, applied to the sub caption key and dictionary.
    /// </summary>
    void UpdateSubCaptionLanguages()
    {
      if (LorroTra.X.String.IsEmpty(this.SubCaptionDictionaryID))
        return;

      if (this.SubCaptionDictionary != null)
      {
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.common, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.pl, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.en, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.ge, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.fr, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.it, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.es, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.ru, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.sk, this.SubCaptionDictionaryID);
        this.SubCaptionDictionary.AddTextFromAppDictionary(Lang.cs, this.SubCaptionDictionaryID);
      }

      this.UpdateUserSettings();
    }


    /// <summary>
    /// Reapplies the whole appearance from UserSettings. It sets visibility, canvas position and
    /// size, then takes one of two paths. The plain path uses the disabled style and scaled fonts.
    /// The styled path uses the enabled style, the border, the icon, the per-state captions and
    /// opacity. Last, it reloads the icon image or animated GIF.
    /// </summary>
    public void UpdateUserSettings()
    {
      this.Visibility = this.UserSettings.Visibility;

      // Position is applied as Canvas attached properties only when the button sits directly in a
      // CanvasCtrl; under any other parent, layout decides the position.
      if (this.Parent is CanvasCtrl)
      {
        this.SetValue(Canvas.LeftProperty, this.UserSettings.Location.X);
        this.SetValue(Canvas.TopProperty, this.UserSettings.Location.Y);
      }

      // Size comes from the settings. MinWidth and MinHeight set in Initialize still bound it from
      // below.
      this.Width = this.UserSettings.MenuButton.Size.Width;
      this.Height = this.UserSettings.MenuButton.Size.Height;

      // With menu button styling switched off, the plain path runs. Captions come straight from
      // SetCaption with no per-state fonts, opacity is forced to 1, and UpdateFonts sizes the text
      // from the height.
      if (!this.UserSettings.MenuButton.Enabled)
      {
        this.Style = (Style)this.FindResource("disabled");

        SetCaption(text_1, this.Caption, this.CaptionDictionary, this.UserSettings.CaptionDictionary);
        SetCaption(text_2, this.SubCaption, this.SubCaptionDictionary, this.UserSettings.SubCaptionDictionary);

        this.Opacity = 1.0;

        UpdateFonts();
      }
      else
      {
        // The styled path: the border and captions follow the current state (disabled, pressed,
        // hover or default).
        this.Style = (Style)this.FindResource("enabled");

        UpdateBorder();

        // Icon settings are copied onto the image part only once the template has provided it.
        if (image_ctrl != null)
          this.UserSettings.MenuButton.Icon.UpdateImageControl(image_ctrl);

        //image ...
        UpdateCaption(text_1, this.UserSettings.MenuButton.Caption, this.Caption, this.CaptionDictionary, this.UserSettings.CaptionDictionary);
        UpdateCaption(text_2, this.UserSettings.MenuButton.SubCaption, this.SubCaption, this.SubCaptionDictionary, this.UserSettings.SubCaptionDictionary);

        // Per-settings opacity is used only on this path; the plain path always uses full opacity.
        this.Opacity = this.UserSettings.MenuButton.Opacity;
      }

      //free memory ...
      this.image = null;

      // Releases the previous GIF stream before a new one may be created, so repeated updates
      // never stack streams.
      if (this.stream != null)
      {
        this.stream.Dispose();
        this.stream = null;
      }

      // The image is reloaded only while the image part is visible; a collapsed or hidden image
      // keeps the source it already had.
      if (image_ctrl != null && image_ctrl.Visibility == Visibility.Visible)
      {
        if (this.UserSettings.IsAnimatedGif)
        {
          try
          {
            // The file is read with System.Drawing, re-encoded as GIF into memory, and decoded
            // from there into a WPF bitmap.
            this.stream = new MemoryStream();

            //load image
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(App.GetAbsoluteFilePath(this.UserSettings.Image.Value));
            //save image
            bitmap.Save(this.stream, System.Drawing.Imaging.ImageFormat.Gif);
            // Rewinds the stream, because Save leaves the position at the end and the decoder must
            // read from the first byte.
            this.stream.Position = 0;
            //dispose bitmap
            bitmap.Dispose();

            this.image = new BitmapImage();
            // OnLoad makes the decoder read all the image data during EndInit, instead of reading
            // from the stream later.
            this.image.CacheOption = BitmapCacheOption.OnLoad;

            this.image.BeginInit();
            this.image.StreamSource = this.stream;
            this.image.EndInit();

            // WpfAnimatedGif plays the frames on the image part and loops without end.
            WpfAnimatedGif.ImageBehavior.SetAnimatedSource(image_ctrl, this.image);
            WpfAnimatedGif.ImageBehavior.SetRepeatBehavior(image_ctrl, System.Windows.Media.Animation.RepeatBehavior.Forever);
          }
          catch (Exception e)
          {
            // A missing or unreadable file is reported, and the update finishes without the
            // animation.
            App.ReportException(e);
          }
        }
        else
        {
          // Without animation the image part simply shows the BitmapImage held by the settings.
          image_ctrl.Source = this.UserSettings.BitmapImage;
        }
      }
    }

    /// <summary>
    /// Restyles the border part from the settings for the current state. The state checks go in
    /// this order: disabled first, then hover with a press, hover alone, and otherwise default.
    /// </summary>
    void UpdateBorder()
    {
      // Border styling exists only on the styled path, and it needs the template border.
      if (!this.UserSettings.MenuButton.Enabled)
        return;

      if (border == null)
        return;

      CornerRadius corner_radius = new CornerRadius();

      Brush brush_background = null;
      Brush brush_foreground = null;

      double stroke_width = 0;
      var drop_shadow = new System.Windows.Media.Effects.DropShadowEffect();

      DropShadowSettings drop_shadow_settings = null;

      var enabled = false;
      var margin = new Thickness(0);

      if (this.IsEnabled)
      {
        // Pressed styling applies only while the pointer is also over the button; a press with the
        // pointer outside uses the Default settings.
        if (mouse_is_over)
        {
          if (this.IsPressed)
          {
            enabled = this.UserSettings.MenuButton.Border.Pressed.Enabled;

            if (enabled)
            {
              corner_radius = this.UserSettings.MenuButton.Border.Pressed.CornerRadius;
              stroke_width = this.UserSettings.MenuButton.Border.Pressed.StrokeWidth;
              drop_shadow_settings = this.UserSettings.MenuButton.Border.Pressed.DropShadow;

              brush_background = this.UserSettings.MenuButton.Border.Pressed.Background.GetBrush();
              brush_foreground = this.UserSettings.MenuButton.Border.Pressed.StrokeBrush.GetBrush();

              margin = this.UserSettings.MenuButton.Border.Pressed.Margins;
            }
          }
          else
          {
            enabled = this.UserSettings.MenuButton.Border.Over.Enabled;

            if (enabled)
            {
              corner_radius = this.UserSettings.MenuButton.Border.Over.CornerRadius;
              stroke_width = this.UserSettings.MenuButton.Border.Over.StrokeWidth;
              drop_shadow_settings = this.UserSettings.MenuButton.Border.Over.DropShadow;

              brush_background = this.UserSettings.MenuButton.Border.Over.Background.GetBrush();
              brush_foreground = this.UserSettings.MenuButton.Border.Over.StrokeBrush.GetBrush();

              margin = this.UserSettings.MenuButton.Border.Over.Margins;
            }
          }
        }
        else
        {
          enabled = this.UserSettings.MenuButton.Border.Default.Enabled;

          if (enabled)
          {
            corner_radius = this.UserSettings.MenuButton.Border.Default.CornerRadius;
            brush_background = this.UserSettings.MenuButton.Border.Default.Background.GetBrush();
            brush_foreground = this.UserSettings.MenuButton.Border.Default.StrokeBrush.GetBrush();

            stroke_width = this.UserSettings.MenuButton.Border.Default.StrokeWidth;
            drop_shadow_settings = this.UserSettings.MenuButton.Border.Default.DropShadow;

            margin = this.UserSettings.MenuButton.Border.Default.Margins;
          }
        }
      }
      else
      {
        enabled = this.UserSettings.MenuButton.Border.Disabled.Enabled;

        if (enabled)
        {
          corner_radius = this.UserSettings.MenuButton.Border.Disabled.CornerRadius;
          brush_background = this.UserSettings.MenuButton.Border.Disabled.Background.GetBrush();
          brush_foreground = this.UserSettings.MenuButton.Border.Disabled.StrokeBrush.GetBrush();
          stroke_width = this.UserSettings.MenuButton.Border.Disabled.StrokeWidth;
          drop_shadow_settings = this.UserSettings.MenuButton.Border.Disabled.DropShadow;
          margin = this.UserSettings.MenuButton.Border.Disabled.Margins;
        }
      }

      // When the chosen state has its border switched off, the border keeps the look from the last
      // update.
      if (!enabled)
        return;

      try
      {
        // If the current background is a VisualBrush showing a MediaElement, that media is stopped
        // before the brush is replaced. Failures here are reported and do not stop the restyle.
        if (this.border.Background != null)
        {
          if (this.border.Background is VisualBrush && (this.border.Background as VisualBrush).Visual != null)
          {
            System.Windows.Media.Visual visual = (this.border.Background as VisualBrush).Visual;

            if (visual is MediaElement)
            {
              (visual as MediaElement).Stop();
            }
          }
        }
      }
      catch (Exception e)
      {
        App.ReportException(e);
      }

      this.border.CornerRadius = corner_radius;
      this.border.Background = brush_background;
      this.border.BorderBrush = brush_foreground;
      this.border.Margin = margin;

      // Negative widths are clamped, so -3 gives a border thickness of 0.
      if (stroke_width < 0)
        stroke_width = 0;

      this.border.BorderThickness = new Thickness(stroke_width);

      // A new shadow effect is built on each call. A missing or disabled shadow clears any earlier
      // effect.
      if (drop_shadow_settings != null && drop_shadow_settings.Enabled)
      {
        DropShadowEffectExtensions.Set(drop_shadow, drop_shadow_settings);
        this.border.Effect = drop_shadow;
      }
      else
      {
        this.border.Effect = null;
      }
    }

    /// <summary>
    /// Shows or hides one caption block according to its settings, fills the text through
    /// SetCaption, then applies the font, alignment, margin, colour, trimming and shadow for the
    /// current state.
    /// </summary>
    public void UpdateCaption(TextBlock text_block, MenuButtonCaptionSettings settings, string caption, TextDictionary caption_dictionary, TextDictionary user_caption_dictionary)
    {
      if (text_block == null || settings == null)
        return;

      // The visibility is set here, but SetCaption below can still collapse a block whose text
      // ends up empty.
      text_block.Visibility = settings.Enabled ? Visibility.Visible : Visibility.Collapsed;

      if (!settings.Enabled)
        return;

      SetCaption(text_block, caption, caption_dictionary, user_caption_dictionary);

      TextBlockSettings text_settings = null;

      // State order for text: disabled, then pressed, then hover, then default. Here a press
      // counts even when the pointer is not over the button.
      if (this.IsEnabled)
      {
        if (this.IsPressed)
          text_settings = settings.Pressed;
        else
          if (mouse_is_over)
            text_settings = settings.Over;
          else
            text_settings = settings.Default;
      }
      else
      {
        text_settings = settings.Disabled;
      }

      // A missing state, or a foreground of type None, keeps the font, colour and effect from the
      // last update; only the text changes.
      if (text_settings == null || text_settings.Foreground.BackgroundType == ControlBackgroundType.None)
        return;

      text_block.FontFamily = new System.Windows.Media.FontFamily(text_settings.Font.Family);
      text_block.FontSize = text_settings.Font.Size;
      text_block.FontStretch = text_settings.Font.WPF_FontStretch;
      text_block.FontStyle = text_settings.Font.WPF_FontStyle;
      text_block.FontWeight = text_settings.Font.WPF_FontWeight;

      text_block.VerticalAlignment = text_settings.Alignment.Vertical;
      text_block.HorizontalAlignment = text_settings.Alignment.Horizontal;

      text_block.Margin = text_settings.Margin;
      text_block.Foreground = text_settings.Foreground.GetBrush();

      text_block.TextTrimming = text_settings.Trimming;

      // Each call builds a fresh shadow effect. When the shadow is disabled, any earlier effect is
      // cleared.
      if (text_settings.DropShadow.Enabled)
      {
        var dsw = new System.Windows.Media.Effects.DropShadowEffect();

        DropShadowEffectExtensions.Set(dsw, text_settings.DropShadow);

        text_block.Effect = dsw;
      }
      else
      {
        text_block.Effect = null;
      }
    }

    /// <summary>
    /// Empty: designer mode is read directly in OnRender.
    /// </summary>
    static void OnIsDesignerModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
    }
    
    #region DisposeButton() - resetuje kontrolkę, usuwa animowany obraz !

    /// <summary>
    /// Clears the GIF bitmap reference and closes its stream. It does not change the image part's
    /// source.
    /// </summary>
    public void DisposeButton()
    {
      if (this.image != null)
      {
        this.image = null;
      }

      if (this.stream != null)
      {
        this.stream.Dispose();
        this.stream = null;
      }
    } 

    #endregion

    /// <summary>
    /// Used only on the plain path, where font sizes follow the rendered height. A height of 40
    /// gives 10 for the main caption and 4 for the sub caption.
    /// </summary>
    void UpdateFonts()
    {
      if (!this.UserSettings.MenuButton.Enabled)
      {
        // Before layout ActualHeight is 0, so the check keeps the font sizes from being set to 0.
        if (this.text_1 != null && !double.IsNaN(this.ActualHeight) && this.ActualHeight > 0)
        {
          this.text_1.FontSize = (2.0 * this.ActualHeight) / 8.0;
        }

        if (this.text_2 != null && !double.IsNaN(this.ActualHeight) && this.ActualHeight > 0)
        {
          this.text_2.FontSize = this.ActualHeight / 10.0;
        }
      }
    }

    /// <summary>
    /// Refreshes the look after hover, press or enable changes, and only on the styled path; on the
    /// plain path these changes leave the look as it is. UpdateUserSettings runs UpdateBorder again
    /// as part of its own steps.
    /// </summary>
    void UpdateButtonState()
    {
      if (this.UserSettings.MenuButton.Enabled)
      {
        UpdateBorder();
        UpdateUserSettings();
      }
    }

    #endregion

    /// <summary>
    /// Caches the four template parts, each null if absent, then applies the settings now that the
    /// parts exist.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      image_ctrl = this.GetTemplateChild("PART_Image") as Image;

      border = this.GetTemplateChild("PART_Border") as Border;

      text_1 = this.GetTemplateChild("PART_Text1") as TextBlock;

      text_2 = this.GetTemplateChild("PART_Text2") as TextBlock;

      // Earlier calls had no template parts, so this is the first update that can fill captions,
      // border and image.
      this.UpdateUserSettings();
    }

    /// <summary>
    /// In designer mode, draws the designer name in a yellow box just above the control's top edge.
    /// With offset 2 and text 50 wide and 14 high, the box spans x 0 to 54 and y -18 to 0, and the
    /// text starts at (4, -16).
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
      base.OnRender(drawingContext);

      if (this.IsDesignerMode && !LorroTra.X.String.IsEmpty(this.DesignerName))
      {
        int offset = 2;

        FormattedText text = new FormattedText(this.DesignerName, System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface("Tahoma"), 12, Brushes.Black);

        drawingContext.DrawRectangle(Brushes.LightGoldenrodYellow, new Pen(Brushes.Orange, 1), new Rect(0, -2 * offset - text.Height, text.Width + 4 * offset, text.Height + 2 * offset));
        drawingContext.DrawText(text, new Point(2 * offset, -text.Height - offset));
      }
    }

    protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnIsPressedChanged(e);

      // App.DoEvents runs before the state is reread and the look refreshed.
      App.DoEvents();

      UpdateButtonState();
    }

    /// <summary>
    /// The hover flag is kept here rather than read from IsMouseOver, and the look is refreshed at
    /// once.
    /// </summary>
    private void on_mouse_leave(object sender, MouseEventArgs e)
    {
      mouse_is_over = false;
      UpdateButtonState();
    }

    private void on_mouse_enter(object sender, MouseEventArgs e)
    {
      mouse_is_over = true;
      UpdateButtonState();
    }

    /// <summary>
    /// Rescales the plain-path fonts whenever the rendered size changes.
    /// </summary>
    private void on_size_changed(object sender, SizeChangedEventArgs e)
    {
      UpdateFonts();
    }

    private void on_is_visible_changed(object sender, DependencyPropertyChangedEventArgs e)
    {

    }


    /// <summary>
    /// Switches between the Disabled settings and the other states.
    /// </summary>
    private void on_is_enabled_changed(object sender, DependencyPropertyChangedEventArgs e)
    {
      UpdateButtonState();
    }


    /// <summary>
    /// Runs from the constructor. It gives the button its own dictionaries and settings, wires the
    /// state handlers, and sets the minimum size, hand cursor and focus behaviour.
    /// </summary>
    void Initialize()
    {
      // Each assignment fires its change callback, which runs UpdateUserSettings while the
      // template fields are still null. At this point only visibility, size, style and opacity are
      // applied.
      this.CaptionDictionary = new TextDictionary();
      this.SubCaptionDictionary = new TextDictionary();
      // Gives each button its own settings object instead of the single default registered in the
      // property metadata.
      this.UserSettings = new UserControlSettings();

      this.MouseEnter += on_mouse_enter;
      this.MouseLeave += on_mouse_leave;

      this.SizeChanged += on_size_changed;

      this.IsVisibleChanged += on_is_visible_changed;

      this.IsEnabledChanged += on_is_enabled_changed;

      // Lower bounds for the size set from UserSettings in UpdateUserSettings.
      this.MinWidth = C.UI.MenuButtonMinWidth;
      this.MinHeight = C.UI.MenuButtonMinHeight;

      this.Cursor = System.Windows.Input.Cursors.Hand;
      
      // Clicking does not move keyboard focus onto the button.
      this.Focusable = false;
    }
  }
}
