/*
 * Edits a TimeSpan through three numeric fields for hours, minutes and seconds, and mirrors it on
 * a button as hh:mm:ss. Changes flow both ways. Editing a field runs UpdateValue and raises the
 * bubbling ValueChanged event, while setting Value from outside runs UpdateControls through the
 * property callback. The raiseChanges flag is turned off while code writes the fields, so those
 * writes neither rebuild Value nor raise the event.
 */
namespace LorroTra
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Xceed.Wpf.Toolkit;
    using Xceed.Wpf.Toolkit.Primitives;
    using X;

    public partial class TimeSpanCtrl : UserControl
    {
        /// <summary>
        /// False while code writes the numeric fields, so num_ValueChanged ignores those changes.
        /// </summary>
        private bool raiseChanges;
        public static readonly RoutedEvent ValueChangedEvent;
        public static readonly DependencyProperty ValueProperty;

        /// <summary>
        /// Wraps the routed event so handlers can be attached with normal event syntax; the event
        /// bubbles up to parent elements.
        /// </summary>
        public event RoutedEventHandler ValueChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                base.AddHandler(ValueChangedEvent, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                base.RemoveHandler(ValueChangedEvent, value);
            }
        }

        /// <summary>
        /// Setting this refreshes the fields through OnValuePropertyChanged but does not raise
        /// ValueChanged.
        /// </summary>
        public TimeSpan Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (TimeSpan)base.GetValue(ValueProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(ValueProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeSpanCtrl()
        {
            this.raiseChanges = true;
            this.InitializeComponent();
            this.InitializeStrings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void num_ValueChanged(object a, RoutedPropertyChangedEventArgs<object> b)
        {
            if (this.raiseChanges)
            {
                this.UpdateValue();
                this.RaiseValueChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llcClear_LinkClicked(object sender, RoutedEventArgs e)
        {
            // All three fields are zeroed while muted, so clearing rebuilds Value once and raises
            // one ValueChanged instead of three.
            this.raiseChanges = false;
            this.numHours.Value = 0;
            this.numSeconds.Value = 0;
            this.numMinutes.Value = 0;
            this.raiseChanges = true;
            this.UpdateValue();
            this.RaiseValueChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseValueChanged()
        {
            RoutedEventArgs routedEventArg = new RoutedEventArgs(TimeSpanCtrl.ValueChangedEvent, this);
            base.RaiseEvent(routedEventArg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateValue()
        {
            try
            {
                // The fields can still be null while InitializeComponent is running; then only the
                // button text is refreshed from the current Value.
                if (this.numHours != null && this.numMinutes != null && this.numSeconds != null)
                {
                    // Days are zero, so fields of 1, 5 and 7 give a Value shown as 01:05:07. This
                    // set reruns UpdateControls only when the TimeSpan actually differs, so
                    // writing back equal values ends the cycle.
                    this.Value = new TimeSpan(0, this.numHours.Value.Value, this.numMinutes.Value.Value, this.numSeconds.Value.Value, 0);
                }
                this.button.Content = string.Format("{0:00}:{1:00}:{2:00}", this.Value.Hours, this.Value.Minutes, this.Value.Seconds);
            }
            catch (Exception exception)
            {
                // Any exception, such as reading an empty field whose nullable Value is null, is
                // reported instead of thrown, and a Value that failed to build stays unchanged.
                App.ReportException(exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateControls()
        {
            // Field writes are muted so that pushing Value into the fields does not raise
            // ValueChanged; UpdateValue then refreshes the button text.
            this.raiseChanges = false;
            this.numHours.Value = new int?(this.Value.Hours);
            this.numMinutes.Value = new int?(this.Value.Minutes);
            this.numSeconds.Value = new int?(this.Value.Seconds);
            this.raiseChanges = true;
            this.UpdateValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeStrings()
        {
            this.tbHours.Text = App.ConfigText("T10u01046");
            this.tbMinutes.Text = App.ConfigText("T20u01046");
            this.tbSeconds.Text = App.ConfigText("T30u01046");
            this.llcClear.Text = App.ConfigText("T60u0441");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnValuePropertyChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            ((TimeSpanCtrl)a).UpdateControls();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TimeSpanCtrl()
        {
            TimeSpanCtrl.ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged0U0R", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TimeSpanCtrl));
            // The default is zero. AffectsArrange makes a change re-arrange the control, and
            // OnValuePropertyChanged syncs the fields.
            TimeSpanCtrl.ValueProperty = DependencyProperty.Register("Value", typeof(TimeSpan), typeof(TimeSpanCtrl), new FrameworkPropertyMetadata(TimeSpan.FromSeconds(0), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(TimeSpanCtrl.OnValuePropertyChanged)));
        }
    }
}
