/*
 * Two WPF user controls that position and style a postcard element on a canvas from a settings
 * object. The text control copies its Text dependency property into an inner text block. Its
 * UpdateControl sets wrapping by element kind, then applies position, size, font, colours, border
 * and drop shadows from PostcardTextSettings, and in design mode shows the settings text or a
 * configured placeholder. Assigning Settings on the text control runs UpdateControl(false) at
 * once, while the photo control's Settings setter only stores the value, so callers must call its
 * UpdateControl themselves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    ///<summary>
    /// Interaktionslogik für PostcardTextCtrl.xaml
    ///</summary>
    public partial class PostcardTextCtrl : UserControl
    {
        /// <summary>
        /// The setter reapplies everything through UpdateControl(false); a null value is accepted,
        /// and then only wrapping and text are refreshed because the settings block is skipped.
        /// </summary>
        public PostcardTextSettings Settings
        {
            get { return settings; }
            set
            {
                settings = value;
                UpdateControl(false);
            }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        /// <summary>
        /// The change callback pushes the new value into text_block; because UpdateText ignores a
        /// missing text_block, a change arriving before InitializeComponent is shown only when
        /// UpdateText runs again.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(PostcardTextCtrl),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange,
                (d, e) =>
                {
                    (d as PostcardTextCtrl).UpdateText();
                },
                null
            )
        );

        public string DesignModeTextID
        {
            get { return (string)GetValue(DesignModeTextIDProperty); }
            set { SetValue(DesignModeTextIDProperty, value); }
        }
        /// <summary>
        /// Key passed to App.ConfigText to fetch placeholder text, used only in design mode when
        /// Settings.Text is blank.
        /// </summary>
        public static readonly DependencyProperty DesignModeTextIDProperty =
            DependencyProperty.Register("DesignModeTextID", typeof(string), typeof(PostcardTextCtrl),
            new UIPropertyMetadata(""));
                

        public PostcardElement PostcardElement
        {
            get { return (PostcardElement)GetValue(PostcardElementProperty); }
            set { SetValue(PostcardElementProperty, value); }
        }
        /// <summary>
        /// There is no change callback, so a new value takes effect only on the next UpdateControl
        /// call.
        /// </summary>
        public static readonly DependencyProperty PostcardElementProperty =
            DependencyProperty.Register("PostcardElement", typeof(LorroTra.PostcardElement), typeof(PostcardTextCtrl),
            new UIPropertyMetadata(LorroTra.PostcardElement.None));

        
        
        /// <summary>
        /// Unlike the photo control, there is no lazy default, so this stays null until Settings is
        /// assigned.
        /// </summary>
        PostcardTextSettings settings;

        public PostcardTextCtrl()
        {
            InitializeComponent();
        }

        void UpdateText()
        {
            if (text_block != null) text_block.Text = Text;
        }
                
        /// <summary>
        /// Steps run in a fixed order (wrapping, real text, then settings), so the design-mode text
        /// set last wins over Text.
        /// </summary>
        public void UpdateControl(bool designMode)
        {
            // setting fixed values
            if (this.PostcardElement == LorroTra.PostcardElement.BodyText)
            {
                text_block.TextWrapping = TextWrapping.Wrap;
                text_block.TextTrimming = TextTrimming.WordEllipsis;
            }
            else
            {
                text_block.TextWrapping = TextWrapping.NoWrap;
                text_block.TextTrimming = TextTrimming.CharacterEllipsis;
            }

            // Restores the Text value first, so calling with false after a design-mode call brings
            // back the real text.
            UpdateText();

            // setting variable values
            if (Settings != null)
            {
                // Canvas.SetLeft/SetTop only have an effect while the parent is a Canvas.
                Canvas.SetLeft(this, Settings.Left);
                Canvas.SetTop(this, Settings.Top);
                Width = Settings.Width;
                Height = Settings.Height;

                text_block.FontFamily = Settings.FontFamily;
                text_block.FontSize = Settings.FontSize;
                text_block.FontWeight = Settings.FontWeight;

                text_block.Foreground = new SolidColorBrush(Settings.TextColor);
                text_block.VerticalAlignment = Settings.TextVerticalAlignment;
                text_block.HorizontalAlignment = Settings.TextHorizontalAlignment;
                text_block.Margin = Settings.TextMargins;
                // A fresh effect is built from the settings on each call; the else branch clears a
                // shadow left by an earlier call when the flag is turned off.
                if (Settings.TextDropShadow.Enabled)
                {
                    var effect = new System.Windows.Media.Effects.DropShadowEffect();
                    effect.Set(Settings.TextDropShadow);
                    text_block.Effect = effect;
                }
                else
                {
                    text_block.Effect = null;
                }

                border.Background = new SolidColorBrush(Settings.BorderBackgroundColor);
                border.BorderBrush = new SolidColorBrush(Settings.BorderColor);
                border.BorderThickness = Settings.BorderThickness;
                border.CornerRadius = Settings.BorderCornerRadius;
                if (Settings.BorderDropShadow.Enabled)
                {
                    var effect = new System.Windows.Media.Effects.DropShadowEffect();
                    effect.Set(Settings.BorderDropShadow);
                    border.Effect = effect;
                }
                else
                {
                    border.Effect = null;
                }

                // Sets the stacking order among sibling elements of the parent panel.
                Panel.SetZIndex(this, Settings.ZIndex);

                if (designMode)
                {
                    // Blank or whitespace-only text, e.g. " ", falls back to the placeholder
                    // looked up by DesignModeTextID.
                    if (string.IsNullOrWhiteSpace(Settings.Text))
                    {
                        text_block.Text = App.ConfigText(DesignModeTextID);
                    }
                    else
                    {
                        text_block.Text = Settings.Text;
                    }
                }
            }
        }
    }



    ///<summary>
    /// Interaktionslogik für PostcardPhotoCtrl.xaml
    ///</summary>
    public partial class PostcardPhotoCtrl : UserControl
    {
        public PostcardPhotoSettings Settings
        {
            // Creates default settings on first read, so this getter never returns null; a stored
            // null is replaced by a new default on the next read.
            get
            {
                if (settings == null) settings = new PostcardPhotoSettings();
                return settings;
            }
            // Stores only; nothing is redrawn until UpdateControl is called.
            set { settings = value; }
        }

        public PostcardElement PostcardElement
        {
            get { return (PostcardElement)GetValue(PostcardElementProperty); }
            set { SetValue(PostcardElementProperty, value); }
        }
        /// <summary>
        /// Defaults to Photo, unlike the text control's None.
        /// </summary>
        public static readonly DependencyProperty PostcardElementProperty =
            DependencyProperty.Register("PostcardElement", typeof(LorroTra.PostcardElement), typeof(PostcardPhotoCtrl),
            new UIPropertyMetadata(LorroTra.PostcardElement.Photo));



        /// <summary>
        /// Gives callers the inner image element so they can set its Source directly.
        /// </summary>
        public Image Image
        {
            get { return image; }
        }



        PostcardPhotoSettings settings = null;



        public PostcardPhotoCtrl()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Since Settings never returns null, position, size, z-order and shadow are always
        /// applied, from defaults if nothing was assigned.
        /// </summary>
        public void UpdateControl(bool designMode)
        {
            // setting variable values
            if (Settings != null)
            {
                Canvas.SetLeft(this, Settings.Left);
                Canvas.SetTop(this, Settings.Top);
                Width = Settings.Width;
                Height = Settings.Height;

                Panel.SetZIndex(this, Settings.ZIndex);

                if (Settings.BorderDropShadow.Enabled)
                {
                    var effect = new System.Windows.Media.Effects.DropShadowEffect();
                    effect.Set(Settings.BorderDropShadow);
                    border.Effect = effect;
                }
                else
                {
                    border.Effect = null;
                }
            }

            // Outside design mode image.Source is left untouched, keeping whatever callers set
            // through Image.
            if (designMode)
            {
                // FindResource throws if the key is not found in the resource lookup chain.
                image.Source = (BitmapImage)FindResource("NoImageBitmap");
            }
        }
    }
}
