/*
 * Edits a System.Drawing font through a font-name picker, a size spinner and bold, italic and
 * underline check boxes, and shows the resulting font as text. Setting the Value dependency
 * property pushes the font into these editors through LoadValue, with modifyMode off so their
 * change handlers stay quiet. Each user edit instead builds a new Font from the current editor
 * states, assigns it to Value, refreshes the text and raises the bubbling FontChanged event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Documents;
using System.Drawing.Text;
using System.Drawing;
using Xceed.Wpf.Toolkit;
using FontStyle = System.Drawing.FontStyle;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for GDIFontCtrl.xaml
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class GDIFontCtrl : UserControl
    {
        #region Variables
        /// <summary>
        /// Gate for the three change handlers; false while LoadValue writes to the editors.
        /// </summary>
        private bool modifyMode = false;
        #endregion

        #region Events
        public static readonly RoutedEvent FontChangedEvent = EventManager.RegisterRoutedEvent("FontChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GDIFontCtrl));
        public event RoutedEventHandler FontChanged
        {
            add { AddHandler(FontChangedEvent, value); }
            remove { RemoveHandler(FontChangedEvent, value); }
        }
        #endregion

        #region DP and Properties
        /// <summary>
        /// The default is null, and LoadValue reads Value's members, so a font has to be assigned
        /// before LoadValue runs, as the constructor does.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
             DependencyProperty.Register("Value", typeof(System.Drawing.Font), typeof(GDIFontCtrl),
             new FrameworkPropertyMetadata
                 (null, FrameworkPropertyMetadataOptions.AffectsArrange, (a, b) => { ((GDIFontCtrl)a).LoadValue(); }));
        public System.Drawing.Font Value
        {
            get { return (System.Drawing.Font)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion

        #region Constructor
        static GDIFontCtrl()
        {
            LicenseManager.Validate(typeof(GDIFontCtrl));
        }

        public GDIFontCtrl()
        {
            modifyMode = true;
            InitializeComponent();

            // Gives the control a 10-point starting font, which LoadValue then copies into the
            // editors.
            Value = new System.Drawing.Font("Microsoft Sans Serif", 10f);

            LoadValue();
        }
        #endregion

        #region Methods
        private void OnFontChanged()
        {
            RoutedEventArgs args = new RoutedEventArgs(FontChangedEvent, this);
            RaiseEvent(args);
        }

        private void LoadValue()
        {
            // Turning modifyMode off keeps the writes below from rebuilding Value through the
            // handlers, which would otherwise replace the font being loaded.
            modifyMode = false;

            cbFonts.Value = Value.Name;
            numFontSize.Value = Value.Size;

            chbBold.IsChecked = Value.Bold;
            chbUnderline.IsChecked = Value.Underline;
            chbItalic.IsChecked = Value.Italic;

            modifyMode = true;
            SetText();
        }

        private void SetText()
        {
            // FontConverter renders the whole font, with name, size and style together, as one
            // string for the text block.
            FontConverter fontConvert = new FontConverter();
            tbText.Text = fontConvert.ConvertToString(Value);
        }

        /// <summary>
        /// Fills the check box captions and the name and size labels from the configured texts.
        /// </summary>
        public void InitializeStrings()
        {
            chbBold.Content = App.ConfigText("IDC_ConfigLayouts_All_Bold");
            chbItalic.Content = App.ConfigText("IDC_ConfigLayouts_All_Italic");
            chbUnderline.Content = App.ConfigText("IDC_ConfigLayouts_All_Underline");
            tbFontName.Text = App.ConfigText("IDC_ConfigLayouts_All_FontName");
            tbFontSize.Text = App.ConfigText("IDC_ConfigLayouts_All_FontSize");
        }

        #endregion

        #region Event Functions
        private void numFontSize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (modifyMode)
            {
                // The style starts at Regular and gains one flag per ticked box, so bold and
                // underline ticked give Bold | Underline; an unticked or indeterminate box adds
                // nothing.
                FontStyle style = System.Drawing.FontStyle.Regular;
                if (chbBold.IsChecked == true) style |= System.Drawing.FontStyle.Bold;
                if (chbItalic.IsChecked == true) style |= System.Drawing.FontStyle.Italic;
                if (chbUnderline.IsChecked == true) style |= System.Drawing.FontStyle.Underline;
                // A cleared (null) numFontSize keeps the current size.
                Value = new System.Drawing.Font(cbFonts.Value, (float)(numFontSize.Value ?? Value.Size), style);

                // Assigning Value can already have refreshed the editors through the property
                // callback; SetText then updates the text, and FontChanged bubbles the change up
                // to ancestors.
                SetText();
                OnFontChanged();
            }
        }

        /// <summary>
        /// Same rebuild as for a size change, run when another font name is picked; the size falls
        /// back to the current one when the spinner is empty.
        /// </summary>
        private void cbFonts_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (modifyMode)
            {
                FontStyle style = System.Drawing.FontStyle.Regular;
                if (chbBold.IsChecked == true) style |= System.Drawing.FontStyle.Bold;
                if (chbItalic.IsChecked == true) style |= System.Drawing.FontStyle.Italic;
                if (chbUnderline.IsChecked == true) style |= System.Drawing.FontStyle.Underline;
                Value = new System.Drawing.Font(cbFonts.Value, (float)(numFontSize.Value ?? Value.Size), style);

                SetText();
                OnFontChanged();
            }
        }

        /// <summary>
        /// Shared by the three style check boxes; it rebuilds the whole font from all three boxes
        /// rather than toggling one flag, so the result matches every box.
        /// </summary>
        private void ChbStyle_Click(object sender, RoutedEventArgs e)
        {
            if (modifyMode)
            {
                FontStyle style = System.Drawing.FontStyle.Regular;
                if (chbBold.IsChecked == true) style |= System.Drawing.FontStyle.Bold;
                if (chbItalic.IsChecked == true) style |= System.Drawing.FontStyle.Italic;
                if (chbUnderline.IsChecked == true) style |= System.Drawing.FontStyle.Underline;
                Value = new System.Drawing.Font(cbFonts.Value, (float)(numFontSize.Value ?? Value.Size), style);

                SetText();
                OnFontChanged();
            }
        }

        #endregion
    }
}
