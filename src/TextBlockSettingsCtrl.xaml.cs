using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// Editor of a TextBlockSettings value in the property grid (see MultilineEditor): shows the
    /// settings' summary and copies or pastes them through AppClipboard, as BorderSettingsCtrl does
    /// for a border.
    /// </summary>
    public partial class TextBlockSettingsCtrl : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(TextBlockSettings), typeof(TextBlockSettingsCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnValueChanged)));

        public TextBlockSettings Value
        {
            get => (TextBlockSettings)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public TextBlockSettingsCtrl()
        {
            InitializeComponent();
            InitializeStrings();
        }

        public void InitializeStrings()
        {
            btnCopy.ToolTip = App.ConfigText("clipboard.copy-textblock-settings");
            btnPaste.ToolTip = App.ConfigText("clipboard.paste-textblock-settings");
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBlockSettingsCtrl ctrl = (TextBlockSettingsCtrl)d;
            ctrl.tbName.Text = ctrl.Value != null ? ctrl.Value.ToString() : "";
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (Value == null)
                return;
            // A clone is stored, so later edits do not change what sits on the clipboard.
            AppClipboard.TextBlockSettings = X.Json.Clone<TextBlockSettings>(Value);
        }

        private void btnPaste_Click(object sender, RoutedEventArgs e)
        {
            if (AppClipboard.TextBlockSettings == null)
                return;
            Value = X.Json.Clone<TextBlockSettings>(AppClipboard.TextBlockSettings);
        }
    }
}
