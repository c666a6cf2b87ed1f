/*
 * Provides the property-grid editor for corner-radius properties by binding a new CornerRadiusCtrl
 * to the grid item's Value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class CornerRadiusEditor : ITypeEditor {
		static CornerRadiusEditor() => LicenseManager.Validate(typeof(CornerRadiusEditor));
		public FrameworkElement ResolveEditor(PropertyItem propertyItem) {
			CornerRadiusCtrl ctrl = new CornerRadiusCtrl();
			ctrl.Margin = new Thickness(5);
			// The binding source is the PropertyItem itself, so "Value" is the grid's value
			// wrapper rather than the edited object.
			Binding b = new Binding("Value");
			b.Source = propertyItem;
			// Exceptions and data errors raised while setting the value show up as validation
			// errors on the control.
			b.ValidatesOnExceptions = true;
			b.ValidatesOnDataErrors = true;
			// Read-only items bind one way, so edits in the control never write back to the
			// property.
			b.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
			BindingOperations.SetBinding(ctrl, CornerRadiusCtrl.ValueProperty, b);
			return ctrl;
		}
	}
}
