using System.Windows;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace LorroTra
{
    /// <summary>
    /// Edits a BorderSettings property of the property grid with a BorderSettingsCtrl bound to the
    /// item's Value; read-only properties bind one way.
    /// </summary>
    public class BorderSettingsEditor : ITypeEditor
    {
        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            BorderSettingsCtrl ctrl = new BorderSettingsCtrl();
            ctrl.Margin = new Thickness(5);

            Binding binding = new Binding("Value");
            binding.Source = propertyItem;
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            binding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            BindingOperations.SetBinding(ctrl, BorderSettingsCtrl.ValueProperty, binding);

            return ctrl;
        }
    }
}
