// Stands in for the numeric up/down controls of the Extended WPF Toolkit (CommonNumericUpDown<T>,
// IntegerUpDown, DoubleUpDown): a nullable number kept between Minimum and Maximum, stepped by
// Increment and shown with FormatString.
using System;
using System.Globalization;
using System.Windows;
using Xceed.Wpf.Toolkit.Primitives;

namespace Xceed.Wpf.Toolkit
{
	public abstract class CommonNumericUpDown<T> : UpDownBase<T?> where T : struct, IFormattable, IComparable<T>
	{
		public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(T?), typeof(CommonNumericUpDown<T>),
			new FrameworkPropertyMetadata(null, OnLimitChanged));
		public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(T?), typeof(CommonNumericUpDown<T>),
			new FrameworkPropertyMetadata(null, OnLimitChanged));
		public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register("Increment", typeof(T?), typeof(CommonNumericUpDown<T>),
			new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register("FormatString", typeof(string), typeof(CommonNumericUpDown<T>),
			new FrameworkPropertyMetadata(string.Empty, (d, e) => ((CommonNumericUpDown<T>)d).SyncText()));

		public T? Minimum
		{
			get { return (T?)GetValue(MinimumProperty); }
			set { SetValue(MinimumProperty, value); }
		}

		public T? Maximum
		{
			get { return (T?)GetValue(MaximumProperty); }
			set { SetValue(MaximumProperty, value); }
		}

		public T? Increment
		{
			get { return (T?)GetValue(IncrementProperty); }
			set { SetValue(IncrementProperty, value); }
		}

		public string FormatString
		{
			get { return (string)GetValue(FormatStringProperty); }
			set { SetValue(FormatStringProperty, value); }
		}

		private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			d.CoerceValue(ValueProperty);
		}

		protected abstract T Add(T value, T step);
		protected abstract T Subtract(T value, T step);
		protected abstract T One { get; }
		protected abstract bool TryParseNumber(string text, out T value);

		protected override T? CoerceValueCore(T? value)
		{
			if (!value.HasValue)
				return value;
			T v = value.Value;
			if (Minimum.HasValue && v.CompareTo(Minimum.Value) < 0)
				v = Minimum.Value;
			if (Maximum.HasValue && v.CompareTo(Maximum.Value) > 0)
				v = Maximum.Value;
			return v;
		}

		protected override T? IncrementValue(T? value)
		{
			if (!value.HasValue)
				return Minimum ?? default(T);
			return Add(value.Value, Increment ?? One);
		}

		protected override T? DecrementValue(T? value)
		{
			if (!value.HasValue)
				return Minimum ?? default(T);
			return Subtract(value.Value, Increment ?? One);
		}

		protected override bool TryParse(string text, out T? value)
		{
			value = null;
			if (string.IsNullOrWhiteSpace(text))
				return true;
			T v;
			if (!TryParseNumber(text.Trim(), out v))
				return false;
			value = v;
			return true;
		}

		protected override string FormatValue(T? value)
		{
			return value.HasValue ? value.Value.ToString(FormatString, CultureInfo.CurrentCulture) : string.Empty;
		}
	}

	public class IntegerUpDown : CommonNumericUpDown<int>
	{
		static IntegerUpDown()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(IntegerUpDown), new FrameworkPropertyMetadata(typeof(IntegerUpDown)));
		}

		protected override int Add(int value, int step) { return value + step; }
		protected override int Subtract(int value, int step) { return value - step; }
		protected override int One { get { return 1; } }

		protected override bool TryParseNumber(string text, out int value)
		{
			return int.TryParse(text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value);
		}
	}

	public class DoubleUpDown : CommonNumericUpDown<double>
	{
		static DoubleUpDown()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DoubleUpDown), new FrameworkPropertyMetadata(typeof(DoubleUpDown)));
		}

		protected override double Add(double value, double step) { return value + step; }
		protected override double Subtract(double value, double step) { return value - step; }
		protected override double One { get { return 1d; } }

		protected override bool TryParseNumber(string text, out double value)
		{
			return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value);
		}
	}
}
