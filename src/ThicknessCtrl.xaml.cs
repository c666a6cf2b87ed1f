/*
 * Edits a Thickness through four numeric inputs, one per side, and shows the result as text on a
 * button. A change in any input composes a new Thickness into the Value dependency property and
 * raises the bubbling ValueChanged event. A change to Value from outside is pushed back into the
 * inputs. The eventEnabled flag is cleared while the code itself writes the inputs, so those
 * writes neither recurse nor raise ValueChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LorroTra.X;

namespace LorroTra
{
    public partial class ThicknessCtrl : UserControl
    {
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(Protection.StringTable.Get(2864), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ThicknessCtrl));
        public event RoutedEventHandler ValueChanged { add { AddHandler(ValueChangedEvent, value); } remove { RemoveHandler(ValueChangedEvent, value); } }

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(Protection.StringTable.Get(2892), typeof(Thickness), typeof(ThicknessCtrl), new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.AffectsArrange, ValuePropertyChanged));
        public Thickness Value { get { return (Thickness)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        /// <summary>
        /// False while the control writes its own inputs; the input change handlers return early
        /// then.
        /// </summary>
        private bool eventEnabled = true;

        public ThicknessCtrl()
        {
            InitializeComponent();

            InitializeStrings();
        }

        private void valueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!eventEnabled)
                return;
            UpdateControl();
            RaiseValueChangedEvent();
        }

        protected void llcClear_LinkClicked(object sender, RoutedEventArgs e)
        {
            // Events are held off during the four writes, so clearing produces one update and one
            // ValueChanged instead of four.
            eventEnabled = false;
            numBottom.Value = 0;
            numTop.Value = 0;
            numLeft.Value = 0;
            numRight.Value = 0;
            eventEnabled = true;
            UpdateControl();
            RaiseValueChangedEvent();
        }

        private void UpdateControl()
        {
            try
            {
                if (numLeft != null && numTop != null && numRight != null && numBottom != null)
                    Value = new Thickness(numLeft.Value.Value, numTop.Value.Value, numRight.Value.Value, numBottom.Value.Value);
                button.Content = string.Format(Protection.StringTable.Get(44572), Value.Left, Value.Top, Value.Right, Value.Bottom);
            }
            catch (Exception ex)
            {
                // Any exception from building the Thickness or formatting the caption is reported
                // here rather than thrown to the caller.
                App.ReportException(ex);
            }
        }

        private void UpdateValue()
        {
            eventEnabled = false;
            // The sides are doubles, and the int cast drops any fraction, so a Value side of 2.7
            // shows as 2.
            numBottom.Value = (int)Value.Bottom;
            numTop.Value = (int)Value.Top;
            numLeft.Value = (int)Value.Left;
            numRight.Value = (int)Value.Right;
            eventEnabled = true;
            UpdateControl();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Disable events during control init
            eventEnabled = false;
            // The inputs are zeroed once the XAML content exists, with events off, so no
            // ValueChanged is raised at start-up.
            numBottom.Value = 0;
            numTop.Value = 0;
            numLeft.Value = 0;
            numRight.Value = 0;
            eventEnabled = true;
        }

        private void UpdateValueFromControl(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // With Ctrl held, the left input is copied to the other three, so a left value of 5
            // makes all four sides 5.
            if (Keyboard.IsCtrlKeyDown)
            {
                numBottom.Value = numLeft.Value;
                numTop.Value = numLeft.Value;
                numRight.Value = numLeft.Value;
            }
            if (!eventEnabled)
                return;
            UpdateControl();
            RaiseValueChangedEvent();
        }

        private void RaiseValueChangedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ValueChangedEvent, this);
            RaiseEvent(newEventArgs);
        }

        private static void ValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ThicknessCtrl)d).UpdateValue();
        }

        public void InitializeStrings()
        {
            tbLeft.Text = App.ConfigText(Protection.StringTable.Get(2576));
            tbRight.Text = App.ConfigText(Protection.StringTable.Get(44612));
            tbTop.Text = App.ConfigText(Protection.StringTable.Get(2620));
            tbBottom.Text = App.ConfigText(Protection.StringTable.Get(44658));
            llcClear.Text = App.ConfigText(Protection.StringTable.Get(2662));
        }

    }
}
