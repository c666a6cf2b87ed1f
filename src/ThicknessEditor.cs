/*
 * Supplies the property grid with a ThicknessCtrl editor that is bound to the edited property's
 * value.
 */
using System.Windows;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using System.Windows.Data;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ThicknessEditor : ITypeEditor
    {
        static ThicknessEditor()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(ThicknessEditor));
        }

        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            ThicknessCtrl ctrl = new ThicknessCtrl();
            ctrl.Margin = new Thickness(5);

            // Binds to PropertyItem.Value, two-way so that edits write back unless the property is
            // read-only. Exceptions and data errors from the source show as validation errors.
            Binding Valuebinding = new Binding("Value");
            Valuebinding.Source = propertyItem;
            Valuebinding.ValidatesOnExceptions = true;
            Valuebinding.ValidatesOnDataErrors = true;
            Valuebinding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            ctrl.SetBinding(ThicknessCtrl.ValueProperty, Valuebinding);

            return ctrl;
        }
    }
}
