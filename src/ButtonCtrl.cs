/*
 * Button that shows an optional image and a caption through three named template parts, which
 * OnApplyTemplate looks up and keeps in fields. The caption comes from Caption or, when that is
 * null, from CaptionDictionary.Value, and setting CaptionDictionaryID loads entries for that ID
 * into the dictionary. Each property callback forwards to an instance method that does nothing
 * while its part is still null. A caption set before the template exists is therefore shown only
 * by the UpdateTextValue call in OnApplyTemplate.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LorroTra
{
    /// <summary>Przycisk z obrazem.</summary>
    [TemplatePart(Name = "PART_Border", Type = typeof(Border))]
    [TemplatePart(Name = "PART_Text", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ButtonCtrl : Button
    {
        /// <summary>
        /// Template parts stay null until OnApplyTemplate runs. They also stay null when the
        /// template lacks a part or it has another type, because they are read with 'as'.
        /// </summary>
        private Image mcImage;
        private TextBlock mcText;
        private Border mcBorder;
            
        /// <summary>Tekst przycisku.</summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof (string), typeof (ButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnCaptionChanged)));

        /// <summary>Identyfikator w słowniku tekstów powiązanym Button_Caption.</summary>
        public static readonly DependencyProperty CaptionDictionaryIDProperty = DependencyProperty.Register("CaptionDictionaryID", typeof (string), typeof (ButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnCaptionDictionaryIDChanged)));

        /// <summary>Słownik tekstów przycisku.</summary>
        public static readonly DependencyProperty CaptionDictionaryProperty = DependencyProperty.Register("CaptionDictionary", typeof (TextDictionary), typeof (ButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnCaptionDictionaryChanged)));
        
        /// <summary>Obraz przycisku.</summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(ButtonCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnImageChanged)));

        /// <summary>Szerokość obrazu w pikselach.</summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(ButtonCtrl), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnImageWidthChanged), (CoerceValueCallback)null));

        /// <summary>Wysokość obrazu w pikselach.</summary>
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(double), typeof(ButtonCtrl), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnImageHeightChanged), (CoerceValueCallback)null));

        /// <summary>Margines od krawędzi obrazu do krawędzi przycisku.</summary>
        public static readonly DependencyProperty ImageMarginProperty = DependencyProperty.Register("ImageMargin",typeof (Thickness), typeof (ButtonCtrl), new PropertyMetadata(new Thickness()));

        /// <summary>Tekst przycisku.</summary>
        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }
        
        /// <summary>Identyfikator w słowniku tekstów powiązanym Button_Caption.</summary>
        public string CaptionDictionaryID
        {
            get => (string)GetValue(CaptionDictionaryIDProperty);
            set => SetValue(CaptionDictionaryIDProperty, value);
        }
        
        /// <summary>Słownik tekstów przycisku.</summary>
        public TextDictionary CaptionDictionary
        {
            get => (TextDictionary)GetValue(CaptionDictionaryProperty);
            set => SetValue(CaptionDictionaryProperty, value);
        }
    
        /// <summary>Obraz przycisku.</summary>
        public ImageSource Image
        {
            get => (ImageSource)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }
        
        /// <summary>Szerokość obrazu w pikselach.</summary>
        public double ImageWidth
        {
            get => (double)GetValue(ImageWidthProperty);
            set => SetValue(ImageWidthProperty, value);
        }
        
        /// <summary>Wysokość obrazu w pikselach.</summary>
        public double ImageHeight
        {
            get => (double)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }
        
        /// <summary>Margines od krawędzi obrazu do krawędzi przycisku.</summary>
        public Thickness ImageMargin
        {
            // ImageMargin has no change callback, and nothing in this class reads it.
            get => (Thickness)GetValue(ImageMarginProperty);
            set => SetValue(ImageMarginProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ButtonCtrl()
        {
            LicenseManager.Validate(typeof(ButtonCtrl));
            // Points the default style lookup at ButtonCtrl, so the style keyed by this type
            // supplies the template with the PART_ elements. Without it the plain Button style
            // applies and no parts are found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonCtrl), new FrameworkPropertyMetadata(typeof(ButtonCtrl)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ButtonCtrl()
        {
            mcImage = null;
            mcText = null;
            mcBorder = null;
            // Each instance gets its own dictionary because the registered default is null. The
            // constructor runs before XAML attributes are set, so a CaptionDictionaryID given in
            // markup finds this dictionary ready. The change callback this raises returns at once
            // because mcText is still null.
            CaptionDictionary = new TextDictionary();
            Cursor = Cursors.Hand;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTextValue()
        {
            // Before the template is applied there is no text block to fill.
            if (mcText == null)
                return;
            mcText.Text = "";
            // A non-null Caption wins even when it is empty. Example: with Caption null and
            // CaptionDictionary.Value "OK", the button shows OK. With Caption "", it shows nothing
            // even though the dictionary has text.
            if (Caption != null)
                mcText.Text = Caption;
            else if (CaptionDictionary != null)
                mcText.Text = CaptionDictionary.Value;
            // Collapsed rather than hidden, so an empty caption takes no layout space.
            mcText.Visibility = X.String.IsEmpty(mcText.Text) ? Visibility.Collapsed : Visibility.Visible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CaptionChanged() => UpdateTextValue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CaptionDictionaryChanged() => UpdateTextValue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CaptionDictionaryIDChanged()
        {
            // When X.String.IsEmpty holds for the ID, nothing is loaded and the text is not
            // refreshed.
            if (X.String.IsEmpty(CaptionDictionaryID))
                return;
            if (CaptionDictionary != null)
            {
                // Calls AddTextFromAppDictionary with the same ID for each of the ten Lang values,
                // common first. Loading is skipped when CaptionDictionary was set to null, but the
                // text is still refreshed afterwards.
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImageChanged()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImageHeightChanged()
        {
            if (mcImage == null)
                return;
            // OnApplyTemplate does not copy ImageHeight into the part, so a value set before the
            // template exists reaches the image only on a later change.
            mcImage.Height = ImageHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImageWidthChanged()
        {
            if (mcImage == null)
                return;
            // The same rule as ImageHeightChanged applies: with no PART_Image yet, the width is
            // not applied.
            mcImage.Width = ImageWidth;
        }

        /// <summary>
        /// The cast relies on d being a ButtonCtrl, the owner these properties were registered for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ButtonCtrl)d).CaptionChanged();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCaptionDictionaryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ButtonCtrl)d).CaptionDictionaryChanged();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCaptionDictionaryIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ButtonCtrl)d).CaptionDictionaryIDChanged();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ButtonCtrl)d).ImageChanged();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnImageHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ButtonCtrl)d).ImageHeightChanged();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnImageWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ButtonCtrl)d).ImageWidthChanged();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts are looked up again each time a template is applied, which replaces references
            // from any earlier template.
            mcImage = this.GetTemplateChild("PART_Image") as Image;
            mcBorder = this.GetTemplateChild("PART_Border") as Border;
            mcText = this.GetTemplateChild("PART_Text") as TextBlock;
            // Shows a Caption or CaptionDictionaryID value that was set earlier, now that
            // PART_Text may exist. Image size is not pushed here.
            UpdateTextValue();
        }
    }
}
