// Stands in for Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrderAttribute of the Extended
// WPF Toolkit: the place of a property within its category in the PropertyGrid.
using System;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class PropertyOrderAttribute : Attribute
	{
		public PropertyOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; private set; }
	}
}
