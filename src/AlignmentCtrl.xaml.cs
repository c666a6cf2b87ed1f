/*
 * Backs a 3×3 grid of radio buttons that picks a vertical and horizontal alignment and stores it
 * in the Value dependency property. Either a click or an outside change to Value ends in
 * UpdateValue_Alignment, which checks the matching button, picks the preview image and builds the
 * button tooltip. The updateNames flag stops the property callback from re-checking buttons while
 * a click is still being handled. After each click the control raises the bubbling
 * AlignmentChanged routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LorroTra {
    /// <summary>
    /// Interaction logic for AlignmentCtrl.xaml
    /// </summary>
    public partial class AlignmentCtrl : UserControl {
        /// <summary>
        /// The default Value (Center, Center) never fires the change callback, so the grid, image
        /// and tooltip are synced here, after InitializeComponent has created the named elements.
        /// </summary>
        public AlignmentCtrl() {
            updateNames = true;
            InitializeComponent();
            UpdateValue_Alignment();
        }
        
        /// <summary>
        /// Bubbles, so a parent element can handle AlignmentChanged without a reference to this
        /// control.
        /// </summary>
        public static readonly RoutedEvent AlignmentChangedEvent = EventManager.RegisterRoutedEvent(
            "AlignmentChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlignmentCtrl));

        public event RoutedEventHandler AlignmentChanged {
            add { AddHandler(AlignmentChangedEvent, value); }
            remove { RemoveHandler(AlignmentChangedEvent, value); }
        }

        /// <summary>
        /// Any change, from code or binding, runs callbackOnValueChanged, and AffectsArrange asks
        /// the layout system to re-arrange.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
            typeof(Alignment), typeof(AlignmentCtrl), new FrameworkPropertyMetadata(new Alignment(VerticalAlignment.Center, HorizontalAlignment.Center),
                FrameworkPropertyMetadataOptions.AffectsArrange, callbackOnValueChanged, null));

        public Alignment Value {
            get { return (Alignment)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// While false, UpdateValue_Alignment returns at once; only RadioButton_Click clears it,
        /// around its own Value assignment.
        /// </summary>
        private bool updateNames=true;
        /// <summary>
        /// Buttons are named rb_h_v: the first digit is horizontal (0 Left, 1 Center, 2 Right), the
        /// second vertical (0 Top, 1 Center, 2 Bottom), so rb_2_1 gives (Center, Right).
        /// </summary>
        void RadioButton_Click(object sender, RoutedEventArgs e) {
            updateNames = false;
            
            if (rb_0_0.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Top, HorizontalAlignment.Left);
            } else if (rb_0_1.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Center, HorizontalAlignment.Left);
            } else if (rb_0_2.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Bottom, HorizontalAlignment.Left);
            } else if (rb_1_0.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Top, HorizontalAlignment.Center);
            } else if (rb_1_1.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Center, HorizontalAlignment.Center);
            } else if (rb_1_2.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Bottom, HorizontalAlignment.Center);
            } else if (rb_2_0.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Top, HorizontalAlignment.Right);
            } else if (rb_2_1.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Center, HorizontalAlignment.Right);
            } else if (rb_2_2.IsChecked == true) {
                Value = new Alignment(VerticalAlignment.Bottom, HorizontalAlignment.Right);
            }

            // The flag is restored before the refresh, or the next call would return at once and
            // the image and tooltip would keep the old value.
            updateNames = true;
            // false leaves the radio buttons alone, since the clicked one is already checked.
            UpdateValue_Alignment(false);
            InvokeAlignmentChanged();
        }

        private void InvokeAlignmentChanged() {
            RoutedEventArgs ee = new RoutedEventArgs(AlignmentChangedEvent, this);
            RaiseEvent(ee);
        }

        /// <summary>
        /// For Value (Bottom, Left), i is 0 and j is 2, giving button "rb_0_2" and resource key
        /// "Resources/Alignment/Alignment_0_2.png".
        /// </summary>
        private void UpdateValue_Alignment(bool updateRadioButton = true) {
            if (!updateNames) return;
            string tooltip = "";
            int i = 0, j = 0;

            // Stretch matches no case, so i stays 0 and the tooltip gets no horizontal line.
            switch (Value.Horizontal) {
                case HorizontalAlignment.Left: i = 0; tooltip = String.Format(App.ConfigText("Alignment_Horizontal"), App.ConfigText("Alignment_Left")); 
                    break;
                case HorizontalAlignment.Center: i = 1; tooltip = String.Format(App.ConfigText("Alignment_Horizontal"), App.ConfigText("Alignment_Center")); 
                    break;
                case HorizontalAlignment.Right: i = 2; tooltip = String.Format(App.ConfigText("Alignment_Horizontal"), App.ConfigText("Alignment_Right")); 
                    break;
            }
            switch (Value.Vertical) {
                case VerticalAlignment.Top: j = 0; tooltip += "\n" + String.Format(App.ConfigText("Alignment_Vertical"), App.ConfigText("Alignment_Top")); 
                    break;
                case VerticalAlignment.Center: j = 1; tooltip += "\n" + String.Format(App.ConfigText("Alignment_Vertical"), App.ConfigText("Alignment_Center")); 
                    break;
                case VerticalAlignment.Bottom: j = 2; tooltip += "\n" + String.Format(App.ConfigText("Alignment_Vertical"), App.ConfigText("Alignment_Bottom")); 
                    break;
            }

            // FindName looks up the element by its XAML name, which must follow the rb_i_j
            // pattern.
            if (updateRadioButton) {
                string name = "rb_" + i + "_" + j;
                RadioButton rb = (RadioButton)this.FindName(name);
                rb.IsChecked = true;
            }

            string source = "Resources/Alignment/Alignment_" + i + "_" + j + ".png";
            img.Source = null;
            // TryFindResource returns null when no resource has this key, which leaves the image
            // empty.
            img.Source = (System.Windows.Media.Imaging.BitmapImage)this.TryFindResource(source);
            img.Refresh();
            button.ToolTip = tooltip;
        }

        private static void callbackOnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            ((AlignmentCtrl)obj).Value_Changed();
        }

        private void Value_Changed() {
            UpdateValue_Alignment();
        }
    }
}
