// Stands in for Xceed.Wpf.Toolkit.PropertyGrid.Attributes.CategoryOrderAttribute of the Extended
// WPF Toolkit: on a class, the PropertyGrid lists its categories in the order of their properties'
// PropertyOrder (where they first appear) instead of by name.
using System;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class CategoryOrderAttribute : Attribute
	{
		public CategoryOrderAttribute()
		{
		}
	}
}
