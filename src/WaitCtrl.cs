/*
 * Shows a wait indicator built from an optional image and caption, drawn through the default style
 * registered for this type. OnApplyTemplate looks up the PART_Image and PART_Text parts, and the
 * property change callbacks copy size and text into them; until a template is applied the parts
 * are null and the callbacks do nothing, so OnApplyTemplate replays them. The caption comes from
 * Caption when set, otherwise from a per-instance TextDictionary that setting CaptionDictionaryID
 * fills with text for several languages.
 */
namespace LorroTra {
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Win32;


/// <summary>
/// Kontrolka czekania
/// </summary>
[TemplatePart(Name="PART_Text", Type=typeof(TextBlock))]
[TemplatePart(Name="PART_Image", Type=typeof(Image))]
[LicenseProvider(typeof(Protection.LicenseProvider))]
public class WaitCtrl : Control {
   /// <summary>
   /// Template parts; null before OnApplyTemplate and whenever the template lacks a part or gives
   /// it another type.
   /// </summary>
   Image imageTP;
   TextBlock textTP;

   
   /// <summary>
   /// License validation runs first, so a failed check throws before any property is registered.
   /// </summary>
   static WaitCtrl() {
      LicenseManager.Validate(typeof(WaitCtrl));

      CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(WaitCtrl),
                                                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange,
                                                                                  new PropertyChangedCallback(CaptionChangedCallback)));

