// Stands in for ColorCanvas of the Extended WPF Toolkit: picks a colour with red, green, blue and
// alpha sliders; raises SelectedColorChanged.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
	public class ColorCanvas : Control
	{
		public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color?), typeof(ColorCanvas),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));
		public static readonly DependencyProperty AProperty = RegisterChannel("A", 255d);
		public static readonly DependencyProperty RProperty = RegisterChannel("R", 0d);
		public static readonly DependencyProperty GProperty = RegisterChannel("G", 0d);
		public static readonly DependencyProperty BProperty = RegisterChannel("B", 0d);

		public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorCanvas));

		private bool _syncing;

		static ColorCanvas()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorCanvas), new FrameworkPropertyMetadata(typeof(ColorCanvas)));
		}

		private static DependencyProperty RegisterChannel(string name, double defaultValue)
		{
			return DependencyProperty.Register(name, typeof(double), typeof(ColorCanvas),
				new FrameworkPropertyMetadata(defaultValue, (d, e) => ((ColorCanvas)d).OnChannelChanged()));
		}

		public Color? SelectedColor
		{
			get { return (Color?)GetValue(SelectedColorProperty); }
			set { SetValue(SelectedColorProperty, value); }
		}

		public double A { get { return (double)GetValue(AProperty); } set { SetValue(AProperty, value); } }
		public double R { get { return (double)GetValue(RProperty); } set { SetValue(RProperty, value); } }
		public double G { get { return (double)GetValue(GProperty); } set { SetValue(GProperty, value); } }
		public double B { get { return (double)GetValue(BProperty); } set { SetValue(BProperty, value); } }

		public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
		{
			add { AddHandler(SelectedColorChangedEvent, value); }
			remove { RemoveHandler(SelectedColorChangedEvent, value); }
		}

		private void OnChannelChanged()
		{
			if (_syncing)
				return;
			SelectedColor = Color.FromArgb((byte)A, (byte)R, (byte)G, (byte)B);
		}

		private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var canvas = (ColorCanvas)d;
			var color = (Color?)e.NewValue;
			if (color.HasValue)
			{
				canvas._syncing = true;
				canvas.A = color.Value.A;
				canvas.R = color.Value.R;
				canvas.G = color.Value.G;
				canvas.B = color.Value.B;
				canvas._syncing = false;
			}
			canvas.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, color, SelectedColorChangedEvent));
		}
	}

	/// <summary>Shows a nullable colour as a brush (transparent when there is none).</summary>
	public class ColorToBrushConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value is Color ? new SolidColorBrush((Color)value) : Brushes.Transparent;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var brush = value as SolidColorBrush;
			return brush != null ? brush.Color : (Color?)null;
		}
	}
}
