// Stands in for Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObjectAttribute of the Extended
// WPF Toolkit: the PropertyGrid shows the properties of such a property's value nested under it.
using System;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ExpandableObjectAttribute : Attribute
	{
		public ExpandableObjectAttribute()
		{
		}
	}
}
