/*
 * A WPF user control that holds an image as a Base64 string, shows it in an image element, and
 * lets the user pick a picture file through a Windows Forms open dialog or clear the current one.
 * Setting Value decodes the string into the image source, and the browse and clear buttons raise
 * the bubbling ModifyDataEvent after they change the value. Three dependency properties set button
 * visibility and the image's maximum size. Their callbacks, and the OnInitialized, Loaded and
 * OnApplyTemplate hooks, rerun ModifyLayout so the text box's right padding leaves room for the
 * visible buttons.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using System;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class SelectImageCtrl : UserControl
    {
        #region Events
        // a custome routed event
        public static readonly RoutedEvent ModifyDataEventEvent =
            EventManager.RegisterRoutedEvent("ModifyDataEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SelectImageCtrl));
        // make a CLR event wrapper for the routed event
        public event RoutedEventHandler ModifyDataEvent
        {
            add { AddHandler(ModifyDataEventEvent, value); }
            remove { RemoveHandler(ModifyDataEventEvent, value); }
        }
        #endregion

        #region Dependency Property-Routines
        /// <summary>
        /// Defaults to true; the change callback shows or collapses the clear button through
        /// ModifyLayout.
        /// </summary>
        public static readonly DependencyProperty ClearButtonVisibleProperty =
                    DependencyProperty.Register("ClearButtonVisible", typeof(bool), typeof(SelectImageCtrl),
                    new FrameworkPropertyMetadata(true,
                        FrameworkPropertyMetadataOptions.AffectsArrange,
                        new PropertyChangedCallback(OnClearButtonVisiblePropertyChanged)));
        public bool ClearButtonVisible
        {
            get { return (bool)GetValue(ClearButtonVisibleProperty); }
            set { SetValue(ClearButtonVisibleProperty, value); }
        }
        private static void OnClearButtonVisiblePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ((SelectImageCtrl)obj).ModifyLayout();
        }

        public static readonly DependencyProperty BrowseButtonVisibleProperty =
                    DependencyProperty.Register("BrowseButtonVisible", typeof(bool), typeof(SelectImageCtrl),
                    new FrameworkPropertyMetadata(true,
                        FrameworkPropertyMetadataOptions.AffectsArrange,
                        new PropertyChangedCallback(OnBrowseButtonVisiblePropertyChanged)));
        public bool BrowseButtonVisible
        {
            get { return (bool)GetValue(BrowseButtonVisibleProperty); }
            set { SetValue(BrowseButtonVisibleProperty, value); }
        }
        private static void OnBrowseButtonVisiblePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ((SelectImageCtrl)obj).ModifyLayout();
        }

        /// <summary>
        /// Defaults to 32 by 32; the size only caps the image through MaxWidth and MaxHeight, so a
        /// smaller picture is not enlarged by this setting.
        /// </summary>
        public static readonly DependencyProperty ImageSizeProperty =
                    DependencyProperty.Register("ImageSize", typeof(System.Windows.Size), typeof(SelectImageCtrl),
                    new FrameworkPropertyMetadata(new System.Windows.Size(32, 32),
                        FrameworkPropertyMetadataOptions.AffectsArrange,
                        new PropertyChangedCallback(OnImageSizePropertyChanged)));
        public System.Windows.Size ImageSize
        {
            get { return (System.Windows.Size)GetValue(ImageSizeProperty); }
            set { SetValue(ImageSizeProperty, value); }
        }
        private static void OnImageSizePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback reads ImageSize from the control instead of e.NewValue, so it also
            // works when OnApplyTemplate calls it with default event arguments.
            var selector = (SelectImageCtrl)obj;

            selector.image.MaxWidth = selector.ImageSize.Width;
            selector.image.MaxHeight = selector.ImageSize.Height;
        }
        #endregion

        #region Other Properties, Ctor
        public SelectImageCtrl()
        {
            InitializeComponent();

            InitializeStrings();

            // Button ActualWidth is 0 before the first layout pass, so ModifyLayout is rerun here
            // once the buttons have real widths to add to the padding.
            Loaded += SelectImageCtrl_Loaded;

        }
        #endregion

        #region Methods
        public void InitializeStrings()
        {
            btnClear.ToolTip = App.ConfigText(StringId.Cmmn_Delete);
            btnBrowse.ToolTip = App.ConfigText(StringId.Cmmn_Search);
        }

        /// <summary>
        /// Null clears the image through the Value setter; Clear raises no event itself, which
        /// btnClear_Click does afterwards.
        /// </summary>
        public void Clear()
        {
            textBox.Text = "";
            Value = null;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // At this point the buttons are usually not yet measured, so only the base borders and
            // visibility take effect until Loaded reruns the layout.
            ModifyLayout();
        }
        #endregion

        #region Eventhandler
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();

            RaiseRoutedEvent();
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog choofdlog = new System.Windows.Forms.OpenFileDialog();
            choofdlog.Filter = App.ConfigText(StringId.App_Picture_Selection);

            System.Windows.Forms.DialogResult res = choofdlog.ShowDialog();
            // A cancelled dialog leaves Value unchanged and raises no event.
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // The whole file is read into memory and kept as Base64; the Value setter then
                // decodes it back into a bitmap for display.
                Value = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(choofdlog.FileName));

                RaiseRoutedEvent();
            }
        }

        private void SelectImageCtrl_Loaded(object sender, RoutedEventArgs e) => ModifyLayout();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The callbacks ignore their event arguments and read current property values, so
            // these calls reapply all three settings once template parts exist.
            OnImageSizePropertyChanged(this, default);
            OnClearButtonVisiblePropertyChanged(this, default);
            OnBrowseButtonVisiblePropertyChanged(this, default);
        }
        #endregion

        private void RaiseRoutedEvent()
        {
            // The control is the source, and the bubbling strategy lets any ancestor handle the
            // change.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SelectImageCtrl.ModifyDataEventEvent, this);
            RaiseEvent(newEventArgs);
        }

        #region Value
        private string _value = null;

        /// <summary>
        /// The setter updates neither the text box nor raises ModifyDataEvent; callers that change
        /// data raise it separately.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                if (LorroTra.X.String.IsEmpty(_value))
                {
                    image.Source = null;
                }
                else
                {
                    try
                    {
                        image.Source = LorroTra.X.Imaging.LoadBitmapImageFromBase64String(_value);
                    }
                    catch (Exception ex)
                    {
                        App.ReportException(ex);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Worked example: with both buttons visible, each 20 wide with margins 2 and 2,
        /// rightBorder = 3 + 24 + 24 = 51, giving padding (5, 3, 51, 3); a collapsed button adds
        /// nothing.
        /// </summary>
        void ModifyLayout()
        {
            double leftBorder = 5;
            double rightBorder = 3;
            if (ClearButtonVisible)
            {
                btnClear.Visibility = Visibility.Visible;
                rightBorder += btnClear.ActualWidth + btnClear.Margin.Left + btnClear.Margin.Right;
            }
            else
            {
                btnClear.Visibility = Visibility.Collapsed;
            }
            if (BrowseButtonVisible)
            {
                btnBrowse.Visibility = Visibility.Visible;
                rightBorder += btnBrowse.ActualWidth + btnBrowse.Margin.Left + btnBrowse.Margin.Right;
            }
            else
            {
                btnBrowse.Visibility = Visibility.Collapsed;
            }
            textBox.Padding = new Thickness(leftBorder, 3, rightBorder, 3);
        }

        #region License
        /// <summary>
        /// Runs once, on first use of the type; if Validate throws a LicenseException, the type
        /// initializer fails and no instance can be created.
        /// </summary>
        static SelectImageCtrl()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(SelectImageCtrl));
        }
        #endregion
    }
}
