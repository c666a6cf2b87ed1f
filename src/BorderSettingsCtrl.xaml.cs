/*
 * Edits a BorderSettings object held in the Value dependency property. The chbEnabled checkbox
 * mirrors and writes its Enabled flag, and two buttons move settings between Value and
 * AppClipboard.BorderSettings. Each handler returns early when Value is null.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>Edytor obramowania.</summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class BorderSettingsCtrl : UserControl
    {
        /// <summary>Ustawienia obramowania.</summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof (BorderSettings), typeof (BorderSettingsCtrl), new FrameworkPropertyMetadata(new BorderSettings(), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnValueChanged)));

        /// <summary>Ustawienia obramowania.</summary>
        public BorderSettings Value
        {
            get => (BorderSettings)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BorderSettingsCtrl()
        {
            InitializeComponent();
            // This runs after InitializeComponent because that call creates the named elements
            // this method fills.
            InitializeStrings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeStrings()
        {
            btnCopy.ToolTip= App.ConfigText("clipboard.copy-border-settings");
            btnPaste.ToolTip = App.ConfigText("clipboard.paste-border-settings");
            tbName.Text = App.ConfigText("border.Name");
            chbEnabled.ToolTip = App.ConfigText("border.Enabled");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValueChanged()
        {
            if (Value == null)
                return;
            // A null Value leaves the checkbox showing its previous state.
            chbEnabled.IsChecked = new bool?(Value.Enabled);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnValueChanged(DependencyObject d,DependencyPropertyChangedEventArgs e) => ((BorderSettingsCtrl)d).ValueChanged();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (Value == null)
                return;
            // Stores the X.Json.Clone result, not Value itself, for btnPaste_Click to read later.
            AppClipboard.BorderSettings = X.Json.Clone<BorderSettings>(Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnPaste_Click(object sender, RoutedEventArgs e)
        {
            if (AppClipboard.BorderSettings == null)
                return;
            // Assigning through the dependency property runs OnValueChanged when the value
            // differs, so the checkbox follows the pasted Enabled flag.
            Value = X.Json.Clone<BorderSettings>(AppClipboard.BorderSettings);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chbEnabled_Click(object sender, RoutedEventArgs e)
        {
            if (Value == null)
                return;
            // Edits the current object in place; the reference is unchanged, so OnValueChanged
            // does not run.
            Value.Enabled = chbEnabled.IsChecked.Value;
        }

        /// <summary>
        /// Validate runs once, before the type is first used, and throws when the license provider
        /// rejects the type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static BorderSettingsCtrl() => LicenseManager.Validate(typeof (BorderSettingsCtrl));
    }
}
