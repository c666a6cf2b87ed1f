// Stands in for PropertyValueChangedEventArgs and its handler of the Extended WPF Toolkit: raised by
// the PropertyGrid after one of its editors changed a property of the selected object.
using System.Windows;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
	public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);

	public class PropertyValueChangedEventArgs : RoutedEventArgs
	{
		public PropertyValueChangedEventArgs(RoutedEvent routedEvent, object source)
			: base(routedEvent, source)
		{
		}
	}
}
