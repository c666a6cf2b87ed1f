/*
 * Edits a Size through two numeric inputs and shows it as "W x H" on a button. Changes in the
 * inputs write Value and raise the bubbling ValueChanged event, and setting Value from outside
 * pushes it back into the inputs. The IsEvent flag mutes the inputs' change handler while code
 * sets them, which stops the two directions from feeding each other.
 */
namespace LorroTra
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel.Design;
	using Xceed.Wpf.Toolkit.Primitives;
	using Xceed.Wpf.Toolkit;

	/// <summary>
	/// Interaction logic for SizeCtrl.xaml
	/// </summary>
	public partial class SizeCtrl : UserControl
	{
		/// <summary>
		/// This is false while code writes the inputs, so OnSizeCtrlChanged ignores those changes.
		/// </summary>
		bool IsEvent = true;

		public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SizeCtrl));

		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register("Value", typeof(Size), typeof(SizeCtrl), new FrameworkPropertyMetadata(new Size(), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnValuePropertyChanged)));

		#region Events

		public event RoutedEventHandler ValueChanged 
        {
			add { this.AddHandler(ValueChangedEvent, value); }
			remove { this.RemoveHandler(ValueChangedEvent, value); }
		}

		#endregion


		#region Properties

		// == Value == //
		public Size Value 
        {
            get { return (Size)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
        }

		#endregion

		public SizeCtrl()
        {
			InitializeComponent();
		}

		// --- 

		void OnSizeCtrlChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (IsEvent)
			{
				Update2Property();
				OnValueChanged(); // Event
			}
		}

		void llcClear_LinkClicked(object sender, RoutedEventArgs e)
		{
			// Both inputs are zeroed silently, so listeners get one ValueChanged for the clear
			// instead of one per input.
			IsEvent = false;
			numWidth.Value = 0;
			numHeight.Value = 0;
			IsEvent = true;

			Update2Property();
			OnValueChanged(); // Event 
		}

        // ---

		void Update2Property()
		{
			try
			{
				if (numWidth != null && numHeight != null)
					Value = new Size((double)(int)numWidth.Value, (double)(int)numHeight.Value);

				button.Content = String.Format("{0} x {1}", Value.Width, Value.Height);
			}
			catch (Exception ex)
			{
				// Failures are reported here instead of being thrown out of the input's change
				// handler.
				App.ReportException(ex);
			}
		}

		void Update2Control()
        {
			IsEvent = false;
			// For example, a Width of 120.9 shows as 120 in the input, while Value and the button
			// text keep 120.9.
			numWidth.Value = (int)Value.Width;
			numHeight.Value = (int)Value.Height;
			IsEvent = true;

			button.Content = String.Format("{0} x {1}", Value.Width, Value.Height); // Refresh button only!
        }

		// ---

		void OnValueChanged()
		{
			var arg = new RoutedEventArgs(ValueChangedEvent, this);

			RaiseEvent(arg);
		}

		static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (SizeCtrl)d;

            ctrl.Update2Control();
        }

        protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			InitializeStrings();

			// The inputs are zeroed silently, so initialization raises no ValueChanged.
			IsEvent = false;
			numWidth.Value = 0;
			numHeight.Value = 0;
			IsEvent = true;
		}

		// ---

		public void InitializeStrings()
        {
            tbWidth.Text = App.ConfigText("tbWidth");
            tbHeight.Text = App.ConfigText("tbHeight");
			llcClear.Text = App.ConfigText("cmdClear");
        }
    }
}
