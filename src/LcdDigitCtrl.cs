/*
 * Draws one seven-segment digit from seven template Path parts, showing or hiding each part
 * according to the Digit dependency property. OnApplyTemplate finds the parts and then redraws,
 * and every change to Digit redraws through the property callback, so the display is right
 * whichever happens first. Values outside 0 to 9 show only the middle part, like a dash.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;


namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class LcdDigitCtrl : Control
	{
		/// <summary>
		/// Template parts; null until OnApplyTemplate runs, or when the template lacks a part with
		/// the expected name and type.
		/// </summary>
		private Path _path_led_top;

		private Path _path_led_top_left_fill;

		private Path _path_led_top_right_fill;

		private Path _path_led_middle;

		private Path _path_led_bottom_left_fill;

		private Path _path_led_bottom_right_fill;

		private Path _path_led_bottom;

		/// <summary>
		/// Defaults to 0. The change callback runs only when the value actually changes, so the
		/// initial 0 is drawn by OnApplyTemplate rather than by the callback.
		/// </summary>
		public static readonly DependencyProperty DigitProperty = DependencyProperty.Register("Digit", typeof(int), typeof(LcdDigitCtrl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsArrange, (PropertyChangedCallback)OnDigitChangedCallback, (CoerceValueCallback)null));

		public int Digit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (int)GetValue(DigitProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(DigitProperty, value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateDisplay()
		{
			// Any value below 0 or above 9, for example -1 or 12, lights only the middle part. The
			// remaining branches map each digit to a fixed set of parts, and 8 is the only digit
			// lighting all seven.
			if (Digit < 0 || Digit > 9)
			{
				UpdateState(top: false, top_left_fill: false, top_right_fill: false, middle: true, bottom_left_fill: false, bottom_right_fill: false, bottom: false);
			}
			else if (Digit == 0)
			{
				UpdateState(top: true, top_left_fill: true, top_right_fill: true, middle: false, bottom_left_fill: true, bottom_right_fill: true, bottom: true);
			}
			else if (Digit == 1)
			{
				// Digit 1 lights only top_left_fill and bottom_left_fill.
				UpdateState(top: false, top_left_fill: true, top_right_fill: false, middle: false, bottom_left_fill: true, bottom_right_fill: false, bottom: false);
			}
			else if (Digit == 2)
			{
				UpdateState(top: true, top_left_fill: false, top_right_fill: true, middle: true, bottom_left_fill: true, bottom_right_fill: false, bottom: true);
			}
			else if (Digit == 3)
			{
				UpdateState(top: true, top_left_fill: true, top_right_fill: false, middle: true, bottom_left_fill: true, bottom_right_fill: false, bottom: true);
			}
			else if (Digit == 4)
			{
				UpdateState(top: false, top_left_fill: true, top_right_fill: false, middle: true, bottom_left_fill: true, bottom_right_fill: true, bottom: false);
			}
			else if (Digit == 5)
			{
				UpdateState(top: true, top_left_fill: true, top_right_fill: false, middle: true, bottom_left_fill: false, bottom_right_fill: true, bottom: true);
			}
			else if (Digit == 6)
			{
				UpdateState(top: true, top_left_fill: true, top_right_fill: true, middle: true, bottom_left_fill: false, bottom_right_fill: true, bottom: true);
			}
			else if (Digit == 7)
			{
				UpdateState(top: false, top_left_fill: true, top_right_fill: false, middle: false, bottom_left_fill: true, bottom_right_fill: false, bottom: true);
			}
			else if (Digit == 8)
			{
				UpdateState(top: true, top_left_fill: true, top_right_fill: true, middle: true, bottom_left_fill: true, bottom_right_fill: true, bottom: true);
			}
			else if (Digit == 9)
			{
				UpdateState(top: true, top_left_fill: true, top_right_fill: false, middle: true, bottom_left_fill: true, bottom_right_fill: true, bottom: true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnDigitChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((LcdDigitCtrl)d).UpdateDisplay();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateState(bool top, bool top_left_fill, bool top_right_fill, bool middle, bool bottom_left_fill, bool bottom_right_fill, bool bottom)
		{
			// Each part is checked for null because the template may be missing or not yet
			// applied; a missing part is simply skipped.
			if (_path_led_top != null)
			{
				// Hidden rather than Collapsed keeps an unlit part's space in layout, so the
				// digit's size does not change between values.
				_path_led_top.Visibility = top ? Visibility.Visible : Visibility.Hidden;
			}
			if (_path_led_top_left_fill != null)
			{
				_path_led_top_left_fill.Visibility = top_left_fill ? Visibility.Visible : Visibility.Hidden;
			}
			if (_path_led_top_right_fill != null)
			{
				_path_led_top_right_fill.Visibility = top_right_fill ? Visibility.Visible : Visibility.Hidden;
			}
			if (_path_led_middle != null)
			{
				_path_led_middle.Visibility = middle ? Visibility.Visible : Visibility.Hidden;
			}
			if (_path_led_bottom_left_fill != null)
			{
				_path_led_bottom_left_fill.Visibility = bottom_left_fill ? Visibility.Visible : Visibility.Hidden;
			}
			if (_path_led_bottom_right_fill != null)
			{
				_path_led_bottom_right_fill.Visibility = bottom_right_fill ? Visibility.Visible : Visibility.Hidden;
			}
			if (_path_led_bottom != null)
			{
				_path_led_bottom.Visibility = bottom ? Visibility.Visible : Visibility.Hidden;
			}
		}

		static LcdDigitCtrl()
		{
			LicenseManager.Validate(typeof(LcdDigitCtrl));
			// Points the default style key at this type so the control's template comes from the
			// style keyed by LcdDigitCtrl in the theme resources. Without that template, no parts
			// are found.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(LcdDigitCtrl), new FrameworkPropertyMetadata(typeof(LcdDigitCtrl)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The as casts give null when a part is absent or is not a Path, which UpdateState
			// tolerates.
			_path_led_top = GetTemplateChild("PART_LEDTop") as Path;
			_path_led_top_left_fill = GetTemplateChild("PART_LEDTopLeftFill") as Path;
			_path_led_top_right_fill = GetTemplateChild("PART_LEDTopRightFill") as Path;
			_path_led_middle = GetTemplateChild("PART_LEDMiddle") as Path;
			_path_led_bottom_left_fill = GetTemplateChild("PART_LEDBottomLeftFill") as Path;
			_path_led_bottom_right_fill = GetTemplateChild("PART_LEDBottomRightFill") as Path;
			_path_led_bottom = GetTemplateChild("PART_LEDBottom") as Path;
			// Redraws with the current Digit, since a value set before the template was applied
			// changed no parts.
			UpdateDisplay();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LcdDigitCtrl()
		{
			_path_led_top = null;
			_path_led_top_left_fill = null;
			_path_led_top_right_fill = null;
			_path_led_middle = null;
			_path_led_bottom_left_fill = null;
			_path_led_bottom_right_fill = null;
			_path_led_bottom = null;
		}
	}

}