      CaptionDictionaryIDProperty = DependencyProperty.Register("CaptionDictionaryID", typeof(string), typeof(WaitCtrl),
                                                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange,
                                                                                  new PropertyChangedCallback(CaptionDictionaryIDChangedCallback)));

      // Registered with a null default; the constructor gives each instance its own dictionary,
      // since an object placed in the metadata default would be shared by every control.
      CaptionDictionaryProperty = DependencyProperty.Register("CaptionDictionary", typeof(TextDictionary), typeof(WaitCtrl),
                                                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange,
                                                                                  new PropertyChangedCallback(CaptionDictionaryChangedCallback)));

      ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(WaitCtrl), 
                                                     new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(ImageChangedCallback)));
   
      // Width and height default to 0 and are copied into the image part by their callbacks and by
      // OnApplyTemplate.
      ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(WaitCtrl),
                                                       new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange,
                                                                                     new PropertyChangedCallback(ImageWidthChangedCallback)));

      ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(double), typeof(WaitCtrl), 
                                                        new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange,
                                                                                      new PropertyChangedCallback(ImageHeightChangedCallback)));

      // Plain metadata with no change callback, so no code here copies the margin into the image
      // part.
      ImageMarginProperty = DependencyProperty.Register("ImageMargin", typeof(Thickness), typeof(WaitCtrl), new PropertyMetadata(new Thickness()));

      // Makes the control take its template from the style keyed by the WaitCtrl type.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(WaitCtrl), new FrameworkPropertyMetadata(typeof(WaitCtrl)));
   }


   public string Caption {
      get { return (string)GetValue(CaptionProperty); }
      set { SetValue(CaptionProperty, value); }
   }
   public string CaptionDictionaryID {
      get { return (string)GetValue(CaptionDictionaryIDProperty); }
      set { SetValue(CaptionDictionaryIDProperty, value); }
   }
   public TextDictionary CaptionDictionary {
      get { return (TextDictionary)GetValue(CaptionDictionaryProperty); }
      set { SetValue(CaptionDictionaryProperty, value); }
   }
   public ImageSource Image {
      get { return (ImageSource)GetValue(ImageProperty); }
      set { SetValue(ImageProperty, value); }
   }
   public double ImageWidth {
      get { return (double)GetValue(ImageWidthProperty); }
      set { SetValue(ImageWidthProperty, value); }
   }
   public double ImageHeight {
      get { return (double)GetValue(ImageHeightProperty); }
      set { SetValue(ImageHeightProperty, value); }
   }
   public Thickness ImageMargin {
      get { return (Thickness)GetValue(ImageMarginProperty); }
      set { SetValue(ImageMarginProperty, value); }
   }


   public static readonly DependencyProperty CaptionProperty;
   public static readonly DependencyProperty CaptionDictionaryIDProperty;
   public static readonly DependencyProperty CaptionDictionaryProperty;
   public static readonly DependencyProperty ImageProperty;
   public static readonly DependencyProperty ImageWidthProperty;
   public static readonly DependencyProperty ImageHeightProperty;
   public static readonly DependencyProperty ImageMarginProperty;
   

   public WaitCtrl() {
      imageTP = null;
      textTP  = null;

      // Runs before any template exists, so the text callback it triggers finds no text part and
      // does nothing.
      CaptionDictionary = new TextDictionary();
   }
   
   
   /// <summary>
   /// Resolves the caption into the text part: Caption wins whenever it is non-null, even when
   /// empty, otherwise CaptionDictionary.Value is used, and with neither the text stays empty. E.g.
   /// Caption = "" hides the text even if the dictionary holds a value.
   /// </summary>
   public void UpdateTextValue() {
      if (textTP!=null) {
         textTP.Text = "";
         if (Caption!=null)
            textTP.Text = Caption;
         else {
            if (CaptionDictionary != null)
               textTP.Text = CaptionDictionary.Value;
         }
         // An empty caption collapses the block so it takes no layout space.
         textTP.Visibility = X.String.IsEmpty(textTP.Text) ? Visibility.Collapsed : Visibility.Visible;
      }
   }
   
   
   private void CaptionChangedCallback() {
      UpdateTextValue();
   }
   
   /// <summary>
   /// Each static callback forwards to the instance method of the same name on the control whose
   /// property changed.
   /// </summary>
   private static void CaptionChangedCallback(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
      ((WaitCtrl)owner).CaptionChangedCallback();
   }

   private void CaptionDictionaryChangedCallback() {
      UpdateTextValue();
   }

   private static void CaptionDictionaryChangedCallback(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
      ((WaitCtrl)owner).CaptionDictionaryChangedCallback();
   }

   /// <summary>
   /// Loads the entry named by CaptionDictionaryID into the current dictionary for the common set
   /// and nine languages, then refreshes the text. A null or empty ID returns at once and leaves
   /// the text unchanged. The entries go into whatever dictionary is set at that moment, so
   /// assigning CaptionDictionary afterwards replaces the filled dictionary with the new one.
   /// </summary>
   private void CaptionDictionaryIDChangedCallback() {
      if (X.String.IsEmpty(CaptionDictionaryID))
         return;
      
      if (CaptionDictionary != null) {
         CaptionDictionary.AddTextFromAppDictionary(Lang.common, CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.pl,     CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.en,     CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.ge,     CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.fr,     CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.it,     CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.es,     CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.ru,     CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.sk,     CaptionDictionaryID);
         CaptionDictionary.AddTextFromAppDictionary(Lang.cs,     CaptionDictionaryID);
      }
      
      UpdateTextValue();
   }

   private static void CaptionDictionaryIDChangedCallback(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
      ((WaitCtrl)owner).CaptionDictionaryIDChangedCallback();
   }
   
   
   private void ImageChangedCallback() {
   }

   private static void ImageChangedCallback(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
      ((WaitCtrl)owner).ImageChangedCallback();
   }

   /// <summary>
   /// Copies only when the image part exists; otherwise OnApplyTemplate applies the value later.
   /// </summary>
   private void ImageHeightChangedCallback() {
      if (imageTP!=null)
         imageTP.Height = ImageHeight;
   }

   private static void ImageHeightChangedCallback(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
      ((WaitCtrl)owner).ImageHeightChangedCallback();
   }

   private void ImageWidthChangedCallback() {
      if (imageTP!=null)
         imageTP.Width = ImageWidth;
   }

   private static void ImageWidthChangedCallback(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
      ((WaitCtrl)owner).ImageWidthChangedCallback();
   }

   
   /// <summary>
   /// Fetches the parts and pushes the current property values into them, since changes made before
   /// the template was applied were dropped by the null checks. With the 0 size defaults the image
   /// part gets a width and height of 0 unless ImageWidth and ImageHeight are set.
   /// </summary>
   public override void OnApplyTemplate() {
      base.OnApplyTemplate();

      imageTP = this.GetTemplateChild("PART_Image") as Image;
      textTP  = this.GetTemplateChild("PART_Text")  as TextBlock;
      
      ImageChangedCallback();
      ImageHeightChangedCallback();
      ImageWidthChangedCallback();
      UpdateTextValue();
   }
}
}
