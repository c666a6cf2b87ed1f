/*
 * Edits a two-dimensional point through two numeric spinners, one for X and one for Y, and shows
 * the point as an "XxY" caption on a button. The Value dependency property and the spinners are
 * kept in step both ways: setting Value loads the spinners, and user edits to the spinners rebuild
 * Value and raise the bubbling ValueChanged event. The modifyMode flag is the shared state that
 * keeps programmatic spinner writes from being treated as user edits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Xceed.Wpf.Toolkit;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for DoublePointCtrl.xaml
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class DoublePointCtrl : UserControl
    {
        #region Variables
        /// <summary>
        /// When false, spinner change notifications are ignored; it is cleared around every
        /// programmatic write to the spinners.
        /// </summary>
        private bool modifyMode = false;
        #endregion

        #region Events
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DoublePointCtrl));

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
        #endregion

        #region DP and Properties
        /// <summary>
        /// The change callback reloads the spinners from the new point, so assigning Value from
        /// outside updates the display.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
             DependencyProperty.Register("Value", typeof(System.Windows.Point), typeof(DoublePointCtrl),
             new FrameworkPropertyMetadata
                 (new System.Windows.Point(), FrameworkPropertyMetadataOptions.AffectsArrange, (a, b) => { ((DoublePointCtrl)a).LoadValue(); }));
        public System.Windows.Point Value
        {
            get { return (System.Windows.Point)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion

        #region Constructor
        static DoublePointCtrl()
        {
            LicenseManager.Validate(typeof(DoublePointCtrl));
        }

        public DoublePointCtrl()
        {
            // Set before InitializeComponent, so spinner changes raised while the XAML loads
            // already reach SetText, which is why SetText checks the spinners for null.
            modifyMode = true;
            InitializeComponent();

            InitializeStrings();
        }
        #endregion

        #region Event Functions
        private void llcClear_LinkClicked(object sender, RoutedEventArgs e)
        {
            modifyMode = false;

            // Both spinners are zeroed with notifications off, so only the single SetText and
            // event below follow.
            numTop.Value= 0d;
            numLeft.Value = 0d;

            modifyMode = true;

            SetText();
            OnValueChanged();
        }

        private void num_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (modifyMode)
            {
                SetText();
                OnValueChanged();
            }
        }
        #endregion

        #region Event Raising Functions
        private void OnValueChanged()
        {
            RoutedEventArgs args = new RoutedEventArgs(ValueChangedEvent, this);
            RaiseEvent(args);
        }
        #endregion

        #region Methods
        private void SetText()
        {
            // Any exception from reading the spinners or formatting the caption goes to
            // App.ReportException instead of leaving the handler.
            try
            {
                if (numLeft != null && numTop != null)
                    Value = new System.Windows.Point((double)numLeft.Value, (double)numTop.Value);

                button.Content = string.Format("{0}x{1}", Value.X, Value.Y);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        private void LoadValue()
        {
            modifyMode = false;

            numTop.Value = (double)Value.Y;
            numLeft.Value = (double)Value.X;

            modifyMode = true;
            SetText();
        }

        public void InitializeStrings()
        {
            tbLeft.Text = App.ConfigText("IDC_ConfigLayouts_All_Left");
            tbTop.Text = App.ConfigText("IDC_ConfigLayouts_All_Top");
            llcClear.Text = App.ConfigText("IDS_ConfigLayouts_All_Clear");
        }
        #endregion
    }
}
