/*
 * Edits a Point through two numeric inputs, left for X and top for Y, and shows the result on a
 * button as "X x Y". A clear link resets both to zero. Value is a dependency property: setting it
 * from outside runs RefreshControls, which pushes the coordinates into the inputs. Input edits run
 * RefreshValue, which builds a new Point, and then raise the bubbling ValueChanged routed event.
 * m_bControlRefreshable is cleared whenever the code itself writes the inputs. This keeps their
 * change handlers from rebuilding Value or raising the event in the middle of the update.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    public partial class PointCtrl : UserControl
    {
        private bool m_bControlRefreshable = true;
        public static readonly RoutedEvent ValueChangedEvent;
        
        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
        
        public static readonly DependencyProperty ValueProperty;
        public Point Value
        {
            get { return (Point)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        static PointCtrl()
        {
            ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PointCtrl));
            // The default is (0,0). A change triggers a new arrange pass and calls
            // OnValuePropertyChanged.
            ValueProperty = DependencyProperty.Register("Value", typeof(Point), typeof(PointCtrl),
                new FrameworkPropertyMetadata(default(Point), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnValuePropertyChanged)));
        }
      
        public PointCtrl()
        {
            m_bControlRefreshable = true;
            InitializeComponent();
            InitializeStrings();
        }

        private void num_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // False while code is writing the inputs, so only user edits raise ValueChanged here.
            if (m_bControlRefreshable) 
            {
                RefreshValue();
                OnValueChanged();
            }
        }

        /// <summary>
        /// Both inputs are zeroed with the flag off, so the point is rebuilt once and one
        /// ValueChanged is raised instead of one per input. For example, (5,7) becomes (0,0) with a
        /// single event.
        /// </summary>
        private void llcClear_LinkClicked(object sender, RoutedEventArgs e)
        {
            // clear controls - suppress num_ValueChanged while resetting
            m_bControlRefreshable = false;
            numTop.Value = 0;
            numLeft.Value = 0;
            m_bControlRefreshable = true;
            RefreshValue();				
			OnValueChanged();
        }

        private void OnValueChanged()
        {
            RoutedEventArgs e = new RoutedEventArgs(ValueChangedEvent, this);
            RaiseEvent(e);
        }

        private void RefreshValue()
        {
            try
            {
				// The null checks cover a call before the named inputs exist. An input whose value
				// is null throws at .Value, and the catch reports it; in that case the button text
				// is not updated.
				if (numLeft != null && numTop != null)
					Value = new System.Windows.Point(numLeft.Value.Value,numTop.Value.Value);
                // For example, Point(12,34) is shown as "12 x 34".
                button.Content = string.Format("{0} x {1}", Value.X, Value.Y);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// Raises no ValueChanged, because Value was changed from outside. The coordinates are cast
        /// to int, so 3.7 is written as 3, and RefreshValue then rebuilds Value from what the
        /// inputs hold.
        /// </summary>
        private void RefreshControls()
        {
            m_bControlRefreshable = false;
            numTop.Value = (int)Value.Y;
            numLeft.Value = (int)Value.X;
            m_bControlRefreshable = true;
            RefreshValue();
        }

        public void InitializeStrings()
        {
            tbLeft.Text = App.ConfigText("PointCtrl.IdLeft");
            tbTop.Text = App.ConfigText("PointCtrl.IdTop");
            llcClear.Text = App.ConfigText("PointCtrl.IdClear");
        }

        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PointCtrl)d).RefreshControls();
        }
    }
}
