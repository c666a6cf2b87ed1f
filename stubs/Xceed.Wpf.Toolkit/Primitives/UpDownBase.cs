// Stands in for Xceed.Wpf.Toolkit.Primitives.UpDownBase<T> of the Extended WPF Toolkit: a text box
// with up/down buttons editing a typed Value; raises ValueChanged when Value changes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit.Primitives
{
	public abstract class UpDownBase<T> : Control
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T), typeof(UpDownBase<T>),
			new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, OnCoerceValue));

		public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<object>), typeof(UpDownBase<T>));

		private TextBox _textBox;

		public T Value
		{
			get { return (T)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		public event RoutedPropertyChangedEventHandler<object> ValueChanged
		{
			add { AddHandler(ValueChangedEvent, value); }
			remove { RemoveHandler(ValueChangedEvent, value); }
		}

		protected abstract T IncrementValue(T value);
		protected abstract T DecrementValue(T value);
		protected abstract bool TryParse(string text, out T value);
		protected abstract string FormatValue(T value);

		protected virtual T CoerceValueCore(T value)
		{
			return value;
		}

		private static object OnCoerceValue(DependencyObject d, object value)
		{
			return ((UpDownBase<T>)d).CoerceValueCore((T)value);
		}

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var ctrl = (UpDownBase<T>)d;
			ctrl.SyncText();
			ctrl.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
		}

		/// <summary>Shows the value again in the text box, e.g. after the format changed.</summary>
		protected void SyncText()
		{
			if (_textBox != null)
				_textBox.Text = FormatValue(Value);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			if (_textBox != null)
			{
				_textBox.LostKeyboardFocus -= TextBox_LostKeyboardFocus;
				_textBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
			}
			_textBox = GetTemplateChild("PART_TextBox") as TextBox;
			if (_textBox != null)
			{
				_textBox.LostKeyboardFocus += TextBox_LostKeyboardFocus;
				_textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
			}
			var up = GetTemplateChild("PART_IncreaseButton") as ButtonBase;
			if (up != null)
				up.Click += (s, e) => { CommitText(); Value = IncrementValue(Value); };
			var down = GetTemplateChild("PART_DecreaseButton") as ButtonBase;
			if (down != null)
				down.Click += (s, e) => { CommitText(); Value = DecrementValue(Value); };
			SyncText();
		}

		private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			CommitText();
		}

		private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
				CommitText();
			else if (e.Key == Key.Up)
			{
				CommitText();
				Value = IncrementValue(Value);
				e.Handled = true;
			}
			else if (e.Key == Key.Down)
			{
				CommitText();
				Value = DecrementValue(Value);
				e.Handled = true;
			}
		}

		/// <summary>Takes the typed text as the new value; text that does not parse is replaced by the current value.</summary>
		private void CommitText()
		{
			if (_textBox == null)
				return;
			T value;
			if (TryParse(_textBox.Text, out value))
				Value = value;
			SyncText();
		}
	}
}
