// Stands in for BusyIndicator of the Extended WPF Toolkit: shows its content and, while IsBusy,
// covers it with BusyContent (shown through BusyContentTemplate).
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
	public class BusyIndicator : ContentControl
	{
		public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator),
			new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty BusyContentProperty = DependencyProperty.Register("BusyContent", typeof(object), typeof(BusyIndicator),
			new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty BusyContentTemplateProperty = DependencyProperty.Register("BusyContentTemplate", typeof(DataTemplate), typeof(BusyIndicator),
			new FrameworkPropertyMetadata(null));

		static BusyIndicator()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BusyIndicator), new FrameworkPropertyMetadata(typeof(BusyIndicator)));
		}

		public bool IsBusy
		{
			get { return (bool)GetValue(IsBusyProperty); }
			set { SetValue(IsBusyProperty, value); }
		}

		public object BusyContent
		{
			get { return GetValue(BusyContentProperty); }
			set { SetValue(BusyContentProperty, value); }
		}

		public DataTemplate BusyContentTemplate
		{
			get { return (DataTemplate)GetValue(BusyContentTemplateProperty); }
			set { SetValue(BusyContentTemplateProperty, value); }
		}
	}
}
