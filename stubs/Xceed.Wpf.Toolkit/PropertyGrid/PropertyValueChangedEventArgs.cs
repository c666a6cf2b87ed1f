// Stands in for PropertyValueChangedEventArgs and its handler of the Extended WPF Toolkit: raised by
// the PropertyGrid after one of its editors changed a property of the selected object.
using System.Windows;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
	public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);

	public class PropertyValueChangedEventArgs : RoutedEventArgs
	{
		public PropertyValueChangedEventArgs(RoutedEvent routedEvent, object source, object oldValue, object newValue)
			: base(routedEvent, source)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	}
}
