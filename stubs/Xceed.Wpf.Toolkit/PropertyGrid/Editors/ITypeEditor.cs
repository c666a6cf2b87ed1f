// Stands in for Xceed.Wpf.Toolkit.PropertyGrid.Editors.ITypeEditor of the Extended WPF Toolkit: an
// editor named by [Editor(typeof(X), typeof(X))] makes the control that edits one PropertyItem.
using System.Windows;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors
{
	public interface ITypeEditor
	{
		FrameworkElement ResolveEditor(PropertyItem propertyItem);
	}
}
