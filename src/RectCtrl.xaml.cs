/*
 * Edits a Rect through four numeric inputs (left, top, width and height) and exposes it as the
 * Value dependency property. When the user edits an input, numericUpDown_ValueChanged rebuilds
 * Value from all four inputs, refreshes the button caption and raises the bubbling ValueChanged
 * event. When Value is set from outside, the property callback copies it back into the inputs and
 * refreshes the caption, but does not raise ValueChanged. The canProcessValueChangedEvent flag is
 * shared by these paths.
 */
namespace LorroTra {
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;

	/// <summary>************************************************************** 
	/// Interaction logic for RectCtrl.xaml
	/// ***************************************************************</summary>
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class RectCtrl : UserControl {
		/// <summary>
		/// While false, input change handlers do nothing, so writing the four inputs one at a time
		/// never rebuilds Value from a half-updated set.
		/// </summary>
		private bool canProcessValueChangedEvent = true;
		//Define Routed Event
		public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
			"ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RectCtrl));

		//Provide CLR accessors for the event
		public event RoutedEventHandler ValueChanged {
			add { AddHandler(ValueChangedEvent, value); }
			remove { RemoveHandler(ValueChangedEvent, value); }
		}

		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
			typeof(Rect),
			typeof(RectCtrl),
			new FrameworkPropertyMetadata(new Rect(), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnSelectedRectChanged)));


		public Rect Value {
			get { return (Rect)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		public RectCtrl() {
			this.InitializeComponent();
			this.InitializeStrings();
		}

		private void numericUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
			if (canProcessValueChangedEvent) {
				RectValueChanged();
				OnValueChanged();
			}
		}

		/// <summary>
		/// Zeros all inputs with the handlers muted, then rebuilds once and raises a single
		/// ValueChanged instead of four.
		/// </summary>
		private void llcClear_LinkClicked(object sender, RoutedEventArgs e) {
			canProcessValueChangedEvent = false;
			numTop.Value = 0;
			numLeft.Value = 0;
			numHeight.Value = 0;
			numWidth.Value = 0;
			canProcessValueChangedEvent = true;
			RectValueChanged();
			OnValueChanged();
		}

		private void OnValueChanged() {
			RoutedEventArgs args = new RoutedEventArgs(RectCtrl.ValueChangedEvent, this);
			RaiseEvent(args);
		}

		private void RectValueChanged() {
			try {
				// Each part is cast to int, so fractions are dropped (2.7 becomes 2). If any input
				// is still null, Value is kept and only the caption is refreshed.
				if (numLeft != null && numTop != null && numWidth != null && numHeight != null) Value = new Rect((int)numLeft.Value, (int)numTop.Value, (int)numWidth.Value, (int)numHeight.Value);
				button.Content = string.Format("X: {0}, Y: {1}, Width: {2}, Height: {3}", Value.X, Value.Y, Value.Width, Value.Height);
			}
			catch (Exception exception) {
				// The exception is reported, not rethrown, so it never leaves the event handler.
				App.ReportException(exception);
			}
		}
		
		/// <summary>
		/// Copies Value into the inputs, truncated to int. The rebuild that follows may write Value
		/// once more: (1.5, 0, 10, 10) becomes (1, 0, 10, 10), the callback runs again, and the
		/// loop stops because the next rebuild yields an equal Rect.
		/// </summary>
		private void SelectedRectChanged() {
			canProcessValueChangedEvent = false;
			numTop.Value = (int)Value.Y;
			numLeft.Value = (int)Value.X;
			numWidth.Value = (int)Value.Width;
			numHeight.Value = (int)Value.Height;
			canProcessValueChangedEvent = true;
			RectValueChanged();
		}

		public void InitializeStrings() {
			tbLeft.Text = App.ConfigText("Left");
			tbTop.Text = App.ConfigText("Top");
			tbWidth.Text = App.ConfigText("Width");
			tbHeight.Text = App.ConfigText("Height");
			llcClear.Text = App.ConfigText("Clear");
		}

		private static void OnSelectedRectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			RectCtrl control = (RectCtrl)d;
			control.SelectedRectChanged();
		}
	}
}
